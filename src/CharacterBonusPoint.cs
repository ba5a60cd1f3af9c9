/*
 * Shows a bonus value by formatting it into the localized CharacterBonusPoint string.
 */
using UnityEngine;

public class CharacterBonusPoint : MonoBehaviour
{
    public UILabel lbPointValue;

    public void SetLabelValue(int value)
    {
        string point = Localization.instance.Get("CharacterBonusPoint");
        lbPointValue.text = string.Format(point, value);
    }
}
