/*
 * Shows or hides a class-up hint made of sprites and a label, and points its car icon sprite at a
 * sprite named after the car and class. When the wanted atlas differs from the current one, that
 * atlas is loaded from Resources first.
 */
using UnityEngine;

public class ClassUpGuide : MonoBehaviour {

    public enum eSprite
    {
        Back,
        CarIcon
    }

    public UISprite[] sprite;
    public UILabel goodCarLabel;

    void Awake()
    {

    }

    void Start()
	{
    }

    public void Visible(bool flag)
    {
        foreach (var v in sprite)
            v.enabled = flag;
        NGUITools.SetActive(goodCarLabel.gameObject, flag);
    }

    /// <summary>
    /// The icon is updated only when showing, so hiding leaves the previous icon in place.
    /// </summary>
    public void Visible(bool flag, string carName, CRSystem.eCarClassType classType, string atlasName)
    {
        Visible(flag);
        if (flag)
        {
            SetCarIcon(carName, classType, atlasName);
        }
    }
    public void SetCarIcon(string carName, CRSystem.eCarClassType classType, string atlasName)
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        builder.Append(carName);
        builder.Append("_");
        builder.Append(classType.ToString());

        // Swaps the atlas only when the name differs, so there is no Resources.Load on every call;
        // the path is "UI/" plus the atlas name.
        if (atlasName != sprite[(int)eSprite.CarIcon].atlas.name)
        {
            UIAtlas atlas = Resources.Load("UI/" + atlasName, typeof(UIAtlas)) as UIAtlas;
            sprite[(int)eSprite.CarIcon].atlas = atlas;
        }


        sprite[(int)eSprite.CarIcon].spriteName = builder.ToString();
    }

}
