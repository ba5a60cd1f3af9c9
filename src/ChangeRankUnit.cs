/*
 * Fills one rank entry: labels, car icon, grade badges and a profile picture fetched from a URL.
 * SetCarIcon builds the sprite name from car name and class and swaps atlases only when needed;
 * SetGrade maps three-character grade codes to badge sprites.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class ChangeRankUnit : MonoBehaviour
{
    public UILabel nickName;
    public UILabel score;
    public UILabel rank;

    public UISprite carIcon;

    public UISprite gradeRank;
    public UISprite gradePercent;

    public UITexture kakaoImage;

    [HideInInspector]
    public CRSystem.RankData rankData = null;

    // Use this for initialization
	void Start () {
	
	}

    public void LoadProfileImage(string url)
    {
        StartCoroutine(LoadingProfileImage(url));
    }

    /// <summary>
    /// On a download error nothing changes and the current image stays; each success creates a new
    /// Material with the Unlit/Texture shader.
    /// </summary>
    IEnumerator LoadingProfileImage(string url)
    {    
        WWW www = new WWW(url);

        yield return www;
        
        if(www.error == null)
        {

            Material mat = new Material(Shader.Find("Unlit/Texture"));
            mat.mainTexture = (Texture)www.texture;

            kakaoImage.material = mat;
        }
    }

    public void SetCarIcon(CarDynamicData carData, CRSystem.eCarClassType classType)
    {
        // A null car hides the icon by alpha rather than deactivating it.
        if (carData == null)
        {
            carIcon.alpha = 0f;
            return;
        }
        
        carIcon.alpha = 1f;

        // Sprite name is carName, an underscore, then the class enum's name, e.g. carName "X" with
        // a member named "A" gives "X_A".
        StringBuilder sb = new StringBuilder();
        sb.Append( carData.carName );
        sb.Append("_");
        sb.Append( classType );

        // The atlas is loaded from Resources under UI/ only when its name differs from the current
        // one.
        if (carData.carIconAtlasName != carIcon.atlas.name)
        {
            var atlas = Resources.Load( "UI/" + carData.carIconAtlasName, typeof(UIAtlas) ) as UIAtlas;
            carIcon.atlas = atlas;
        }

        carIcon.spriteName = sb.ToString();
    }

    public void SetGrade(string grade)
    {
        // Both badges must be assigned; "000" hides them, "001" to "003" show the matching pair,
        // and any other code leaves them as they were.
        if (gradeRank != null && gradePercent != null)
        {
            if (grade == "000")
            {
                NGUITools.SetActive(gradeRank.gameObject, false);
                NGUITools.SetActive(gradePercent.gameObject, false);
            }
            else if (grade == "001")
            {
                NGUITools.SetActive(gradeRank.gameObject, true);
                NGUITools.SetActive(gradePercent.gameObject, true);
                gradeRank.spriteName = "PTgrandprix0";
                gradePercent.spriteName = "PTgrandprix00";
            }
            else if (grade == "002")
            {
                NGUITools.SetActive(gradeRank.gameObject, true);
                NGUITools.SetActive(gradePercent.gameObject, true);
                gradeRank.spriteName = "PTgrandprix1";
                gradePercent.spriteName = "PTgrandprix11";
            }
            else if (grade == "003")
            {
                NGUITools.SetActive(gradeRank.gameObject, true);
                NGUITools.SetActive(gradePercent.gameObject, true);
                gradeRank.spriteName = "PTgrandprix2";
                gradePercent.spriteName = "PTgrandprix22";
            }
        }
    }

}
