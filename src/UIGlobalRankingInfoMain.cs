/*
 * Fills a ranking info panel with one row per class: a localized class name, a mark sprite, a rate
 * range text and a weekly reward text. Init first runs SetInfoLabel, which walks each class value
 * below MaxCount and has SetClassData write its range and reward from
 * GlobalRankingDataBase.instance. It then runs SetStaticObjectData, which writes the names and
 * sprites. All four label and sprite arrays are indexed by the integer value of eClassType, so
 * their element order must follow that enum.
 */
using UnityEngine;

public class UIGlobalRankingInfoMain : MonoBehaviour
{
    public UILabel[] classLabel;
    public UISprite[] markSprite;
    public UILabel[] totalScoreLabel;
    public UILabel[] weeklyRewardLabel;

    public void Init( GlobalRankingDataBase globalRankingDB )
    {
        // The two steps write to different arrays, so their order does not change the result.
        SetInfoLabel();
        SetStaticObjectData();
    }

    private void SetInfoLabel()
    {
        GlobalRankingDefine.eClassType eClassType;
        // The loop stops before MaxCount, so that value serves only as a count and gets no row of
        // its own.
        for( int i = 0; i < (int)GlobalRankingDefine.eClassType.MaxCount; ++i )
        {
            eClassType = (GlobalRankingDefine.eClassType)i;
            SetClassData( eClassType );     
        }
    }

    private void SetClassData( GlobalRankingDefine.eClassType eClassType )
    {
        Debug.Log("SetGlassData in");
        // Classes past the end of either label array are skipped without error, so shorter arrays
        // simply leave the later classes unfilled.
        if( totalScoreLabel.Length <= (int)eClassType )
        {
            return;
        }
        if( weeklyRewardLabel.Length <= (int)eClassType )
        {
            return;
        }

        string str = string.Empty;
        // The class data comes from the shared database instance, the same one the info popup
        // passes to Init.
        GlobalRankingClassData data = GlobalRankingDataBase.instance.GetClassData( eClassType );

        // Legend_S gets its own format that uses only the end rate. Every other class fills both
        // rates, so a start of 10 and an end of 20 become {0} and {1} of the GlobalRanking_Reward
        // text.
        if( eClassType == GlobalRankingDefine.eClassType.Legend_S )
        {
            str = string.Format( Localization.instance.Get("GlobalRanking_Reward_Legend"), data.m_EndRate );
        }
        else{
            str = string.Format( Localization.instance.Get("GlobalRanking_Reward"), data.m_StartRate, data.m_EndRate );
        }
        // The rate type name is appended straight after the formatted text, with no separator
        // added here.
        totalScoreLabel[(int)eClassType].text = str + data.m_RateTypeName;

        // The reward line works the same way: the quantity fills the point format and the reward
        // type name follows it.
        str = string.Format( Localization.instance.Get("GlobalRanking_PointValue"), data.m_RewardQuantity );
        weeklyRewardLabel[(int)eClassType].text = str + data.m_RewardTypeName;
    }

