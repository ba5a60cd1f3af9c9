namespace LitJson{
	/// <summary>
	/// Reader or writer context, used to check a token is legal in its position.
	/// </summary>
	internal enum Condition
	{
		InArray,
		InObject,
		NotAProperty,
		Property,
		Value
	} // end enum Condition
}
