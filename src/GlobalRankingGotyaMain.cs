/*
 * Sets up the normal roulette from global ranking data and shows the player's current point and
 * the point each spin costs. InitResult starts the spin with the server's result and refreshes the
 * current point from it.
 */
using UnityEngine;

/// <summary>
/// GlobalRnakingGotya Main 클렢스
/// - 루렛의 DATA 초기화
/// </summary>
public class GlobalRankingGotyaMain : MonoBehaviour{
	
	/// <summary>
	/// The values index labelObj, so labelObj needs at least MaxCount entries.
	/// </summary>
	public enum eLabel
	{
		[Tooltip("현재 CarPoint")]
			currentPoint = 0,
	    [Tooltip("한번의 루렛으로 쓰인 Point")]
			wastePoint   =  1,
			MaxCount = 2,
	}
	
	public GlobalRankingGotyaRullet m_GotyaRullet;
	public UILabel[]                labelObj;
	protected PopupStd.ResultHandle m_GetProductHandle;
	

	void Awake () 
    {
		m_GetProductHandle = new PopupStd.ResultHandle( _OnGetProductResult );
		
	}
	
	#region private var
	
	private void _OnGetProductResult(PopupResult Result)
	{
		
	}
	
	
	private void SettingLabel(int wastePoint)
	{
		GlobalRankingDataBase dataBase = GlobalRankingDataBase.instance;
		GlobalRankingCommonData commonData = dataBase.GetCommonData();
		
		labelObj[(int)eLabel.currentPoint].text = commonData.m_MyCurrentPoint.ToString();
		labelObj[(int)eLabel.wastePoint].text = wastePoint.ToString();
	}
	
	#endregion
	
	#region public var
	public void InitResource()
	{
		GlobalRankingGotyaData.ProductGroup productGroup = GlobalRankingDataBase.instance.GetGotyaData().GetGroupData(GlobalRankingDefine.eRouletteType.NormalGotya);
		
		// Without a normal roulette group, the roulette and labels are left unchanged.
		if (productGroup == null)
			return;
	       
	     m_GotyaRullet.Init(productGroup);
	     // The group's deduct point is shown as the cost of one spin.
	     SettingLabel(productGroup.m_deductPoint);
	}
	
	public void InitResult(NetRecive.GlobalRankingRouletteResult packet)
	{
		m_GotyaRullet.OnStartRullet( packet );
        labelObj[(int)eLabel.currentPoint].text = packet.remainPoint.ToString();
	  
	}
	
	private void _OnGetProductBtn()
	{
		//상품확인창 띄우기( 지금 당장은 종류가 몇 종류 되지 않아서 팝업을 새로 만들지 않았음 ) 
		UIGlobalRankingProDuctListPopup.Create( m_GetProductHandle );
	}
	
	#endregion
	
}
