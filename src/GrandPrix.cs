/*
 * Shows a panel whose status line comes from a server reply. Init turns the panel on and starts
 * WaitForGrandPrixInfo, which sends the info command behind a loading overlay, hides the panel,
 * and then calls CompleteGrandPrixInfoServer or FailGrandPrixInfoServer depending on whether the
 * reply succeeded. CompleteGrandPrixInfoServer reads the stored reply and turns the panel back on
 * only for status "001", "002" or "003", each with its own localized text. Visible(true) repeats
 * this request each time, while Visible(false) just hides the panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GrandPrix : MonoBehaviour
{
    public UILabel titleLabel;
    public UILabel statusLabel;

    void Start()
    {
        titleLabel.text = Localization.instance.Get("GrandPrixTitle");
    }

    public void Init()
    {
        NGUITools.SetActive(gameObject, true);
        StartCoroutine(WaitForGrandPrixInfo());
        // Hidden once the reply arrives; only a successful reply with a known status shows
        // it again.
    }

    IEnumerator WaitForGrandPrixInfo()
    {
        Loading.Create(string.Empty);
        ODGrandPrixInfoCommand command = OANetCommand.MakeInstance<ODGrandPrixInfoCommand>();
        command.Init();
        yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));
        // The result is read before DestroyInstance, because the command is not used again after
        // that call.
        ResponseResult result = command.responseResult;
        command.DestroyInstance();
        Loading.ReleaseObject();
        NGUITools.SetActive(gameObject, false);
        if (result.isSuccess)
        {
            CompleteGrandPrixInfoServer();
            yield break;
        }
        FailGrandPrixInfoServer();
    }

    public void Visible(bool flag)
    {
        if (flag == true)
        {
            Init();
        }
        else
        {
            NGUITools.SetActive(gameObject, false);
        }
    }

    void OnGrandPrixInfo()
    {
        NoticeUrl noticeUrl;
        GameObject obj;
        int score;
        string url;
        // Opens the WebView prefab and points its NoticeUrl at the address built from the player's
        // game server user ID.
        obj = Instantiate((GameObject) Resources.Load("UI/Prefabs/WebView")) as GameObject;
        score = CRSystem.instance.GetTotalScore(Player.instance.resultScore);
        noticeUrl = obj.GetComponent<NoticeUrl>();
        url = Generic_HTTP.GrandPrixInfoWebView(SocialPlatformDataBase.instance.userData.gameServerUserID);
        noticeUrl.Show(url, true);
    }

    void CompleteGrandPrixInfoServer()
    {
        Debug.Log("[GrandPrix::CompleteGrandPrixInfoServer]");
        Loading.ReleaseObject();
        HTTP_GrandPrixInfo info = (HTTP_GrandPrixInfo)HTTP_Recv.instance.GetRecvData("HTTP_GrandPrixInfo");
        string message;
        // A missing reply leaves the panel hidden, since the coroutine turned it off before
        // calling this method.
        if(info != null)
        {
            if (info.status == "001")
            {
                NGUITools.SetActive(gameObject, true);
                message = Localization.instance.Get("GrandPrixIng");
                statusLabel.text = message;
            }
            else if (info.status == "002")
            {
                NGUITools.SetActive(gameObject, true);
                message = Localization.instance.Get("GrandPrixResult");
                statusLabel.text = message;
            }
            else if (info.status == "003")
            {
                NGUITools.SetActive(gameObject, true);
                message = Localization.instance.Get("GrandPrixEnd");
                statusLabel.text = message;
            }
            else
            {
                // Any other status, such as "004", also keeps the panel hidden.
                NGUITools.SetActive(gameObject, false);
            }
        }
    }
    void FailGrandPrixInfoServer()
    {
        Debug.Log("[GrandPrix::FailGrandPrixInfoServer]");
        Loading.ReleaseObject();
    }
}
