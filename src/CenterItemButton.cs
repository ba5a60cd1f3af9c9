/*
 * Drives the in-race item button that offers either the nitro-start item or the emergency-oil
 * item. SetItemCode or SetBuyUseItem picks the item, shows its sprite and, when usable, enables
 * the button with a countdown in showTime. Update runs that countdown down and disables the button
 * when it reaches zero. Pressing during a started game forwards the choice to Player and hides the
 * button. boughtItem records which path armed the button and is passed on when the emergency item
 * is used.
 */
using UnityEngine;


public class CenterItemButton : ActiveItemButton
{
    public UISprite nosSprite;
    public UISprite emergencySprite;

    public UISprite    talkBox;
    public UILabel        directBuy;

    public UILabel itemCommet;

    /// <summary>
    /// Seconds the button stays offered, with 0 meaning hidden; SetItemCode sets 2 and
    /// SetBuyUseItem sets 3.
    /// </summary>
    private float showTime;
    /// <summary>
    /// True when the button was armed from owned stock by SetItemCode, false after SetBuyUseItem.
    /// </summary>
    private bool boughtItem = false;

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void Start()
    {
        base.Start();
        showTime = 0f;
    }

    protected override void Update()
    {
        // 코멘트가 활성화되었고 보여지는 시간이 남았다면..
        if (button.isEnabled && showTime > 0f)
        {
            showTime -= Time.deltaTime;
            // 보여지는 시간이 경과되었으면..
            if (showTime <= 0f)
            {
                showTime = 0f;
                button.isEnabled = false;

                
            }
        }

        //아이템 버튼 누르으면 알파값 변경하도록 수정
        foreach(UIWidget widget in widgetList)
        {
            // 자기자신이면
            if( button.tweenTarget == widget.gameObject)
            {
                continue;
            }
            else
            {
                widget.color = mainSprite.color;
            }
        }
        //프로그레싱효과가 없어졌을 시에 투명하게 만드는 설정
        if( directBuy != null && showTime == 0)
        {
            directBuy.color = new Color(0f, 0f, 0f, 0f);

        }
        else
        {
            directBuy.color = new Color(0f, 0f, 0f, 1f);
        }
    }

    protected override void OnPressed(GameObject sender)
    {
        // 게임 중에만 사용할 수 있습니다
        if (!Player.instance.isGameStart)
            return;

        if (type == CRSystem.eItemCode.Nos)
        {
            Player.instance.PressedNitroOfStartButton();

            // Disabling and zeroing showTime hides the offer at once instead of waiting for the
            // countdown.
            button.isEnabled = false;
            showTime = 0f;
        }
        else if (type == CRSystem.eItemCode.Emergency)
        {
            Player.instance.PressedEmergencyOilButton(boughtItem);

            button.isEnabled = false;
            showTime = 0f;
        }
    }

    public void SetItemCode(CRSystem.eItemCode code)
    {
        // Resets the purchase prompt; guest logins and codes other than Nos or Emergency leave the
        // button disabled and type unchanged.
        talkBox.enabled = false;
        directBuy.enabled = false;

        itemCommet.text = Localization.instance.Get("GamePlayItemComment");

        if (code == CRSystem.eItemCode.Nos && CRSystem.instance.isGuestLogin == false)
        {
            nosSprite.enabled = true;
            emergencySprite.enabled = false;
        }
        else if (code == CRSystem.eItemCode.Emergency && CRSystem.instance.isGuestLogin == false)
        {
            nosSprite.enabled = false;
            emergencySprite.enabled = true;
        }
        else
        {
            button.isEnabled = false;
            showTime = 0f;
            return;
        }

        type = code;

        // Missing itemInfo counts as zero items; with one or more in stock the button shows for 2
        // seconds, otherwise it stays hidden.
        int itemCount = CRSystem.instance.itemInfo != null ? CRSystem.instance.itemInfo.GetItemCount( type ) : 0;
        if (itemCount > 0)
        {
            button.isEnabled = true;
            showTime = 2f;

            boughtItem = true;
        }
        else
        {
            button.isEnabled = false;
            showTime = 0f;
        }
    }

    public void SetBuyUseItem( CRSystem.eItemCode code )
    {
        // Offers the emergency item for direct purchase with the talk box and BuySubOil text for 3
        // seconds; any other code or a guest login hides the button.
        if (code == CRSystem.eItemCode.Emergency && CRSystem.instance.isGuestLogin == false)
        {
            button.isEnabled = true;
            nosSprite.enabled = false;

            emergencySprite.enabled = true;

            talkBox.enabled = true;
            directBuy.enabled = true;
            itemCommet.text = Localization.instance.Get("BuySubOil");

        }
        else
        {
            button.isEnabled = false;
            showTime = 0f;
            return;
        }

        type = code;
        showTime = 3f;
        boughtItem = false;

    }

    public void UnVisible()
    {
        showTime = 0f;
        button.isEnabled = false;
    }

    public float ShowTime()
    {
        return showTime;
    }
}
