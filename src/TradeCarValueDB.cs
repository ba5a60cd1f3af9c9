/*
 * Stores trade-in trophy discount rows received from the server and adds them up for a given car.
 * The component lives on a prefab that the instance getter loads from Resources on first access
 * and keeps alive across scene loads. Create clears the row list and refills it from an
 * HTTP_TradeBuyValueList packet. GetDiscountTrophy then scans the rows whose carClass equals the
 * car's class enum name. It adds a class bonus, per-stat bonuses keyed to the next stat level, and
 * a bonus for each owned skill level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TradeCarValueDB : MonoBehaviour
{
	/// <summary>
	/// Set true by _BuildDB. Create never sets it back to false, so once the first packet is loaded
	/// it stays true through later rebuilds.
	/// </summary>
	public bool		m_IsLoadComplete;

	/// <summary>
	/// One packet entry: each value column is paired with the trophy amount it grants, and carClass
	/// is matched against the car's class enum name as a string.
	/// </summary>
	class Data
	{
		public string carClass;
		public int    carClassTrophy;

		public int    carAccel;
		public int    carAccelTrophy;

		public int    carSpeed;
		public int    carSpeedTrophy;

		public int    carSkill;
		public int    carSkillTrophy;
		
		public int    carFuleCost;
		public int    carFuleCostTrophy;

		
		public Data( string _carClass,  int _carClassTrophy,
			         int _carAccel,     int _carAccelTrophy,
					 int _carSpeed,     int _carSpeedTrophy,
					 int _carSkill,     int _carSkillTrophy,
					 int _carFuleCost,  int _carFuleCostTrophy){
			carClass  = _carClass;
			carClassTrophy = _carClassTrophy;
		    carAccel = _carAccel;
			carAccelTrophy = _carAccelTrophy;
			carSpeed = _carSpeed;
			carSpeedTrophy = _carSpeedTrophy;
			carSkill = _carSkill;
			carSkillTrophy = _carSkillTrophy;
			carFuleCost = _carFuleCost;
			carFuleCostTrophy = _carFuleCostTrophy;
		}
	}

	/// <summary>
	/// Rows are kept in packet order, and duplicate entries are kept too; GetDiscountTrophy depends
	/// on that order for the class bonus.
	/// </summary>
	List<Data> m_DataList = new List<Data>();

	static TradeCarValueDB ms_Instance = null;
	public static TradeCarValueDB instance
	{
		get
		{
			if (ms_Instance == null)
			{
				// The loaded prefab must carry a TradeCarValueDB component, because GetComponent's
				// result becomes the shared instance.
				GameObject		obj		= GameObject.Instantiate(Resources.Load("DataBase/TradeCarValueDB"))as GameObject;
				
				GameObject.DontDestroyOnLoad(obj);
				ms_Instance		= obj.GetComponent<TradeCarValueDB>();
			}
			
			return ms_Instance;
		}
	}

	// Use this for initialization
	void Start ()
	{
	
	}

	public void Create(HTTP_TradeBuyValueList packet)
	{
		// Clearing first makes each Create replace the rows rather than append to them.
		_Release();
		
		_BuildDB(packet);
	}

	public int GetDiscountTrophy(CarDynamicData carInfo)
	{
		 
		int carClassTrophyValue = 0;
		int carAccelTrophyValue = 0;
		int carSpeedTrophyValue = 0;
		int carFuleCostTrophyValue = 0;
		int result = 0;

		foreach (Data tmp in m_DataList)
		{
			// The class bonus comes only from the first row of the matching class, because the
			// loop breaks there.
			if (tmp.carClass.Equals(carInfo.userCarClassType.ToString()) )
			{
				carClassTrophyValue = tmp.carClassTrophy;
				result += carClassTrophyValue;
				break;
			}
		}

		foreach (Data tmp in m_DataList)
		{
			// Stats match against level + 1, the next level. Example: accelLevel 2 matches a row
			// whose carAccel is 3. Every matching row adds its bonus, so two such rows add it
			// twice.
			if (tmp.carClass.Equals(carInfo.userCarClassType.ToString()) && carInfo.accelLevel+1 == tmp.carAccel)
			{
				carAccelTrophyValue = tmp.carAccelTrophy;
				result += carAccelTrophyValue;
			}
			if (tmp.carClass.Equals(carInfo.userCarClassType.ToString()) && carInfo.speedLevel+1 == tmp.carSpeed)
			{
				carSpeedTrophyValue =  tmp.carSpeedTrophy;
				result += carSpeedTrophyValue;
			}
			if ( tmp.carClass.Equals(carInfo.userCarClassType.ToString()) && (carInfo.oilLevel + 1) == tmp.carFuleCost)
			{
				carFuleCostTrophyValue = tmp.carFuleCostTrophy;
				result += carFuleCostTrophyValue;
			}
		}
		
		List<int> skillLVList;
		
		_GetCarSkillLevelList(carInfo, out skillLVList);
		
		// Each owned level is checked against each row. Example: two owned skills at level 2 and
		// one matching row with carSkill 2 add that row's carSkillTrophy twice.
		foreach (Data tmp in m_DataList)
		{
			foreach (int ownLevel in skillLVList)
			{
				if (tmp.carClass.Equals(carInfo.userCarClassType.ToString()) && ownLevel == tmp.carSkill)
				{
					result += tmp.carSkillTrophy;
				}
			}
		}
		
		// This is 0 when no rows are loaded or no row matches the car's class.
		return result;
	}
	
	private void _GetCarSkillLevelList(CarDynamicData carInfo, out List<int> outList)
	{
		// The list gathers the original skill's level and each inventory skill's level. Skills at
		// level 0 are left out, so they can never match a carSkill row.
		outList = new List<int>();

		//++ 2013.10.28 HTTP_CarInfo & CarInfo의 구조가 바뀌면서 변경 
		SkillDynamicData skill_origin = carInfo.skillData.GetOriginalSkillData();
		if (skill_origin != null)
		{
			if (skill_origin.level != 0)
			{
				outList.Add (skill_origin.level);
			}
		}

		// The loop walks every skill in the global skill database and asks the car's inventory for
		// each index. A skill the car does not hold comes back null and is skipped.
		System.Collections.IDictionaryEnumerator enumerator = Skill.SkillDataBase.instance.GetContainerEnumerator();
		while (enumerator.MoveNext())
		{
			Skill.SkillData skill_data = enumerator.Value as Skill.SkillData;
			SkillDynamicData skill_inven = carInfo.skillData.GetInventorySkillData(skill_data.index);

			if (skill_inven != null)
			{
				if (skill_inven.level != 0)
				{
					outList.Add (skill_inven.level);
				}
			}
		}
	}


	void _BuildDB(HTTP_TradeBuyValueList packet)
	{
		for (int i=0; i<packet.carsCount; i++)
		{
            // Each packet accessor is read at the same index i, so together they make up one row.
            Data tmp_data = new Data(packet.carClass(i), packet.carClassValue(i),
			                          packet.carAccel(i), packet.carAccelValue(i), 
			                          packet.carSpeed(i), packet.carSpeedValue(i),
			                          packet.carSkill(i), packet.carSkillValue(i),
			                          packet.carFuleCost(i), packet.carFuleCostValue(i));
			
			m_DataList.Add(tmp_data);
		}

		// The flag is raised only after every packet row has been added.
		m_IsLoadComplete = true;
	}

	void _Release()
	{
		m_DataList.Clear();
	}
	
}
