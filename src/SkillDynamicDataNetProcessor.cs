/*
 * Sends one skill upgrade request per instance. MakeInstance creates a host GameObject.
 * RequestLevelUpgrade runs a coroutine that shows a loading indicator, dispatches the upgrade
 * query and waits for the reply. It then either reports the failure with an error popup, or
 * applies the new level, deducts the cost from CRSystem money and notifies the linker. The
 * GameObject destroys itself when the coroutine ends.
 */
using UnityEngine;
using System.Collections;


//---------------------------------------------------------------
// 서버와 통신 담당 
//---------------------------------------------------------------
public class SkillDynamicDataNetProcessor : MonoBehaviour 
{
    public static SkillDynamicDataNetProcessor MakeInstance()
    {
        var obj = new GameObject("SkillDynamicDataNetProcessor");
        obj.AddComponent(typeof(SkillDynamicDataNetProcessor) );
        return obj.GetComponent<SkillDynamicDataNetProcessor>();
    }
    private void DestroyInstance()
    {
        Object.DestroyImmediate(this.gameObject);
    }

    public void RequestLevelUpgrade( SkillDynamicDataNetLinker netLinker )
    {
        StartCoroutine(_RequestLevelUpgrade(netLinker));
    }
    IEnumerator _RequestLevelUpgrade( SkillDynamicDataNetLinker netLinker )
    {
        Loading.Create(string.Empty);


        SkillDynamicData skillData = netLinker.skillData;
        // 쿼리 
        var query = new NetQuery.SkillUpgrade();            
        query.Build( skillData.index, netLinker.carData.index, skillData.staticData.slotType );

        // 쿼리전송
        var netResult = new NetDispatcherResult();
        // Waits until the dispatcher finishes. The loading indicator is released right afterwards,
        // whatever the outcome.
        yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult, true));

        Loading.ReleaseObject();
        // On a network error neither branch runs, so the linker gets no SendLevelUpgrade call from
        // this method.
        if( !netResult.isNetError )
        {
            if( !netResult.isSuccess )
            {
                PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, netResult.errorCode );
                netLinker.SendLevelUpgrade( DataNetLinkerResult.Make( false, netResult.errorCode), skillData );
            }
            else
            {
                _ComplateLevelUpgrade( netLinker, skillData, netResult );
            }
        }
        // Destroys the host after every outcome, so each instance serves exactly one request.
        DestroyInstance();
    }
    void _ComplateLevelUpgrade( SkillDynamicDataNetLinker netLinker, SkillDynamicData skillData, NetDispatcherResult netResult )
    {
        var packet = netResult.GetReciveData<NetRecive.SkillUpgrade>();

        skillData.level = packet.skillLevel;

        // ui자체처리로 유도
        int useGold = skillData.staticData.GetUpgradeCost( skillData.level );
        long upGold = CRSystem.instance.myMoney;
        upGold -= useGold;
        CRSystem.instance.myMoney = upGold;

        string message = Localization.instance.Get( "SkillUpgradeComplete" );
        message = string.Format( message, skillData.level );
        CompleteBuyMent.Create( new Vector3(0.0f,0.0f,-450.0f), new Color(0.0f,0.0f,0.0f,0.5f), message );
        _ComplateLevelUpgradeServerLog( netLinker, skillData, useGold );

        netLinker.SendLevelUpgrade( DataNetLinkerResult.Make( true, string.Empty ), skillData );
    }
    void _ComplateLevelUpgradeServerLog( SkillDynamicDataNetLinker netLinker, SkillDynamicData skillData, long useGold )
    {
        Generic_HTTP_Log.UpgradeSkill(skillData.staticData, netLinker.carData.index, useGold );
    }
}
