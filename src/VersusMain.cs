using UnityEngine;

/// <summary>
/// Versus lobby screen driven by a phase table. Create moves it to Init, Init moves it to Process,
/// and Update runs the handler for the current phase each frame. Visible toggles the tire board,
/// rank and car viewports, and when shown requests the versus list from the server.
/// </summary>
public class VersusMain : PhaseComponent {

    public TireBoard tireBoard;
    public ViewPortRank viewPortRank;
    public ViewPortCar viewPortCar;

    public TitleMenu      titleMenu;
    public MoneyInfo      moneyInfo;
    public MainMenu       mainMenu;

	void Start () {
	}
	
	/// <summary>
	/// Calls the phaseProc entry for the current phase each frame.
	/// </summary>
	void Update () {
        phaseProc[(int)phase]();	
	}

    public override void Create()
    {
        phase = ePhase.Init;
    }

    public override void Init()
    {
        phase = ePhase.Process;
    }

    public override void Process()
    {
    }

    public override void Clear()
    {
    }

    public override void Release()
    {
    }

    public override void Visible(bool flag)
    {  
        NGUITools.SetActive(gameObject, flag);
        NGUITools.SetActive(tireBoard.gameObject, flag);
        tireBoard.Init();
        NGUITools.SetActive(viewPortRank.gameObject, flag);
        NGUITools.SetActive(viewPortCar.gameObject, flag);
        viewPortCar.Init(ViewPortCar.eUseViewPort.Lobby);
        // moneyInfo receives the inverse of flag, unlike the shop screen.
        moneyInfo.Init(!flag);
        viewPortRank.VisibleLoadMark(flag);
        
        // GetVersus
        if (flag == true)
        {
            mainMenu.VisibleOptionButton(true);
            titleMenu.title = "VersusTitle";
            titleMenu.comment = "ResetRank";
            titleMenu.clockSprite.enabled = true;

            // Requests the versus list; HTTP_Recv.WaitForGetVersusList handles the response.
            Generic_HTTP.GetVersusList(gameObject, new Generic_HTTP.OnRequest(HTTP_Recv.instance.WaitForGetVersusList));
        }
    }

    /// <summary>
    /// Hides the loading mark, loads versus data into CRSystem, builds the rank list and updates
    /// the versus icon.
    /// </summary>
    private void CompleteVersusListServer()
    {
        viewPortRank.VisibleLoadMark(false);
        CRSystem.instance.SetVersusData();
        viewPortRank.rankManager.CreateVersusList();
        viewPortCar.mainMenu.SetVersusNumIcon();
    }

    /// <summary>
    /// Opens the WebView prefab on a fixed help page.
    /// </summary>
    void    OnVersusHelp()
    {
        GameObject go = Instantiate(Resources.Load("UI/Prefabs/WebView")) as GameObject;
        NoticeUrl itemWebView = go.GetComponent<NoticeUrl>();
        itemWebView.Show("http://img.example/mobile/event/2013/0130/html/event_app.html", true);
    }
}
