/*
 * Shows the player's gold and trophy counts. The values are always read from CRSystem. _UpdateUI
 * rewrites the labels whenever PlayerDataBase raises a gold or trophy change; Awake subscribes to
 * these events and OnDestroy unsubscribes. Init turns both counters fully on or off.
 */
using UnityEngine;

public class MoneyInfo : MonoBehaviour {

	public enum eLabel
	{
		MyMoney = 0,
		MyTrophy
	}

	public UILabel[]	label;
	public UISprite[]	sprite;
	public UIButton		btnTrophy;
	public UIButton		btnGold;
	
	public long myMoney
	{
		get{ return CRSystem.instance.myMoney; }
		set
		{	
		}
	}
	
	public long myTrophy
	{
		get{ return CRSystem.instance.myTrophy; }
		set
		{	
		}
	}
	
	protected void OnChagedMoney(long value)		{ _UpdateUI(); }
	protected void OnChagedTrophy(long value)	{ _UpdateUI(); }

	void Awake()
	{
		PlayerDataBase.instance.Event_ChangedGold 	+= OnChagedMoney;
		PlayerDataBase.instance.Event_ChangedTrophy	+= OnChagedTrophy;
	}
	void OnDestroy()
	{
		PlayerDataBase.instance.Event_ChangedGold	-= OnChagedMoney;
		PlayerDataBase.instance.Event_ChangedTrophy	-= OnChagedTrophy;
	}
	/// <summary>
	/// Fades the trophy label and icon to the given alpha; the buy button shows only at exactly 1,
	/// so 0.5 hides it.
	/// </summary>
	public void VisibleTrophy(float alpha)
	{
		label[(int)eLabel.MyTrophy].alpha		= alpha;
		sprite[(int)eLabel.MyTrophy].alpha	= alpha;
		
		bool flag = ( alpha == 1 ) ? true : false;
		NGUITools.SetActive(btnTrophy.gameObject, flag);
	}
	
	public void VisibleMoney(float alpha)
	{
		label[(int)eLabel.MyMoney].alpha	= alpha;
		sprite[(int)eLabel.MyMoney].alpha	= alpha;
		
		bool flag = ( alpha == 1 ) ? true : false;
		NGUITools.SetActive(btnGold.gameObject, flag);
	}

	void OnBuyGold()
	{
        GoldMain.Create();
	}
	
	void OnBuyTrophy()
	{
        ShopTrophy.Create(HTTP.instance.accountSeq);
    }
    
    public void Init(bool flag)
    {
		if( flag == true )
		{
			VisibleMoney(1.0f);
			VisibleTrophy(1.0f);
			_UpdateUI();
		}
		else
		{
			VisibleMoney(0.0f);
			VisibleTrophy(0.0f);
		}
    }
    
	/// <summary>
	/// label is indexed by eLabel: slot 0 holds money and slot 1 holds trophies.
	/// </summary>
	public void _UpdateUI()
	{
		label[(int)eLabel.MyMoney].text	= CRSystem.instance.myMoney.ToString();
		label[(int)eLabel.MyTrophy].text	= CRSystem.instance.myTrophy.ToString();
	}
}
