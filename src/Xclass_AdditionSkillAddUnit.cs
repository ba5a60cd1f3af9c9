/*
 * Shows the car's equipped additional skills in a fixed number of slots. Init stores the car,
 * subscribes to its attach and detach events, creates ms_AddtionSkillMaxCount slot units and fills
 * them. Each successful attach or detach resets every slot and refills the slots in order from the
 * car's equipped Addtion container, so slots past the equipped count stay empty. Reset removes the
 * listeners, resets the slots and forgets them without destroying their GameObjects.
 */
using UnityEngine;
using System.Collections.Generic;

public class Xclass_AdditionSkillAddUnit : MonoBehaviour
{
	public GameObject additionSkillUnit;
	protected CarDynamicData m_CarData;

	private List<XClassAddtionSkillUnit> m_UnitArray = new List<XClassAddtionSkillUnit>();

	public void Init(CarDynamicData carData)
	{
		m_CarData 	= carData;

		_AddEventListener ();
		_MakeUnits ();
		_UpdateUI ();
	}

	void _MakeUnits()
	{
		// The number of slots is fixed when they are created and does not change with the number
		// of equipped skills.
		for (int i = 0; i < SkillDefines.ms_AddtionSkillMaxCount; ++i)
		{
			GameObject objItem = Instantiate(additionSkillUnit) as GameObject;
			objItem.transform.parent = transform;
			
			objItem.transform.localScale = new Vector3(1, 1, 1);
			objItem.transform.localPosition = new Vector3(0, 0, -1);


			XClassAddtionSkillUnit unit = objItem.GetComponent<XClassAddtionSkillUnit>();
			m_UnitArray.Add (unit);
		}

		RepositionGride();
	}
	
	public void RepositionGride()
	{
		UIGrid gride = GetComponent<UIGrid>();
		gride.Reposition();
	}

	void _UpdateUI()
	{
		// Every slot is cleared first, so a skill that was detached leaves no stale slot behind.
		_ResetUnitAll ();


		List<SkillDynamicData> skillList = m_CarData.skillData.GetEquipSkillContainer (SkillDefines.eSlotType.Addtion);

		if (skillList.Count == 0)
		{
			return;
		}

		// If more skills are equipped than there are slots, an error is logged and every slot
		// stays empty.
		if (m_UnitArray.Count < skillList.Count)
		{
			Debug.LogError("Xclass_AdditionSkillAddUnit._UpdateUI");
			return;
		}

		// Skill i goes into slot i, following the container's order.
		for (int i = 0; i < skillList.Count; ++i)
		{
			m_UnitArray[i].Init(m_CarData,skillList[i]);  
		}
	}

	public void _ResetUnitAll()
	{
		foreach (XClassAddtionSkillUnit unit in m_UnitArray)
		{
			unit.Reset(); 
		}
	}



	public void Reset()
	{
		_RemoveEventListener ();
		_ResetUnitAll ();

		// Once the list is cleared, _UpdateUI has no slots to fill, and a new Init creates a fresh
		// set.
		m_UnitArray.Clear ();
	}
	
	// event listener begin
	
	protected void _AddEventListener()
	{
		m_CarData.netLinker.Event_AttachSkill += OnEventAttachSkill;
		m_CarData.netLinker.Event_DetachSkill += OnEventDetachSkill;
	}
	
	protected void _RemoveEventListener()
	{
		m_CarData.netLinker.Event_AttachSkill -= OnEventAttachSkill;
		m_CarData.netLinker.Event_DetachSkill -= OnEventDetachSkill;

	}
	
	protected void OnEventAttachSkill(DataNetLinkerResult result,SkillDynamicData skillDynamicData)
	{
		// A failed attach or detach leaves the slots unchanged.
		if (!result.isSuccess)
		{
			return;
		}
		
		Debug.Log ("/////////////////////////////////////////////OnEventAttachSkill");


		_UpdateUI ();
		
	}
	
	protected void OnEventDetachSkill(DataNetLinkerResult result,SkillDynamicData skillDynamicData)
	{
		if (!result.isSuccess)
		{
			return;
		}

		_UpdateUI ();
	}
	// event listener end
}
