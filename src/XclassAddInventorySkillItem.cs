/*
 * Builds the inventory list of XClassSkillUnit slots from a prefab under this object's UIGrid.
 * Init must store the car data before any AddItem call, because every slot receives that car. The
 * two AddItem overloads choose between an owned slot and an unowned slot based on the argument
 * type. Reset removes each slot's listeners and empties the list but leaves the slot GameObjects
 * in place.
 */
using UnityEngine;
using System.Collections.Generic;

public class XclassAddInventorySkillItem : MonoBehaviour
{
	public GameObject skillItem;
	protected CarDynamicData m_CarDynamicData;

	public List<XClassSkillUnit> itemList = new List<XClassSkillUnit>();         //생성된 아이템 들

	public void Init(CarDynamicData carDynamicData)
	{
		m_CarDynamicData = carDynamicData;
	}

	public void Reset()
	{
		m_CarDynamicData = null;

		// Each slot is reset so that its network listeners are removed before the list is cleared.
		foreach(XClassSkillUnit unit in itemList)
		{
			unit.Reset();
		}

		itemList.Clear();
	}

	public void AddItem(SkillDynamicData skillDynamicData)
	{
		 XClassSkillUnit skillUnit = _MakeAndAddItemUnit();

		itemList.Add(skillUnit);

		skillUnit.SetCarDynamicData(m_CarDynamicData);
		skillUnit.InitHaveSkill(skillDynamicData);
	}
		   
	public void AddItem(Skill.SkillData skillData)
	{
		XClassSkillUnit skillUnit = _MakeAndAddItemUnit();
		
		itemList.Add(skillUnit);

		skillUnit.SetCarDynamicData(m_CarDynamicData);
		skillUnit.InitDontHaveSkill(skillData);
	}

	public void RepositionGride()
	{
		UIGrid gride = GetComponent<UIGrid>();
		gride.Reposition();

	}

	XClassSkillUnit _MakeAndAddItemUnit()
	{


		// A new slot is parented here with its position left to the grid; RepositionGride lays it
		// out.
		GameObject objItem = Instantiate(skillItem) as GameObject;
		objItem.transform.parent = transform;
		objItem.transform.localScale = new Vector3(1, 1, 1);
		objItem.transform.localPosition = new Vector3(0, 0, -20);

		XClassSkillUnit skillUnit = objItem.GetComponent<XClassSkillUnit>();
		skillUnit.SetCarDynamicData(m_CarDynamicData);
		return skillUnit;
	}
	
	
	public void AddItemList(XClassSkillUnit unit)
	{
		itemList.Add(unit);
	}
	
	/// <summary>
	/// Clears the list without resetting the slots, so their event subscriptions remain.
	/// </summary>
	public void RemoveItemList()
	{
		itemList.Clear();
	}
	
	public void UpdateItemData()
	{
		RemoveItemList();
	}
}
