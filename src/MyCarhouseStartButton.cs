using UnityEngine;

/// <summary>
/// 로얄스트레이트 2vs2모드 관련 클래스
/// </summary>
public class MyCarhouseStartButton : MonoBehaviour {

	public UISprite m_VersusColorBG;	// 로얄스트레이트 파란배경 스프라이트

	void Start () 
	{
	
	}

	void Update () {

	}

		// VERSUS MODE 일 시 배경 변경
	public void UpdateUI(bool isVersusPlayMode)
	{
		if(isVersusPlayMode==true)
		{
			NGUITools.SetActive(m_VersusColorBG.gameObject, true);		
		}
		else
		{
			NGUITools.SetActive(m_VersusColorBG.gameObject, false);		
		}
	}
	
}
