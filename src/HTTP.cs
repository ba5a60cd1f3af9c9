using UnityEngine;

public class HTTP : Generic_HTTP
{
	//Generic_Instance--------------------------------------------------------------------------------------
	public new static HTTP instance {
		get {
			// The as cast gives null when the base instance is missing or is not an HTTP.
			return Generic_HTTP.baseInstance as HTTP;
		}//end of get
	}//end of instance

	//Init()-------------------------------------------------------------------------------------------------
	protected override void Init()
	{
		base.Init();
	}//end of Init()
}//end of class HTTP
