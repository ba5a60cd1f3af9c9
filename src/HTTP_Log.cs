using UnityEngine;

public class HTTP_Log : Generic_HTTP_Log
{
	//Static-------------------------------------------------------------------------------------------------
	public new static HTTP_Log instance {
		get {
			// The as cast gives null when the base instance is missing or is not an HTTP_Log.
			return Generic_HTTP_Log.baseInstance as HTTP_Log;
		}//end of get
	}//end of instance

	//Member-------------------------------------------------------------------------------------------------
	public override void Init()
    {
		base.Init();
	}//end of Init()    
}//end of class HTTP_Log
