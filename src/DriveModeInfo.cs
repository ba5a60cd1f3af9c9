using UnityEngine;

//드라이브 모드 설명 창. Garage.cs 에서 호출
//MainMenu.cs 의 드라이브 버튼 눌렸을때 그 창을 처리
public class DriveModeInfo : MonoBehaviour
{	
	public delegate void DEL_DriveModeSelect();

	[HideInInspector]
	public Title m_Title;
	[HideInInspector]
	public event DEL_DriveModeSelect m_delDriveMode;	//타원 진행
	[HideInInspector]
	public event DEL_DriveModeSelect m_delHurdleMode;	//장애물

	void Start () 
	{
	
	}

	void Update () 
	{
	
	}

	void OnCancel()
	{
		Release();
	}

	void OnDriveMode()
	{
		// Throws if no handler has been subscribed, and the popup then stays open.
		m_delDriveMode();
		Release();
	}
	
	void OnHurdleMode()
	{
		m_delHurdleMode();
		Release();
	}

	void Release()
	{
		// Destroys the popup right away, so no further button events reach this object.
		DestroyImmediate(this.gameObject);
	}

}
