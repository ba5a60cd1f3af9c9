/*
 * Button handlers that leave the current screen for the Lobby scene. Each one fades to black,
 * records in CRSystem.selectMenu which lobby menu to open, and disables the pressed button. It
 * then forces a garbage collection and loads Lobby asynchronously.
 */
using UnityEngine;

public class ReturnMenu : MonoBehaviour {





	// Use this for initialization
	void Start () {
	
	}
	
    public void OnReturnMyCarRoom(GameObject sender)
    {
        Debug.Log("OnReturnMyCarRoom in");
        GameObject newEffect = GameObject.FindGameObjectWithTag("Popup");
        FadeEffect.Shot(newEffect, Color.black, 0, 1, 1.0f, false);
        CRSystem.instance.selectMenu = CRSystem.eSelectMenu.MyCarHouseMain;

        UIButton button = sender.GetComponent<UIButton>();

        if (button != null)
        {
            // Time scale is reset to 1 only when the sender has a UIButton, so a paused game
            // resumes before the scene change.
            Time.timeScale = 1f;
            button.isEnabled = false;
        }
        
        System.GC.Collect();
        Application.LoadLevelAsync("Lobby");

        Debug.Log("OnReturnMyCarRoom out");
    }

    public void OnReturnShop(GameObject sender)
    {
        GameObject newEffect = GameObject.FindGameObjectWithTag("Popup");
        FadeEffect.Shot(newEffect, Color.black, 0, 1, 1.0f, false);
        CRSystem.instance.selectMenu = CRSystem.eSelectMenu.ShopMain;

        UIButton button = sender.GetComponent<UIButton>();

        if (button != null)
        {
            Time.timeScale = 1f;
            button.isEnabled = false;
        }

        System.GC.Collect();
        Application.LoadLevelAsync("Lobby");
    }

    public void OnReturnReady(GameObject sender)
    {
        GameObject newEffect = GameObject.FindGameObjectWithTag("Popup");
        FadeEffect.Shot(newEffect, Color.black, 0, 1, 1.0f, false);

        CRSystem.instance.selectMenu = CRSystem.eSelectMenu.MainRankRoot;

        UIButton button = sender.GetComponent<UIButton>();
        if (button != null)
        {
            Time.timeScale = 1f;
            button.isEnabled = false;
        }


        System.GC.Collect();
        Application.LoadLevelAsync("Lobby");
    }
}
