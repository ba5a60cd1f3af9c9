/*
 * Runs one server request for a car's skills on a short-lived GameObject created by MakeInstance.
 * Each public Request method starts a coroutine that shows the loading indicator, dispatches a
 * NetQuery through NetDispatcher, waits for it and then hides the indicator. If the server reports
 * a failure, it shows the error popup and sends a failed event through the
 * CarDynamicDataNetLinker. On success it updates the local car and skill data, writes an HTTP log
 * entry and sends a success event. The object destroys itself as the coroutine's last step, so
 * each instance serves one request.
 */
using UnityEngine;
using System.Collections;


////////////////////////////////////////////////////////////////////////////////////////////////////
/// CarDynamicDataNetProcessor
/// - CarDynamicData(자동차 동적 클래스)에 대한 서버 데이터 처리
///
////////////////////////////////////////////////////////////////////////////////////////////////////
public class CarDynamicDataNetProcessor : MonoBehaviour
{



	/// <summary>
	/// The component must live on a GameObject so it can run coroutines. Callers use the returned
	/// instance for a single Request call.
	/// </summary>
	public static CarDynamicDataNetProcessor MakeInstance()
	{
		GameObject obj = new GameObject( "CarDynamicDataNetProcessor" );
		
		obj.AddComponent( typeof(CarDynamicDataNetProcessor) );
		
		return obj.GetComponent<CarDynamicDataNetProcessor>();
	}

	/// <summary>
	/// Called at the end of each request coroutine, after all callbacks have run. Destroying the
	/// GameObject earlier would stop the coroutine before the result is handled.
	/// </summary>
	private void DestroyInstance()
	{
		DestroyImmediate( gameObject );
	}




	//! 스킬 구입 요청!
	public void RequestBuySkill( CarDynamicDataNetLinker netLinker, Skill.SkillData skillData )
	{
		StartCoroutine( _RequestBuySkill( netLinker, skillData ) );
	}

	IEnumerator _RequestBuySkill( CarDynamicDataNetLinker netLinker, Skill.SkillData skillData )
	{
		Loading.Create(string.Empty);

		//-----------------------------------------------------------------------------
		// query
		
		NetQuery.SkillBuy skillBuyQuery = new NetQuery.SkillBuy();
		skillBuyQuery.Build( skillData.index, netLinker.carDynamicData.index );
		
		NetDispatcherResult netResult = new NetDispatcherResult();
		// Waits until the dispatch coroutine finishes and has filled netResult. If isNetError is
		// set afterward, none of the branches below run, so no buy event is raised from this
		// method, but the object is still destroyed.
		yield return StartCoroutine( NetDispatcher.instance.DispatchSync( skillBuyQuery, netResult, true ) );
		
		Loading.ReleaseObject();
		
		//-----------------------------------------------------------------------------
		// process
		if( !netResult.isNetError )
		{
			if( !netResult.isSuccess )
			{
				PopUp.Create( PopUp.eStyle.Done, null, string.Empty, string.Empty, netResult.errorCode );
				netLinker.SendEventBuySkill( DataNetLinkerResult.Make(false, netResult.errorCode), skillData );
			}
			else
				_ComplateBuySkill( netResult, netLinker, skillData );
		}

		DestroyInstance();
	}

	void _ComplateBuySkill( NetDispatcherResult netResult, CarDynamicDataNetLinker netLinker, Skill.SkillData skillData )
	{
		// Inventory에 넣는다
		SkillDynamicData dynamicData = new SkillDynamicData();
		dynamicData.Build( skillData );

		CarSkillData carSkillData = netLinker.carDynamicData.skillData;
		carSkillData.AddInventory( dynamicData );
		
		NetRecive.SkillBuy reciveData = netResult.GetReciveData<NetRecive.SkillBuy>();
		
		// The amounts spent. Both stay zero unless the response carries the matching remaining
		// balance.
		long xBuyTrophy = 0;
        long xBuyMyGold = 0;
		if( reciveData.hasKeyRemainGoldAmount == true )
		{
            // Spent gold is the old balance minus the server's remaining balance, so it must be
            // computed before myMoney is overwritten. For example, 1000 held and 700 remaining
            // gives 300 spent.
            xBuyMyGold = CRSystem.instance.myMoney - reciveData.remainGoldAmount;
			CRSystem.instance.myMoney = reciveData.remainGoldAmount;
		}

		if( reciveData.hasKeyRemainTrophyCount == true )
		{
			// Trophies follow the same pattern: old count minus remaining count, then the stored
			// count is replaced.
			xBuyTrophy = CRSystem.instance.myTrophy - reciveData.remainTrophyCount;
			CRSystem.instance.myTrophy = reciveData.remainTrophyCount;
		}

		// Passes the computed spent amounts to the purchase log, which also records the car index.
		_ComplateBuySkillServerLog( reciveData, netLinker, skillData, xBuyTrophy, xBuyMyGold );

		netLinker.SendEventBuySkill( DataNetLinkerResult.Make(true, string.Empty), skillData );
	}

