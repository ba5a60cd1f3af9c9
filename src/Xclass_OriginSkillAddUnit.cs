/*
 * Holds one XClassOriginSkillUnit created from a prefab under this object. Init must run before
 * SetOriginalkill or Reset, because both use the unit that Init creates. SetOriginalkill passes
 * the skill to the unit, and Reset removes the unit's event subscription.
 */
using UnityEngine;
using System.Collections.Generic;

public class Xclass_OriginSkillAddUnit : MonoBehaviour
{
	public GameObject originSkillUnit;
	public GameObject skillItem;


	protected XClassOriginSkillUnit m_OriginalSkillUint;

	public List<XClassOriginSkillUnit> itemList = new List<XClassOriginSkillUnit>();         //생성된 아이템 를

	public void Init()
	{
		CreateOriginSkillUnit();
	}

	public void SetOriginalkill(SkillDynamicData skillData)
	{
		m_OriginalSkillUint.Init(skillData);
	}

	/// <summary>
	/// Each call instantiates another unit and keeps only the newest one in m_OriginalSkillUint.
	/// </summary>
	public void CreateOriginSkillUnit()
	{
		GameObject objItem = Instantiate(originSkillUnit) as GameObject;
		objItem.transform.parent = transform;
		
		objItem.transform.localScale = new Vector3(1, 1, 1);
		objItem.transform.localPosition = new Vector3(0, 0, 0);
		
		
		m_OriginalSkillUint = objItem.GetComponent<XClassOriginSkillUnit>();
	}

	public void Reset()
	{
		m_OriginalSkillUint.Reset();
	}
}