    private void SetStaticObjectData()
    {
        Debug.Log("SetStaticObjectData in");
        // Each key below serves twice, as a localization key for the class name and as the sprite
        // name of the class mark, so the atlas needs sprites named exactly as these keys.
        string legendS = "GlobalRanking_Grade_Legend_S";
        string legendA = "GlobalRanking_Grade_Legend_A";
        string legendB = "GlobalRanking_Grade_Legend_B";
        string legendC = "GlobalRanking_Grade_Legend_C";

        string diamondA = "GlobalRanking_Grade_Diamond_A";
        string diamondB = "GlobalRanking_Grade_Diamond_B";
        string diamondC = "GlobalRanking_Grade_Diamond_C";
 
        string platinumA = "GlobalRanking_Grade_Platinum_A";
        string platinumB = "GlobalRanking_Grade_Platinum_B";
        string platinumC = "GlobalRanking_Grade_Platinum_C";
         
        string goldA = "GlobalRanking_Grade_Gold_A";
        string goldB = "GlobalRanking_Grade_Gold_B";
        string goldC = "GlobalRanking_Grade_Gold_C";
         
        string silverA = "GlobalRanking_Grade_Silver_A";
        string silverB = "GlobalRanking_Grade_Silver_B";
        string silverC = "GlobalRanking_Grade_Silver_C";
 
        string bronzeA = "GlobalRanking_Grade_Bronze_A";
        string bronzeB = "GlobalRanking_Grade_Bronze_B";
        string bronzeC = "GlobalRanking_Grade_Bronze_C";

        string iron = "GlobalRanking_Grade_Iron"; 

        // Twenty classes are set by fixed index with no length check, unlike in SetClassData, so
        // classLabel and markSprite each need an element for every one of them.
        classLabel[(int)GlobalRankingDefine.eClassType.Legend_S].text = Localization.instance.Get(legendS);
        classLabel[(int)GlobalRankingDefine.eClassType.Legend_A].text = Localization.instance.Get(legendA);
        classLabel[(int)GlobalRankingDefine.eClassType.Legend_B].text = Localization.instance.Get(legendB);
        classLabel[(int)GlobalRankingDefine.eClassType.Legend_C].text = Localization.instance.Get(legendC);
             
        classLabel[(int)GlobalRankingDefine.eClassType.Diamond_A].text = Localization.instance.Get(diamondA);
        classLabel[(int)GlobalRankingDefine.eClassType.Diamond_B].text = Localization.instance.Get(diamondB);
        classLabel[(int)GlobalRankingDefine.eClassType.Diamond_C].text = Localization.instance.Get(diamondC);
        
        classLabel[(int)GlobalRankingDefine.eClassType.Platinum_A].text = Localization.instance.Get(platinumA);
        classLabel[(int)GlobalRankingDefine.eClassType.Platinum_B].text = Localization.instance.Get(platinumB);
        classLabel[(int)GlobalRankingDefine.eClassType.Platinum_C].text = Localization.instance.Get(platinumC);
        
        classLabel[(int)GlobalRankingDefine.eClassType.Gold_A].text = Localization.instance.Get(goldA);
        classLabel[(int)GlobalRankingDefine.eClassType.Gold_B].text = Localization.instance.Get(goldB);
        classLabel[(int)GlobalRankingDefine.eClassType.Gold_C].text = Localization.instance.Get(goldC);

        classLabel[(int)GlobalRankingDefine.eClassType.Silver_A].text = Localization.instance.Get(silverA);
        classLabel[(int)GlobalRankingDefine.eClassType.Silver_B].text = Localization.instance.Get(silverB);
        classLabel[(int)GlobalRankingDefine.eClassType.Silver_C].text = Localization.instance.Get(silverC);

        classLabel[(int)GlobalRankingDefine.eClassType.Bronze_A].text = Localization.instance.Get(bronzeA);
        classLabel[(int)GlobalRankingDefine.eClassType.Bronze_B].text = Localization.instance.Get(bronzeB);
        classLabel[(int)GlobalRankingDefine.eClassType.Bronze_C].text = Localization.instance.Get(bronzeC);

        classLabel[(int)GlobalRankingDefine.eClassType.Iron].text = Localization.instance.Get(iron);

        markSprite[(int)GlobalRankingDefine.eClassType.Legend_S].spriteName = legendS; ;
        markSprite[(int)GlobalRankingDefine.eClassType.Legend_A].spriteName = legendA; ;
        markSprite[(int)GlobalRankingDefine.eClassType.Legend_B].spriteName = legendB; ;
        markSprite[(int)GlobalRankingDefine.eClassType.Legend_C].spriteName = legendC;

        markSprite[(int)GlobalRankingDefine.eClassType.Diamond_A].spriteName = diamondA;
        markSprite[(int)GlobalRankingDefine.eClassType.Diamond_B].spriteName = diamondB;
        markSprite[(int)GlobalRankingDefine.eClassType.Diamond_C].spriteName = diamondC;

        markSprite[(int)GlobalRankingDefine.eClassType.Platinum_A].spriteName = platinumA;
        markSprite[(int)GlobalRankingDefine.eClassType.Platinum_B].spriteName = platinumB;
        markSprite[(int)GlobalRankingDefine.eClassType.Platinum_C].spriteName = platinumC;

        markSprite[(int)GlobalRankingDefine.eClassType.Gold_A].spriteName = goldA;
        markSprite[(int)GlobalRankingDefine.eClassType.Gold_B].spriteName = goldB;
        markSprite[(int)GlobalRankingDefine.eClassType.Gold_C].spriteName = goldC;

        markSprite[(int)GlobalRankingDefine.eClassType.Silver_A].spriteName = silverA; 
        markSprite[(int)GlobalRankingDefine.eClassType.Silver_B].spriteName = silverB; 
        markSprite[(int)GlobalRankingDefine.eClassType.Silver_C].spriteName = silverC;

        markSprite[(int)GlobalRankingDefine.eClassType.Bronze_A].spriteName = bronzeA; 
        markSprite[(int)GlobalRankingDefine.eClassType.Bronze_B].spriteName = bronzeB;
        markSprite[(int)GlobalRankingDefine.eClassType.Bronze_C].spriteName = bronzeC;

        markSprite[(int)GlobalRankingDefine.eClassType.Iron].spriteName = iron;
 
        // MakePixelPerfect sizes each sprite to its newly assigned image, so it runs after all
        // names are set. It covers every element of markSprite, not only the twenty set above.
        for( int i = 0; i < markSprite.Length; ++i )
        {
          markSprite[i].MakePixelPerfect();
        }
    }
}
