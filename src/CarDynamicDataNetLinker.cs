/*
 * Connects one CarDynamicData to server requests for buying, attaching and detaching skills. Init
 * must run first, because the request methods read the car through carDynamicData. Each request
 * creates a new CarDynamicDataNetProcessor, which sends the query and later calls the matching
 * SendEvent method on this linker. That method then raises the event to subscribers.
 */
using UnityEngine;

////////////////////////////////////////////////////////////////////////////////////////////////////
/// CarDynamicDataNetLinker
/// - CarDynamicData(동적 자동차 데이터 클래스)와 서버 데이터 처리 프로세서 연결
///
////////////////////////////////////////////////////////////////////////////////////////////////////
public class CarDynamicDataNetLinker
{
	public delegate void EventHandle_BuySkill( DataNetLinkerResult result, Skill.SkillData skillDynamicData );
	public event EventHandle_BuySkill Event_BuySkill;
	
	public delegate void EventHandle_AttachSkill( DataNetLinkerResult result, SkillDynamicData skillDynamicData );
	public event EventHandle_AttachSkill Event_AttachSkill;

	public delegate void EventHandle_DetachSkill( DataNetLinkerResult result, SkillDynamicData skillDynamicData );
	public event EventHandle_DetachSkill Event_DetachSkill;

	/// <summary>
	/// Set only by Init. The processor reads the car's index and skill data through the
	/// carDynamicData property.
	/// </summary>
	protected CarDynamicData m_CarData;




	public void Init( CarDynamicData carData )
	{
		m_CarData = carData;
	}

	public void RequestBuySkill( Skill.SkillData skillData )
	{
		// Each request gets its own processor object, so concurrent requests never share a
		// coroutine host. The processor destroys its own object when it finishes.
		CarDynamicDataNetProcessor processor = CarDynamicDataNetProcessor.MakeInstance();
		processor.RequestBuySkill( this, skillData );
	}

	public void RequestAttachSkill( SkillDynamicData skillDynamicData )
	{
		CarSkillData skillData = carDynamicData.skillData;
		// This slot check runs before any network call. When the car already has the maximum
		// number of addition-slot skills or more, the request is refused locally with a popup and
		// a failed attach event, so listeners still get a result.
		if( skillData.GetAddtionEquipSkillCount() >= SkillDefines.ms_AddtionSkillMaxCount )
		{
			PopUp.Create( PopUp.eStyle.Done, null, string.Empty, string.Empty, "SKILL_NOT_EMPITY_SLOT" );
			SendEventAttachSkill( DataNetLinkerResult.Make(false, "SKILL_NOT_EMPITY_SLOT" ), skillDynamicData );
			return;
		}

		CarDynamicDataNetProcessor processor = CarDynamicDataNetProcessor.MakeInstance();
		processor.RequestAttachSkill( this, skillDynamicData );
	}

	public void RequestDetachSkill( SkillDynamicData skillDynamicData )
	{
		// A skill whose slot type is Origin cannot be detached; the caller still gets a failed
		// detach event so listeners never wait on a request that was never sent.
		if( skillDynamicData.staticData.slotType == SkillDefines.eSlotType.Origin )
		{
			Debug.LogError( "call error" );
			SendEventDetachSkill( DataNetLinkerResult.Make(false, "ER_XXXX" ), skillDynamicData );
			return;
		}
		CarDynamicDataNetProcessor processor = CarDynamicDataNetProcessor.MakeInstance();
		processor.RequestDetachSkill( this, skillDynamicData );
	}



	public void SendEventBuySkill( DataNetLinkerResult result, Skill.SkillData skillData )
	{
		// The event is skipped when it has no subscribers. The attach and detach senders use the
		// same guard.
		if( Event_BuySkill != null )
			Event_BuySkill( result, skillData );
	}

	public void SendEventAttachSkill( DataNetLinkerResult result, SkillDynamicData skillDynamicData )
	{
		if( Event_AttachSkill != null )
			Event_AttachSkill( result, skillDynamicData );
	}

	public void SendEventDetachSkill( DataNetLinkerResult result, SkillDynamicData skillDynamicData )
	{
		if( Event_DetachSkill != null )
			Event_DetachSkill( result, skillDynamicData );
	}




	public CarDynamicData carDynamicData
	{
		get { return m_CarData; }
	}

}
