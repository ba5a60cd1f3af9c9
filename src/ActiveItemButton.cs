using UnityEngine;

//------------------------------------------------------------------------------------
// Class : ActiveItemButton
// Desc : 인게임 Gui 버튼
// Note : 자식 클래스에서 OnPressed 함수를 override해서 함수 내용만 구현해주면 됩니다.
//------------------------------------------------------------------------------------
public class ActiveItemButton : MonoBehaviour 
{
	protected UIButton			button;
	protected UIWidget[]		widgetList;
	protected UISprite			mainSprite;
	
	public CRSystem.eItemCode	type;


	//------------------------------------------------------------------------------
	// Mono Behaviour Functions
	//------------------------------------------------------------------------------
	protected virtual void	Awake()
	{
		
		// Requires a UIButton child whose tweenTarget has a UISprite; Awake fails otherwise.
		button	= GetComponentInChildren<UIButton>();
		widgetList	= GetComponentsInChildren<UIWidget>();

		mainSprite	= button.tweenTarget.GetComponent<UISprite>();
	}
	
	
	//------------------------------------------------------------------------------
	
	protected virtual void	Start()
	{
		button.isEnabled = false;
	}


	//------------------------------------------------------------------------------

	protected virtual void	Update()
	{
		// 아이템 카운트에 따른 버튼상태 변경처리
		int itemCount = 0;

		if( CRSystem.instance.itemInfo != null)
		{
			itemCount = CRSystem.instance.itemInfo.GetItemCount( type );
		}

		// Toggles only on a state change, so isEnabled is not rewritten every frame.
		if( button.isEnabled == false && itemCount > 0 )
		{
			button.isEnabled = true;
		}
		else
		if( button.isEnabled == true && itemCount == 0 )
		{
			button.isEnabled = false;
		}


		// UIButton의 swap정보를 tweenTarget과 비교해서 tweenTarget이 아닌 sprite들에 대한 swap을 적용한다.  
		foreach(UIWidget widget in widgetList )
		{
			if (button.tweenTarget == widget.gameObject) continue;		
			widget.color = mainSprite.color;
		}
	}


    //------------------------------------------------------------------------------
	// 자식 클래스에서 구현해줍니다.

	protected virtual void	OnPressed(GameObject sender)
	{
	}
}
