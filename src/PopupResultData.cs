using UnityEngine;


// 팝업 종료후 결과를 받는 처리
public class PopupResultData : ResponseResultData
{
	protected string m_Message;
	public string message
	{
		set{ m_Message = value; }
		get{ return m_Message; } 
	}
};
