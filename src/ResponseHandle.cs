/// <summary>
/// Delegate type through which a ResponseResult is handed to a receiver.
/// </summary>
public class ResponseHandle
{
	public delegate void Handle(ResponseResult result);
}
