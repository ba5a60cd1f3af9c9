using UnityEngine;

public class ViewPortRank : MonoBehaviour
{
	public RankManager rankManager;
	public Loading loadingMark;

	/// <summary>
	/// Fills in the references that were not set in the inspector, then hides the panel until it is
	/// opened.
	/// </summary>
	private void Awake()
	{
		// 랭킹관리자가 지정되지 않았으면 하위에 있는 객체중에서 찾는다.
		if(rankManager == null)
		{
		rankManager = GetComponentInChildren<RankManager>();
		}

		// 로딩 마크가 지정되지 않았으면 하위에 있는 객체중에서 찾는다.
		if(loadingMark == null)
		{
			loadingMark = GetComponentInChildren<Loading>();
			// Hidden only when found here; a mark set in the inspector keeps its own state.
			VisibleLoadMark(false);
		}
		
		NGUITools.SetActive(gameObject, false);
	}
	
	void Start()
	{
	}
	
	// 로딩 마크 보이게 하기
	public void VisibleLoadMark(bool flag)
	{
		NGUITools.SetActive(loadingMark.gameObject, flag);
	}
	
	public void Init()
	{
		rankManager.isTogglePresent = false;
	}
}
