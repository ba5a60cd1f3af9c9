/// <summary>
/// Lazy singleton created as SetupStartupGameObject_Custom; Setup reads each listed instance
/// property in order and keeps none of the results.
/// </summary>
public class SetupStartupGameObject
{
	protected static SetupStartupGameObject ms_Instance = null;
	public static SetupStartupGameObject instance
	{
		get {
			if (ms_Instance == null) {
				ms_Instance = new SetupStartupGameObject_Custom();
			}
			return ms_Instance;
		}
	}
	
	public virtual void Setup()
	{
		UnityEngine.MonoBehaviour mono = null;

		mono = OSPlatformBehaviour.instance;

		mono = Fenreto.instance;
		mono = FenretoS.instance;
		mono = Kakao.instance;

		mono = IAP.instance;
	}
}
