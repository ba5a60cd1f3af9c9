/*
 * Rank-change popup that plays its sound on start; OK hands back to the Result screen, while the
 * boast option hides this popup and opens a BoastContents panel in its place.
 */
using UnityEngine;

public class ChangeRank : MonoBehaviour
{
    public ChangeRankUnit myRank;
    public ChangeRankUnit otherRank;

    public Result resultObject;

	// Use this for initialization
	void Start () {
        audio.Play();
    }

    void OnOk()
    {
        if (resultObject != null)
        {
            resultObject.ShowResult(true);
            DestroyImmediate(gameObject);
        }
    }

    void OnViewBoast()
    {
        // The popup is hidden, not destroyed, and a reference to it is given to ExitBoast along
        // with the new panel.
        NGUITools.SetActive( gameObject, false );

        var boastContents = Resources.Load( "UI/Prefabs/BoastContents" );
        GameObject obj = (GameObject)Instantiate( boastContents );
        obj.transform.parent = gameObject.transform.parent;
        obj.transform.localScale = Vector3.one;
        obj.transform.localPosition = new Vector3( 0f, 0f, -5f );

        var manager = obj.GetComponentInChildren<RankManager>();
        manager.CreateBoastList();

        var eb = obj.GetComponentInChildren<ExitBoast>();
        eb.boastContents = obj;
        eb.changeRank = gameObject;
    }
}
