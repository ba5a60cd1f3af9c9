/*
 * Lobby button that opens the WebView prefab on the URL stored in m_URL. Its own visibility is
 * switched through SetActive.
 */
using UnityEngine;

public class LobbyWebViewButton : MonoBehaviour
{
	public UILabel m_WebViewLabel;

	public string m_URL;

	void Awake()
	{
	}

	/// <summary>
	/// The page shown is whatever m_URL holds on this component.
	/// </summary>
	void OnWebView()
	{
		GameObject obj = Instantiate(Resources.Load("UI/Prefabs/WebView")) as GameObject;
		int totalScore = CRSystem.instance.GetTotalScore(Player.instance.resultScore);

		NoticeUrl noticeUrl = obj.GetComponent<NoticeUrl>();
		noticeUrl.Show(m_URL, true);
	}

	public void SetActive(bool active)
	{
		if(active == false)
		{
			NGUITools.SetActive(this.gameObject, false);
		}
		else
		{
			NGUITools.SetActive(this.gameObject, true);
		}
	}
}
