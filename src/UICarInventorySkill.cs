/*
 * Lists addition-slot skills for a car in a scroll list. Init hands the car to the list and builds
 * it from the global skill table, adding the car's owned copy of each skill when one exists and
 * the static definition otherwise.
 */
using UnityEngine;

public class UICarInventorySkill : MonoBehaviour 
{
	public XclassAddInventorySkillItem m_InvenSkillScrollList;
	
	protected CarDynamicData m_CarData =	null;
	

	public void Init( CarDynamicData carData )
	{
		m_CarData = carData;
		
		m_InvenSkillScrollList.Init(m_CarData);
        	
   		_BuildScrollList();
	}
	                        
    private void _BuildScrollList()
    {
              
		//스킬 스크롤 리스트 추가
		var enumerator = Skill.SkillDataBase.instance.GetContainerEnumerator();
	
		while(enumerator.MoveNext())
		{
			var staticData = enumerator.Value as Skill.SkillData;

			// Skills of any slot type other than Addtion are left out of this list.
			if(staticData.slotType != SkillDefines.eSlotType.Addtion)
				continue;
			
			// 인벤 스킬에 있다면 인벤 스킬 추가
			SkillDynamicData skillDynamicData = m_CarData.skillData.GetInventorySkillData(staticData.index);

			// Owned skills carry the car's level data; unowned ones appear from their static
			// definition.
			if(skillDynamicData != null )
			{
        		m_InvenSkillScrollList.AddItem(skillDynamicData);
			}
			else
			{
        		m_InvenSkillScrollList.AddItem(staticData);
			}
		}
		
		// Lays out the grid once, after every item has been added.
		m_InvenSkillScrollList.RepositionGride();
       
    }                      
    
    
    public void Reset()
    {
        m_InvenSkillScrollList.Reset();
    }

}
