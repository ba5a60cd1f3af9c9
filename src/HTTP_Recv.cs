using UnityEngine;

public class HTTP_Recv : Generic_HTTP_Recv
{
	//Static--------------------------------------------------------------------------------------------
	public new static HTTP_Recv instance {
		get {
			// The as cast gives null when the base instance is missing or is not an HTTP_Recv,
			// which callers here never check.
			return Generic_HTTP_Recv.baseInstance as HTTP_Recv;
		}//end of get
	}//end of instance

	//Delegate--------------------------------------------------------------------------------------------
	public delegate void ResultHandle(bool Result, HTTP_Data ReciveData);

	protected override void Init()
	{
		base.Init();
	}//end of Init()    
}//end of class HTTP_Recv
