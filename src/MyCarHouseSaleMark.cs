/*
 * Fills a garage sale mark's four labels and two cost sprites from an event type and three
 * numbers.
 */
using UnityEngine;
/// <summary>
/// 차고의 우측 최우측 마크
/// </summary>
public class MyCarHouseSaleMark : MonoBehaviour
{
	/// <summary>
	/// The values index MarkLabel, so the array needs at least four labels in this order.
	/// </summary>
	public enum eMarkLabel
	{
		msgCodeLabel = 0,
		prevValueLabel,
		saleValueLabel,
		salePercentageLabel,

		count,
	}	

	public enum eEventState
	{
		event_ClassUp = 0,
		event_DiscountCar,
		event_GotyaDiscount,
	
		count,
	}

	/// <summary>
	/// Indexes CostSprite, which the field initializer sizes to MaxCount (2).
	/// </summary>
	public enum CostSpriteType
	{
		Gold = 0,
		Trophy,

		MaxCount,
	}


	public UILabel[] MarkLabel;
	public UISprite[] CostSprite = new UISprite [(int)CostSpriteType.MaxCount];

    /// <summary>
    /// ClassUp uses "SaleEvent_ClassUp_Title", DiscountCar uses "SaleEvent_SaleMessage", and every
    /// other state, including GotyaDiscount, uses "SaleEvent_GotyaMessage". The numbers are written
    /// with plain ToString, so 1500 and 20 appear as "1500" and "20", with no percent sign added.
    /// </summary>
    public void Set(eEventState eventState,int PrevValue, int SaleValue, int SalePercentage)
    {
		string msgCodeTemp = null;

		if( eventState == eEventState.event_ClassUp)
			msgCodeTemp = string.Format(Localization.instance.Get("SaleEvent_ClassUp_Title"));
		else if( eventState == eEventState.event_DiscountCar)
			msgCodeTemp = string.Format(Localization.instance.Get("SaleEvent_SaleMessage"));
		else
		{
			msgCodeTemp = string.Format(Localization.instance.Get("SaleEvent_GotyaMessage"));
		}

		MarkLabel[(int)eMarkLabel.msgCodeLabel].text = msgCodeTemp;
		MarkLabel[(int)eMarkLabel.prevValueLabel].text = PrevValue.ToString();
		MarkLabel[(int)eMarkLabel.saleValueLabel].text = SaleValue.ToString();
		MarkLabel[(int)eMarkLabel.salePercentageLabel].text = SalePercentage.ToString();


		// Both cost sprites get the same name: "PTTrophy" for DiscountCar and GotyaDiscount, and
		// "PTAddIcon2_02" for ClassUp.
		string spriteTemp = null;
		if( eventState == eEventState.event_DiscountCar || eventState == eEventState.event_GotyaDiscount)
		{
			spriteTemp = "PTTrophy";
		}
		else if( eventState == eEventState.event_ClassUp)
		{
			spriteTemp = "PTAddIcon2_02";
		}
		
		CostSprite[(int)CostSpriteType.Gold].spriteName = spriteTemp;
		CostSprite[(int)CostSpriteType.Trophy].spriteName = spriteTemp;
    }

	public void SetVisible(bool visible)
	{
		NGUITools.SetActive(this.gameObject, visible);
	}
}
