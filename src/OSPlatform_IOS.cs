/// <summary>
/// iOS variant that handles quit by rebooting to the Title scene instead of calling
/// Application.Quit. Its other overrides defer to OSPlatform.
/// </summary>
public class OSPlatform_IOS : OSPlatform
{
	public override void QuitApplication ()
	{
		RebootApplication();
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
