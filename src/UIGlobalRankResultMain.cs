/*
 * Fills the last-week ranking result panel from a RewardData. It looks up last week's class in
 * GlobalRankingDataBase and writes the class name and mark, the rank percent, and the reward
 * amount and type. Missing reward data, or a class number with no class data, shows an error popup
 * and leaves every label untouched. isRewardComplate chooses between the reward-claim title and
 * message and the previous-week-result wording.
 */
using UnityEngine;

public class UIGlobalRankResultMain : MonoBehaviour
{

    //영예의전당TItle
    //등급Name
    //등급Ranking
    //보상Value
    //보상ValuePt
    //감사인사Name
    public UILabel[] m_DynamicLabel;
    public UISprite m_Sprits;

    public enum eLabelName
    {
        RankingTitle = 0,
        LastGradeName,
        LastRankingValue,
        RewardValue,
        RewardValuePt,
        ThanksTitle,
    }

    public void Init(GlobalRankingCommonData.RewardData rewardData, bool isRewardComplate)
     {
        if (rewardData == null)
        {
           string lerrMsg = "UIGlobalRankResultMain : rewardData is null";
           PopUp.Create(PopUp.eStyle.Done, gameObject, string.Empty, string.Empty, lerrMsg);
           return;
        }

        //나의 등급 번호를 가져온다.
        GlobalRankingClassData l_ClassData = GlobalRankingDataBase.instance.GetClassData(rewardData.m_LastWeekMyClassNo);
        if (l_ClassData == null)
        {
            //에러 채크 나의 등급이 정해지지 않음.
            string l_errMsg = "UIGlobalRankResultMain : classData is null : " + rewardData.m_LastWeekMyClassNo.ToString();
            PopUp.Create(PopUp.eStyle.Done, gameObject, string.Empty, string.Empty, l_errMsg);
            return;
        }

        // The class number is converted to text once and reused as the suffix for both the
        // localization key and the sprite name, so both follow its ToString form.
        string l_sClass = rewardData.m_LastWeekMyClassNo.ToString();
        string l_sRank = rewardData.m_LastWeekMyRankPercent;
        // The reward amount and type come from the class table rather than from rewardData, so
        // they show the class's configured reward.
        string l_sRewardQuantity = l_ClassData.m_RewardQuantity.ToString();
        string l_sRewardType = l_ClassData.m_RewardTypeName;        
        string l_sTitle;
        string l_sTanks;
        if (isRewardComplate == false)
        {
            l_sTitle = Localization.instance.Get("GlobalRanking_Grade_Reward");
            l_sTanks = Localization.instance.Get("GlobalRanking_RewardAlertMessage");
        }
        else
        {
            l_sTitle = Localization.instance.Get("GlobalRanking_PrevWeekResult");
            l_sTanks = Localization.instance.Get("GlobalRanking_PrevWeekResultMessage");
        }

        m_DynamicLabel[(int)eLabelName.RankingTitle].text = l_sTitle;
        m_DynamicLabel[(int)eLabelName.ThanksTitle].text = l_sTanks;

        Debug.Log("i_eClassType.ToString() =" + l_sClass.ToString());
        Debug.Log("i_eClassType =" + l_sClass);
            
         //상단 나의 등급
         string l_sGradeData = Localization.instance.Get("GlobalRanking_Grade_" + l_sClass.ToString());
         m_DynamicLabel[(int)eLabelName.LastGradeName].text = l_sGradeData;
         m_Sprits.spriteName = "GlobalRanking_Grade_" + l_sClass.ToString();
         m_Sprits.MakePixelPerfect();
         
        //상단 나의 랭킹
        string l_sRankingData = string.Format(Localization.instance.Get("GlobalRanking_Rank"), l_sRank.ToString());
        m_DynamicLabel[(int)eLabelName.LastRankingValue].text = l_sRankingData;
         
         //보상하는 값
         string l_sRewardValue = l_sRewardQuantity.ToString();
         m_DynamicLabel[(int)eLabelName.RewardValue].text = l_sRewardValue;

         //보상하는 포인트
         string l_sRewardValuePt = l_sRewardType.ToString();
         m_DynamicLabel[(int)eLabelName.RewardValuePt].text = l_sRewardValuePt;
    }
}
