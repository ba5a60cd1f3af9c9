/*
 * Turns the base item button into the turbo button. It is enabled only while the player has turbo
 * charges, and a press during a started game asks the player to fire the turbo.
 */
using UnityEngine;

public class BoosterItemButton : ActiveItemButton
{
    bool dontUseItem = false;

	protected sealed override void Awake()
    {
        base.Awake();

        type = CRSystem.eItemCode.Turbo;
    }

	protected sealed override void Start () 
    {
        base.Start();
	}
	
	protected sealed override void Update () 
    {
        bool isUseItem = Player.instance.turboCount > 0 ? true : false;         
        if (button.isEnabled != isUseItem)
        {
            button.isEnabled = isUseItem;
            // dontUseItem follows only changes of button.isEnabled.
            dontUseItem = !isUseItem;
        }        
        // While disabled, every widget except the tween target is tinted to the main sprite's
        // colour, and the base Update is skipped.
        if (dontUseItem == true)
        {
            foreach (UIWidget each in widgetList)
            {
                if (button.tweenTarget == each.gameObject)
                    continue;

                each.color = mainSprite.color;
            }
        }
        else
        {
            base.Update();            
        }             
	}

    protected sealed override void OnPressed(GameObject sender)
    {
        if (true == Player.instance.isGameStart)
        {
            Player.instance.PressedTurboButton();
        }
    }
}
