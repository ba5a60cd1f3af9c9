/*
 * At start, for guest logins only, deactivates every button in visibleBnts; other logins leave
 * them as they are.
 */
using UnityEngine;

public class returnMenuVisible : MonoBehaviour {
	public UIButton[] visibleBnts;

	// Use this for initialization
	void Start ()
	{
		if(CRSystem.instance.isGuestLogin)
		{
			for(int i=0;i<visibleBnts.Length;++i)
			{
				NGUITools.SetActive(visibleBnts[i].gameObject, false);
			}

		}
	}
}
