using UnityEngine;

/// <summary>
/// Tier guide screen: fills one row per class with its name, mark sprite, score range and weekly
/// reward, indexed by the class enum value.
/// </summary>
public class UIGlobalRankingInfoMain : MonoBehaviour
{
    public UILabel[] classLabel;
    public UISprite[] markSprite;
    public UILabel[] totalScoreLabel;
    public UILabel[] weeklyRewardLabel;

    /// <summary>
    /// The passed database is not read here; class data comes from the GlobalRankingDataBase
    /// singleton instead.
    /// </summary>
    public void Init( GlobalRankingDataBase globalRankingDB )
    {
        SetInfoLabel();
        SetStaticObjectData();
    }

    private void SetInfoLabel()
    {
        GlobalRankingDefine.eClassType eClassType;
        // Walks class values 0 to 19; any class whose index has no label slot is skipped inside
        // SetClassData.
        for( int i = 0; i < (int)GlobalRankingDefine.eClassType.MaxCount; ++i )
        {
            eClassType = (GlobalRankingDefine.eClassType)i;
            SetClassData( eClassType );     
        }
    }

    private void SetClassData( GlobalRankingDefine.eClassType eClassType )
    {
        Debug.Log("SetGlassData in");
        // Guards both label arrays so a prefab with fewer rows than classes shows what it has
        // instead of throwing.
        if( totalScoreLabel.Length <= (int)eClassType )
        {
            return;
        }
        if( weeklyRewardLabel.Length <= (int)eClassType )
        {
            return;
        }

        string str = string.Empty;
        GlobalRankingClassData data = GlobalRankingDataBase.instance.GetClassData( eClassType );

        // Class 0 is the top tier and has no lower bound to show, so its format takes only the end
        // rate.
        if( eClassType == GlobalRankingDefine.eClassType.Legend_S )
        {
            str = string.Format( Localization.instance.Get("GlobalRanking_Reward_Legend"), data.m_EndRate );
        }
        else{
            str = string.Format( Localization.instance.Get("GlobalRanking_Reward"), data.m_StartRate, data.m_EndRate );
        }
        // The rate type name is appended after formatting, so the localized string must not
        // include it.
        totalScoreLabel[(int)eClassType].text = str + data.m_RateTypeName;

        // The reward format takes only the quantity; the reward type name is appended after it.
        str = string.Format( Localization.instance.Get("GlobalRanking_PointValue"), data.m_RewardQuantity );
        weeklyRewardLabel[(int)eClassType].text = str + data.m_RewardTypeName;
    }

