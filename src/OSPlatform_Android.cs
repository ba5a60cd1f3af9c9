/// <summary>
/// Android variant whose overrides all defer to OSPlatform, so quitting logs out when login data
/// exists and then calls Application.Quit.
/// </summary>
public class OSPlatform_Android : OSPlatform
{
	public override void QuitApplication ()
	{
		base.QuitApplication();
	}

	public override void OnResum ()
	{
		base.OnResum();
	}

	public override void OnRequestRestart ( string message ) {
		base.OnRequestRestart(message);
	}

	public override void OnBackground ()
	{
		base.OnBackground();
	}
}
