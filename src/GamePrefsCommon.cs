/// <summary>
/// Stores the guest play count and the last play day as integers in preferences through
/// NNPrefsUtil, keyed by the enum member names and defaulting to 0.
/// </summary>
public class GamePrefsCommon
{
	protected enum eBaseType
	{
		GuestPlayCount = 0,
		GuestLastPlayDay,
		MaxCount
	}

	public int guestPlayCount {
		get {
			return NNPrefsUtil.GetInt(eBaseType.GuestPlayCount.ToString(), 0);
		}
		set {
			NNPrefsUtil.SetInt(eBaseType.GuestPlayCount.ToString(), value);
		}
	}

	public int guestLastPlayDay {
		get {
			return NNPrefsUtil.GetInt(eBaseType.GuestLastPlayDay.ToString(), 0);
		}
		set {
			NNPrefsUtil.SetInt(eBaseType.GuestLastPlayDay.ToString(), value);
		}
	}
}