	void _ComplateBuySkillServerLog( NetRecive.SkillBuy packet, CarDynamicDataNetLinker netLinker, Skill.SkillData skillData, long useTrophy, long useGold )
	{
		Generic_HTTP_Log.BuySkill( skillData, netLinker.carDynamicData.index, useTrophy, useGold );
	}


	//! 스킬 장착 요청!
	public void RequestAttachSkill( CarDynamicDataNetLinker netLinker, SkillDynamicData skillData )
	{
		StartCoroutine( _RequestAttachSkill( netLinker, skillData ) );
	}

	IEnumerator _RequestAttachSkill( CarDynamicDataNetLinker netLinker, SkillDynamicData skillData )
	{
		Loading.Create(string.Empty);
		
		//-----------------------------------------------------------------------------
		// query
		
		NetQuery.SkillEquip query = new NetQuery.SkillEquip();
		// Attach and detach send the same SkillEquip query. The third argument is true here and
		// false in _RequestDetachSkill.
		query.Build( skillData.index, netLinker.carDynamicData.index, true );
		
		NetDispatcherResult netResult = new NetDispatcherResult();
		yield return StartCoroutine( NetDispatcher.instance.DispatchSync( query, netResult, true ) );
		
		Loading.ReleaseObject();
		
		//-----------------------------------------------------------------------------
		// process
		if( !netResult.isNetError )
		{
			if( !netResult.isSuccess )
			{
				PopUp.Create( PopUp.eStyle.Done, null, string.Empty, string.Empty, netResult.errorCode );
				netLinker.SendEventAttachSkill( DataNetLinkerResult.Make(false, netResult.errorCode), skillData );
			}
			else
				_ComplateAttachSkill( netLinker, skillData );
		}
		
		DestroyInstance();
	}

	void _ComplateAttachSkill( CarDynamicDataNetLinker netLinker, SkillDynamicData skillData )
	{
		CarSkillData carSkillData = netLinker.carDynamicData.skillData;

		// The skill's own equip flag is set before the skill is handed to the car's skill data.
		// This matches the skill-list load, which also sets isEquipSkill before AttachEquipSkill.
		skillData.isEquipSkill = true;

		carSkillData.AttachEquipSkill( skillData );
		
		_ComplateAttachSkillServerLog( netLinker, skillData );


		netLinker.SendEventAttachSkill( DataNetLinkerResult.Make(true, string.Empty), skillData );
	}

	void _ComplateAttachSkillServerLog( CarDynamicDataNetLinker netLinker, SkillDynamicData skillData )
	{
		// Logs with the skill's static data and true for equip. The detach log passes false.
		Generic_HTTP_Log.EquipSkill( skillData.staticData, netLinker.carDynamicData.index, true );
	}



	//! 스킬 장착 해제 요청!
	public void RequestDetachSkill( CarDynamicDataNetLinker netLinker, SkillDynamicData skillData )
	{
		StartCoroutine( _RequestDetachSkill( netLinker, skillData ) );
	}

	IEnumerator _RequestDetachSkill( CarDynamicDataNetLinker netLinker, SkillDynamicData skillData )
	{
		Loading.Create(string.Empty);
		
		//-----------------------------------------------------------------------------
		// query
		
		NetQuery.SkillEquip query = new NetQuery.SkillEquip();
		query.Build( skillData.index, netLinker.carDynamicData.index, false );
		
		NetDispatcherResult netResult = new NetDispatcherResult();
		yield return StartCoroutine( NetDispatcher.instance.DispatchSync( query, netResult, true ) );
		
		Loading.ReleaseObject();
		
		//-----------------------------------------------------------------------------
		// process
		if( !netResult.isNetError )
		{
			if( !netResult.isSuccess )
			{
				PopUp.Create( PopUp.eStyle.Done, null, string.Empty, string.Empty, netResult.errorCode );
				netLinker.SendEventDetachSkill( DataNetLinkerResult.Make(false, netResult.errorCode), skillData );
			}
			else
				_ComplateDetachSkill( netLinker, skillData );
		}
		
		DestroyInstance();
	}

	void _ComplateDetachSkill( CarDynamicDataNetLinker netLinker, SkillDynamicData skillData )
	{
		CarSkillData carSkillData = netLinker.carDynamicData.skillData;
		
		// Cleared before DetachEquipSkill, mirroring the attach path.
		skillData.isEquipSkill = false;

		carSkillData.DetachEquipSkill( skillData );
		
		_ComplateDetachSkillServerLog( netLinker, skillData );
		
		
		netLinker.SendEventDetachSkill( DataNetLinkerResult.Make(true, string.Empty), skillData );
	}

	void _ComplateDetachSkillServerLog( CarDynamicDataNetLinker netLinker, SkillDynamicData skillData )
	{
		Generic_HTTP_Log.EquipSkill( skillData.staticData, netLinker.carDynamicData.index, false );
	}

}
