/*
 * Draws one ranking row: numeric sprites for score and rank, a car icon, a frame tinted by
 * promotion status, and the user's name and picture. Another user who has not agreed to privacy
 * shows a fixed private-user label and no picture. The player's own row always shows the name, but
 * the picture coroutine still requires agreement. The picture comes from a texture cached on the
 * data object, or is downloaded once and cached there.
 */
using UnityEngine;
using System.Collections;

public class UIGlobalRankUserUnit : MonoBehaviour
{
	//이미지
	//배경
	//이름Ward
	
	//Ward1등
	//캐릭터Spr 
    // 랭킹프레임Spr 

    public UILabel[] LabelArray;
	/// <summary>
	/// Indexed by eSprites.
	/// </summary>
	public UISprite[] SpriteArray;
    public UITexture userPicture;
    public SortNumericSprite scoreSprite;
    public SortNumericSprite rankSprite;
    public GameObject GradeFrame;

    public enum eLabels
    {
        Name = 0,
        MaxCount,
    }
    
	public enum eSprites
    {
        CarIcon = 0,
		RankingFrame,
		MaxCount,
    }

	public void Init(GlobalRankingUserData data, GlobalRankingDefine.eMoveClassType eMyClassType)	
	{
        
        scoreSprite.SetNumericSprite(data.m_Score);
        rankSprite.SetNumericSprite(data.m_Rank);
        SetCarIcon(data.m_CarIndex, data.m_eCarClass);
        SetIconFrameColor(eMyClassType);
        if (data.m_IsAgreementPrivacy == false && data.m_IsMe == false)
        {
            LabelArray[(int)eLabels.Name].text = Localization.instance.Get("GlobalRanking_InfoPrivateUser");
        }
        else
        {
            LabelArray[(int)eLabels.Name].text = data.m_UserName;
            StartCoroutine(SetUserPicture(data));
        }
        
	}

    /// <summary>
    /// Promotion and demotion rows tint the first UISlicedSprite under GradeFrame, and normal rows
    /// hide it with zero alpha. Any other value leaves the prefab's look.
    /// </summary>
    public void SetIconFrameColor(GlobalRankingDefine.eMoveClassType eMoveClassType)
    {
        UISlicedSprite slicedSprite = GradeFrame.GetComponentInChildren<UISlicedSprite>();
        switch (eMoveClassType)
        {
            //승급자
            case GlobalRankingDefine.eMoveClassType.UpgadeUser:
                slicedSprite.color = new Color(255, 255, 0);
                break;
            //강등자            
            case GlobalRankingDefine.eMoveClassType.DegradeUser:
                slicedSprite.color = new Color(255, 0, 0);
                break;
            //보통유저           
            case GlobalRankingDefine.eMoveClassType.NormalUser:
                slicedSprite.alpha = 0;
                break;
            default:
                break;
        }
    }

    public void SetCarIcon(int carIndex, CRSystem.eCarClassType eCarClass)
    {
        //차량 정보 없음
        if (carIndex == -1)
        {
            SpriteArray[(int)eSprites.CarIcon].spriteName = "question_car";            
        }
        else
        {
            CarDynamicData carData = CarInfoManager.instance.GetCarDataByIndex(carIndex);

            // The atlas is loaded from Resources under UI/ only when it differs from the one
            // already on the sprite. The sprite name is the car name, an underscore and the class
            // enum name.
            if (carData.carIconAtlasName != SpriteArray[(int)eSprites.CarIcon].atlas.name)
            {
                UIAtlas atlas = Resources.Load("UI/" + carData.carIconAtlasName, typeof(UIAtlas)) as UIAtlas;
                SpriteArray[(int)eSprites.CarIcon].atlas = atlas;
            }

            SpriteArray[(int)eSprites.CarIcon].spriteName = carData.carName + "_" + eCarClass.ToString();
        }      
    }
    
    IEnumerator SetUserPicture(GlobalRankingUserData data)
    {
        while (true)
        {
            // Every path ends in break, so the loop body runs once and only gives the early exits
            // a common form.
            if (string.IsNullOrEmpty(data.m_picURL))
            {
                break;
            }

            if (data.m_IsAgreementPrivacy == false)
            {
                break;
            }
            
            if (data.m_Picture != null)
            {
                // Each picture gets its own new Material with this shader, carrying the texture.
                Material mat = new Material(Shader.Find("Unlit/Transparent Colored (AlphaClip)"));
                mat.mainTexture = data.m_Picture;
                userPicture.material = mat;
                break;
            }

            // The download runs only when no texture is cached yet. On error nothing is cached or
            // shown, so a later call for the same data downloads again.
            WWW www = new WWW(data.m_picURL);
            yield return www;
            //서버 이미지 URL
            if (www.error == null)
            {
                Material mat = new Material(Shader.Find("Unlit/Transparent Colored (AlphaClip)"));
                // Storing the texture on the data object lets later rows for the same user skip
                // the download.
                data.m_Picture = www.texture;
                mat.mainTexture = data.m_Picture;
                userPicture.material = mat;              
            }
            
            break;
        }
    }    
    
}