    /// <summary>
    /// Sets the fixed class names and mark sprites, which do not depend on server data.
    /// </summary>
    private void SetStaticObjectData()
    {
        Debug.Log("SetStaticObjectData in");
        // Each key is used twice: as the localization key for the class name and as the sprite
        // name for its mark, so atlas sprites must be named exactly like these keys.
        string L0000 = "GlobalRanking_Grade_Legend_S";
        string L0001 = "GlobalRanking_Grade_Legend_A";
        string L0002 = "GlobalRanking_Grade_Legend_B";
        string L0003 = "GlobalRanking_Grade_Legend_C";

        string L0004 = "GlobalRanking_Grade_Diamond_A";
        string L0005 = "GlobalRanking_Grade_Diamond_B";
        string L0006 = "GlobalRanking_Grade_Diamond_C";
 
        string L0007 = "GlobalRanking_Grade_Platinum_A";
        string L0008 = "GlobalRanking_Grade_Platinum_B";
        string L0009 = "GlobalRanking_Grade_Platinum_C";
         
        string L0010 = "GlobalRanking_Grade_Gold_A";
        string L0011 = "GlobalRanking_Grade_Gold_B";
        string L0012 = "GlobalRanking_Grade_Gold_C";
         
        string L0013 = "GlobalRanking_Grade_Silver_A";
        string L0014 = "GlobalRanking_Grade_Silver_B";
        string L0015 = "GlobalRanking_Grade_Silver_C";
 
        string L0016 = "GlobalRanking_Grade_Bronze_A";
        string L0017 = "GlobalRanking_Grade_Bronze_B";
        string L0018 = "GlobalRanking_Grade_Bronze_C";

        string L0019 = "GlobalRanking_Grade_Iron"; 

        // Unlike SetClassData, these writes are unguarded, so classLabel and markSprite must each
        // have a slot for every class here or this throws.
        classLabel[(int)GlobalRankingDefine.eClassType.Legend_S].text = Localization.instance.Get(L0000);
        classLabel[(int)GlobalRankingDefine.eClassType.Legend_A].text = Localization.instance.Get(L0001);
        classLabel[(int)GlobalRankingDefine.eClassType.Legend_B].text = Localization.instance.Get(L0002);
        classLabel[(int)GlobalRankingDefine.eClassType.Legend_C].text = Localization.instance.Get(L0003);
             
        classLabel[(int)GlobalRankingDefine.eClassType.Diamond_A].text = Localization.instance.Get(L0004);
        classLabel[(int)GlobalRankingDefine.eClassType.Diamond_B].text = Localization.instance.Get(L0005);
        classLabel[(int)GlobalRankingDefine.eClassType.Diamond_C].text = Localization.instance.Get(L0006);
        
        classLabel[(int)GlobalRankingDefine.eClassType.Platinum_A].text = Localization.instance.Get(L0007);
        classLabel[(int)GlobalRankingDefine.eClassType.Platinum_B].text = Localization.instance.Get(L0008);
        classLabel[(int)GlobalRankingDefine.eClassType.Platinum_C].text = Localization.instance.Get(L0009);
        
        classLabel[(int)GlobalRankingDefine.eClassType.Gold_A].text = Localization.instance.Get(L0010);
        classLabel[(int)GlobalRankingDefine.eClassType.Gold_B].text = Localization.instance.Get(L0011);
        classLabel[(int)GlobalRankingDefine.eClassType.Gold_C].text = Localization.instance.Get(L0012);

        classLabel[(int)GlobalRankingDefine.eClassType.Silver_A].text = Localization.instance.Get(L0013);
        classLabel[(int)GlobalRankingDefine.eClassType.Silver_B].text = Localization.instance.Get(L0014);
        classLabel[(int)GlobalRankingDefine.eClassType.Silver_C].text = Localization.instance.Get(L0015);

        classLabel[(int)GlobalRankingDefine.eClassType.Bronze_A].text = Localization.instance.Get(L0016);
        classLabel[(int)GlobalRankingDefine.eClassType.Bronze_B].text = Localization.instance.Get(L0017);
        classLabel[(int)GlobalRankingDefine.eClassType.Bronze_C].text = Localization.instance.Get(L0018);

        classLabel[(int)GlobalRankingDefine.eClassType.Iron].text = Localization.instance.Get(L0019);

        markSprite[(int)GlobalRankingDefine.eClassType.Legend_S].spriteName = L0000; ;
        markSprite[(int)GlobalRankingDefine.eClassType.Legend_A].spriteName = L0001; ;
        markSprite[(int)GlobalRankingDefine.eClassType.Legend_B].spriteName = L0002; ;
        markSprite[(int)GlobalRankingDefine.eClassType.Legend_C].spriteName = L0003;

        markSprite[(int)GlobalRankingDefine.eClassType.Diamond_A].spriteName = L0004;
        markSprite[(int)GlobalRankingDefine.eClassType.Diamond_B].spriteName = L0005;
        markSprite[(int)GlobalRankingDefine.eClassType.Diamond_C].spriteName = L0006;

        markSprite[(int)GlobalRankingDefine.eClassType.Platinum_A].spriteName = L0007;
        markSprite[(int)GlobalRankingDefine.eClassType.Platinum_B].spriteName = L0008;
        markSprite[(int)GlobalRankingDefine.eClassType.Platinum_C].spriteName = L0009;

        markSprite[(int)GlobalRankingDefine.eClassType.Gold_A].spriteName = L0010;
        markSprite[(int)GlobalRankingDefine.eClassType.Gold_B].spriteName = L0011;
        markSprite[(int)GlobalRankingDefine.eClassType.Gold_C].spriteName = L0012;

        markSprite[(int)GlobalRankingDefine.eClassType.Silver_A].spriteName = L0013; 
        markSprite[(int)GlobalRankingDefine.eClassType.Silver_B].spriteName = L0014; 
        markSprite[(int)GlobalRankingDefine.eClassType.Silver_C].spriteName = L0015;

        markSprite[(int)GlobalRankingDefine.eClassType.Bronze_A].spriteName = L0016; 
        markSprite[(int)GlobalRankingDefine.eClassType.Bronze_B].spriteName = L0017;
        markSprite[(int)GlobalRankingDefine.eClassType.Bronze_C].spriteName = L0018;

        markSprite[(int)GlobalRankingDefine.eClassType.Iron].spriteName = L0019;
 
        // Resizes every mark to its sprite's native size after the sprite names change, since the
        // marks can differ in size.
        for( int i = 0; i < markSprite.Length; ++i )
        {
          markSprite[i].MakePixelPerfect();
        }
    }
}
