/*
 * Keeps one car's skills in an inventory list and in one equip list per slot type, Origin and
 * Addtion. Both kinds of list treat skills with the same index as duplicates and refuse them with
 * a warning. Skills added to the inventory or an equip list get the owning car set on their net
 * linker, so Init should run before anything is added.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CarSkillData
{
    /// <summary>
    /// Owner set by Init; assigned to each added skill's net linker.
    /// </summary>
    protected CarDynamicData                                    m_OnwerCarData                  = null;
    /// <summary>
    /// One list per slot type, indexed by the enum value cast to int; the constructor fills every
    /// entry.
    /// </summary>
    protected List<SkillDynamicData>[]                          m_EquipSkillListArray           = new List<SkillDynamicData>[(int)SkillDefines.eSlotType.MaxCount];
    protected List<SkillDynamicData>                            m_InventoryArray                = new List<SkillDynamicData>();
    

    public CarSkillData()
    {
        for (int i = 0; i < (int)SkillDefines.eSlotType.MaxCount; ++i)
        {
            m_EquipSkillListArray[i] = new List<SkillDynamicData>();
        }
    }

    public void Init( CarDynamicData carData )
    {
        m_OnwerCarData = carData;
    }

    public void Reset()
    {
        for (int i = 0; i < (int)SkillDefines.eSlotType.MaxCount; ++i)
        {
            m_EquipSkillListArray[i].Clear();
        }
        
        m_InventoryArray.Clear();
    }

    public void AddInventory(SkillDynamicData skillDynamicData)
    {
        // Duplicates are judged by skill index, not by object identity.
        if(GetInventorySkillData(skillDynamicData.index) != null)
        {
            Debug.LogWarning("failed same skill in container");
            return;
        }

        skillDynamicData.netLinker.carData = m_OnwerCarData;
        m_InventoryArray.Add(skillDynamicData);
    }

    public void AddOriginEquipSkill(int skillID)
    {
        // Looks the skill up in the skill database by ID and wraps it in a fresh SkillDynamicData;
        // an unknown ID only logs a warning.
        Skill.SkillData skillData =  Skill.SkillDataBase.instance.GetSkillDataByIndex(skillID);

        if (skillData == null)
        {
            Debug.LogWarning("failed not found skilldata");
            return;
        }

        SkillDynamicData skillDynamicData = new SkillDynamicData();
        skillDynamicData.Build(skillData);

        AddOriginEquipSkill(skillDynamicData);
    }

    public void AddOriginEquipSkill(SkillDynamicData skillDynamicData)
    {
        // Only the Origin list is checked, so the same skill may also sit in the Addtion list.
        if (HasEquipSkillData(skillDynamicData, SkillDefines.eSlotType.Origin))
        {
            Debug.LogWarning("failed same skill in equip container");
            return;
        }

        skillDynamicData.netLinker.carData = m_OnwerCarData;
        _AddEquipSkill(skillDynamicData, SkillDefines.eSlotType.Origin);
    }

    public void AttachEquipSkill(SkillDynamicData skillDynamicData)
    {
        if ( HasEquipSkillData( skillDynamicData, SkillDefines.eSlotType.Addtion ) )
        {
            Debug.LogWarning("failed same skill in equip container");
            return;
        }

        _AddEquipSkill( skillDynamicData, SkillDefines.eSlotType.Addtion );
    }

    public void DetachEquipSkill(SkillDynamicData skillDynamicData)
    {
        // Detaching requires a skill with the same index in the Addtion list; otherwise it only
        // warns.
        if ( !HasEquipSkillData( skillDynamicData, SkillDefines.eSlotType.Addtion ) )
        {
            Debug.LogWarning("failed");
            return;
        }

        _RemoveEquipSkill( skillDynamicData, SkillDefines.eSlotType.Addtion);
    }

    protected void _AddEquipSkill(SkillDynamicData skillData, SkillDefines.eSlotType slotType)
    {
        skillData.netLinker.carData = m_OnwerCarData;
        var skillList = _GetEquipSkillList(slotType);
        skillList.Add(skillData);
    }

    protected void _RemoveEquipSkill(SkillDynamicData skillData, SkillDefines.eSlotType slotType)
    {
        var skillList = _GetEquipSkillList(slotType);
        // List.Remove drops the first entry equal to skillData.
        skillList.Remove(skillData);
    }

    protected List<SkillDynamicData> _GetEquipSkillList( SkillDefines.eSlotType slotType )
    {
        return m_EquipSkillListArray[(int)slotType];
    }

    public SkillDynamicData GetInventorySkillData( int SkillID )
    {
        foreach (var skillData in m_InventoryArray)
        {
            if (skillData.index == SkillID)
            {
                return skillData;
            }
        }

        return null;
    }

    /// <summary>
    /// The Origin slot's first entry is treated as the car's original skill; null when the slot is
    /// empty.
    /// </summary>
    public SkillDynamicData GetOriginalSkillData()
    {
        var skillList = _GetEquipSkillList( SkillDefines.eSlotType.Origin );
        if( skillList.Count == 0 )
        {
            return null;
        }

        return skillList[0];
    }

    public bool HasEquipSkillData( SkillDynamicData skillData, SkillDefines.eSlotType slotType )
    {
        var skillList = _GetEquipSkillList( slotType );
        foreach (var innerSkillData in skillList)
        {
            if (innerSkillData.index == skillData.index)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Enumerates the live list, so adding or removing skills in that slot during enumeration makes
    /// the enumerator throw.
    /// </summary>
    public IEnumerator GetEquipSkillContainerEnumerator( SkillDefines.eSlotType slotType )
    {
        var skillList = _GetEquipSkillList( slotType );

        return skillList.GetEnumerator();
    }

    /// <summary>
    /// Returns the internal list itself, so changes made through it bypass the duplicate checks
    /// above.
    /// </summary>
    public List<SkillDynamicData> GetEquipSkillContainer(SkillDefines.eSlotType slotType)
    {
        return _GetEquipSkillList(slotType);
    }
    
    public int GetAddtionEquipSkillCount()
    {
        var skillList = _GetEquipSkillList(SkillDefines.eSlotType.Addtion);
        return skillList.Count;
    }
}
