/*
 * Shows the player's best rate in the current grand prix event, but only when that content is
 * enabled and the event is in the Playing status.
 */
using UnityEngine;

public class GrandPrixRateView : MonoBehaviour 
{
    public UILabel myRateLabel;

    public void UpdateRateLabel()
    {
        // The view is hidden first, so both the early return and a non-Playing status leave it
        // off.
        NGUITools.SetActive(gameObject, false);
        if (!ContentsEnableController
            .IsEanble(ContentsEnableController.eContentsType.GrandPrix))
        {
            return;
        }
        EventGrandPrixDataBase eventGrandPrixDataBase = EventDataBase.instance.grandPrixDataBase;
        // Playing is the only status that shows this view.
        if (eventGrandPrixDataBase.grandPrixStatus == EventGrandPrixDataBase.eGrandPrixStatus.Playing)
        {
            NGUITools.SetActive(gameObject, true);
            SetGrandPrixLabel(eventGrandPrixDataBase);
        }
    }

    protected void SetGrandPrixLabel(EventGrandPrixDataBase grandPrixDataBase)
    {
        string label;

        // A player with no record of their own gets a text with only the event name; a player with
        // a record gets the name and their best rate filled into the format.
        if (grandPrixDataBase.hasMyRecord == true)
        {
            label = string.Format(Localization.instance.Get("GrandPrixEventMyRate"), grandPrixDataBase.grandPrixName, grandPrixDataBase.myBestRate);
            myRateLabel.text = label;
        }
        else
        {
            label = string.Format(Localization.instance.Get("GrandPrixEventNullUser"), grandPrixDataBase.grandPrixName);
            myRateLabel.text = label;
        }
    }
}
