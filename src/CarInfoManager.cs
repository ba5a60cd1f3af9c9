/*
 * Keeps the runtime data for every car in the static car database. It is a singleton, built lazily
 * the first time instance is read. Build creates one CarDynamicData per static car in a Hashtable
 * keyed by car index, fills an ArrayList with the same cars sorted by index, and copies tuning
 * level values into static fields. The UpdateServerData overloads then apply server responses. The
 * car list marks owned cars, the open-spec packet removes cars the server does not list, and the
 * static overloads update one car after a purchase, upgrade or skill load and pass the returned
 * missions to CRSystem.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;

public class CarInfoManager
{
	//!-----------------------------------------------------------------------------
	//! Declaration
	
	private System.Collections.Hashtable m_CarDynamicDataContainer = new System.Collections.Hashtable();
	
	//! 인덱스 순서대로의 배열.
	private System.Collections.ArrayList m_IndexBaseCarDataList = new System.Collections.ArrayList();

	/// <summary>
	/// Tuning values copied from the turning-status database on each Build. They stay 0 until Build
	/// first runs.
	/// </summary>
	protected static float ms_lvSpeed;
	protected static float ms_lvEarlyAcceleration;
	protected static float ms_lvLateAcceleration;
	protected static float ms_lvNextStepSpeed;
	protected static float ms_lvOilmileage;
	

	
	/// <summary>
	/// True when any car in the container is flagged as new. Build and the open-spec update both
	/// recompute it.
	/// </summary>
	protected bool m_IsNewCarInDataBase = false;


	//!=============================================================================
	//! static
	
	private static CarInfoManager ms_Instance = null;
		
	public System.Collections.Hashtable carInfoContainer
	{
		get { return m_CarDynamicDataContainer; }
	}
	
	public System.Collections.ArrayList carInfoArrayContainer
	{
		get { return m_IndexBaseCarDataList; }
	}
	
	// 운전중인 미션과 .. 같은놈인지 판단.
	public CarDynamicData GetCarDataByMission(CRSystem.eMission m)		// m = type
	{
		// Hashtable enumeration order is not defined, so when several cars share a mission type,
		// which one is returned is not fixed. Returns null when none matches.
		IDictionaryEnumerator Enumerator = m_CarDynamicDataContainer.GetEnumerator();
		while (Enumerator.MoveNext() == true)
		{
			CarDynamicData TempData = Enumerator.Value as CarDynamicData;
			if (TempData.missionType == m)
				return TempData;
		}
		
		return null;
	}
	
	public CarDynamicData GetCarDataByIndex(int Index)
	{
		// The Hashtable indexer yields null for a missing key, so an unknown index returns null
		// instead of throwing.
		CarDynamicData d = m_CarDynamicDataContainer[Index] as CarDynamicData;
		if( d == null )
		{
			// error
			// 잘못된 차량 인덱스에 접근
			return null;
		}
		return d;
	}
	
	public CarDynamicData GetCarDataByName(string CarName)
	{
		return _FindByName(CarName);
	}



	//!-----------------------------------------------------------------------------
	//! HTTP_GetCarList 차량리스트 서버데이터로 갱신.
	
	public void UpdateServerData( HTTP_GetCarList ServerCarList )
	{
		if (ServerCarList == null)
		{
			// 서버 데이터 준비되지 않았음
			Debug.LogWarning("Not ready HTTP_GetCarList");
			return;
		}
		
		// Cars are looked up through the static instance, so the singleton's entries are the ones
		// updated. Indices not in the container are skipped with a warning.
		for (int i = 0; i < ServerCarList.carsCount; ++i)
		{
			CarDynamicData OwnCarInfo = instance.GetCarDataByIndex(ServerCarList.carNo(i));
			if (OwnCarInfo == null)
			{
				Debug.LogWarning("[MyCarHouseMain::CarListCompleteServer] Not Find CarInfo index : " + ServerCarList.carNo(i));
				continue;
			}
			
			CRSystem.eCarClassType userCarClassType = CRSystem.GetClassType(ServerCarList.carClass(i));
			
			OwnCarInfo.userCarClassType = userCarClassType;
			OwnCarInfo.carSeq = ServerCarList.carSeq(i);
			OwnCarInfo.accelLevel = ServerCarList.carAccel(i);
			OwnCarInfo.speedLevel = ServerCarList.carSpeed(i);
			OwnCarInfo.oilLevel = ServerCarList.carFuleCost(i);
			OwnCarInfo.isHaveCar = true;

			// The selected car's name becomes CRSystem's current car name. If several entries are
			// marked selected, the last one wins.
			bool isSelected = ServerCarList.isSelected(i);
			if (isSelected == true)
			{
				CRSystem.instance.carName = OwnCarInfo.carName;
			}
		}
		
		// Rebuilds the sorted list so each arrayIndex stays in step with the container.
		_BuildIndexBaseCarDataList();
	}


	public void UpdateServerData( NetRecive.CarOpenSpec packet )
	{
		// An empty or missing list leaves the container untouched, instead of removing every car.
		if( packet.carList == null || packet.carList.Length == 0 )
			return;

		m_IsNewCarInDataBase = false;

		// Holds the car numbers the server reports. Dictionary.Add throws if the packet contains
		// the same car number twice.
		Dictionary<int, bool> packetTable = new Dictionary<int, bool>();
		for( int i=0; i<packet.carList.Length; ++i )
			packetTable.Add( packet.carNo(i), true );

		List<CarDynamicData> removeList = new List<CarDynamicData>();
		// Cars missing from the packet are only collected here and removed in the next loop,
		// because removing from a Hashtable while enumerating it throws. A kept car that is
		// flagged new sets m_IsNewCarInDataBase.
		foreach( DictionaryEntry item in m_CarDynamicDataContainer )
		{
			int			carIndex = (int)item.Key;
			CarDynamicData	carData  = (CarDynamicData)item.Value;

			if( packetTable.ContainsKey( carIndex ) == false )
				removeList.Add( carData );
			else
			{
				// 새로운 차가 있는지 갱신
				if( carData.isNewCar == true )
					m_IsNewCarInDataBase = true;
			}
		}

		// Example: with cars 1, 2 and 3 held, a packet listing 1 and 3 removes car 2. If car 2 was
		// the current car, CRSystem falls back to its default car name.
		foreach( CarDynamicData carData in removeList )
		{
			if( CRSystem.instance.carName == carData.carName )
				CRSystem.instance.carName = CRSystem.defaultCarName;

			m_CarDynamicDataContainer.Remove( carData.index );
		}

		_BuildIndexBaseCarDataList();
	}

	public static void UpdateMission(int[] mission)
	{
		// Passes 0 where the per-car overloads pass the car's mission type.
		CRSystem.instance.SetMission(mission, 0);
	}

	/// <summary>
	/// Each purchase overload records the server's car sequence number, marks the car owned, and
	/// forwards the returned missions together with the car's mission type.
	/// </summary>
	public static void UpdateServerData( HTTP_BuyCar BuyCar, CarDynamicData SrcData )
	{
		SrcData.carSeq = BuyCar.carSeq;
		SrcData.isHaveCar = true;


		CRSystem.instance.SetMission(BuyCar.missions, (int)SrcData.missionType);
	}

	public static void UpdateServerData( HTTP_UnlockBuy BuyCar, CarDynamicData SrcData )
	{
		SrcData.carSeq = BuyCar.carSeq;
		SrcData.isHaveCar = true;

		CRSystem.instance.SetMission(BuyCar.missions, (int)SrcData.missionType);
	}

	public static void UpdateServerData( HTTP_GotYa BuyCar, CarDynamicData SrcData )
	{
		SrcData.carSeq = BuyCar.carSeq;
		SrcData.isHaveCar = true;
		// This path also takes the class from the packet, while the class purchase below always
		// sets class S.
		SrcData.userCarClassType = CRSystem.GetClassType(BuyCar.carClass);

		CRSystem.instance.SetMission(BuyCar.missions, (int)SrcData.missionType);
	}

	public static void UpdateServerData( HTTP_BuyClass BuyCar, CarDynamicData SrcData )
	{
		SrcData.carSeq = BuyCar.carSeq;
		SrcData.isHaveCar = true;
		SrcData.userCarClassType = CRSystem.eCarClassType.S;

		CRSystem.instance.SetMission(BuyCar.missions, (int)SrcData.missionType);
	}

	public static void UpdateServerData( HTTP_DormancyReward packet, CarDynamicData SrcData )
	{
		SrcData.carSeq = packet.carSeq;
		SrcData.isHaveCar = true;
	}

	public static void UpdateServerData( HTTP_TradeBuy packet, CarDynamicData BuyCar, CarDynamicData SellCar, CRSystem.eCarClassType BuyCarClassType )
	{
		BuyCar.carSeq = packet.carSeq;
		BuyCar.isHaveCar = true;
		BuyCar.userCarClassType = BuyCarClassType;

		// The traded-away car is reset after the new one is marked owned.
		SellCar.Reset();

		CRSystem.instance.SetMission(packet.missions, (int)BuyCar.missionType);
	}

	public static void UpdateServerData( HTTP_UnlockClass ServerData, CarDynamicData SrcData )
	{
		// Unlocking marks the car owned and its mission complete without changing carSeq.
		SrcData.isHaveCar = true;
		SrcData.IsComplateMission = true;

		CRSystem.instance.SetMission(ServerData.missions, (int)SrcData.missionType);
	}

	public static void UpdateServerData( HTTP_TuneCar ServerData, CarDynamicData SrcData )
	{
		CRSystem.instance.SetMission(ServerData.missions, (int)SrcData.missionType);
	}

	//! 선물로 받은 타이어 장착할때 쓰임.
	public static void UpdateServerData( HTTP_SendGiftTire ServerData, CarDynamicData SrcData )
	{
		SrcData.isHaveCar = true;
		SrcData.carSeq = ServerData.carSeq;
	}

	public static void UpdateServerData( NetRecive.CarUpgrade serverData, CarDynamicData SrcData )
	{
		// ClassUp runs first, so the origin skill is added only by the upgrade that brings the car
		// to class S.
		SrcData.ClassUp();

		if( SrcData.userCarClassType == CRSystem.eCarClassType.S )
			SrcData.skillData.AddOriginEquipSkill( serverData.skillNo );

		CRSystem.instance.SetMission(serverData.missions, (int)SrcData.missionType);
	}

	public static void UpdateServerData( NetRecive.CarSkillList serverData )
	{
		if( serverData.skillList == null )
			return;

		// Each index i reads the same position from the packet's parallel accessors. Entries with
		// a bad slot type, an unknown car or an unknown skill are skipped with a warning.
		int length = serverData.skillList.Length;
		for( int i=0; i<length; ++i )
		{
			int carIndex = serverData.carNo(i);
			int skillIndex = serverData.skillNo(i);
			int skillLevel = serverData.skillLevel(i);
			bool isEquiped = serverData.isEquip(i);
			SkillDefines.eSlotType slotType = serverData.GetSlotType(i);

			// 0 : originEquipSkill only, 1 : inventoryOnly
			if( slotType != SkillDefines.eSlotType.Origin && slotType != SkillDefines.eSlotType.Addtion )
			{
				Debug.LogWarning("CarinfoManager.SkillList : invalid slot type(server skilltype");
				continue;
			}

			// Reads ms_Instance directly instead of the lazy property, so the singleton must
			// already exist when this runs.
			CarDynamicData cardData = ms_Instance.GetCarDataByIndex( carIndex );

			if( cardData == null )
			{
				Debug.LogWarning("CarinfoManager.SkillList : not found cardata by index " + carIndex );
				continue;
			}

			Skill.SkillData skillData = Skill.SkillDataBase.instance.GetSkillDataByIndex( skillIndex );

			if( skillData == null )
			{
				Debug.LogWarning("CarinfoManager.SkillList : not found skillData by index " + skillIndex );
				continue;
			}

			SkillDynamicData dynamicSkillData = new SkillDynamicData();
			dynamicSkillData.Build( skillData );
			dynamicSkillData.level = skillLevel;

			dynamicSkillData.isEquipSkill = isEquiped;

			// instance 객체는 UpdateServerData()를 호출한 객체와 같다고 보장해야함
			if( slotType == SkillDefines.eSlotType.Origin )
			{
				// origin skill
				cardData.skillData.AddOriginEquipSkill( dynamicSkillData );
			}
			else
			{
				// inventory & Equip skill
				cardData.skillData.AddInventory( dynamicSkillData );

				// An equipped addition skill goes both into the inventory and into the equip
				// slots, so the inventory also lists the equipped ones.
				if( isEquiped == true )
					cardData.skillData.AttachEquipSkill( dynamicSkillData );
			}
		}
	}



	//!-----------------------------------------------------------------------------
	//

	protected CarDynamicData _FindByName(string CarName)
	{
		// A linear scan that returns the first car with an equal name, or null when none matches.
		// Which car matches first among duplicate names is not fixed.
		IDictionaryEnumerator Enumerator = m_CarDynamicDataContainer.GetEnumerator();
		while (Enumerator.MoveNext() == true)
		{
			CarDynamicData TempData = Enumerator.Value as CarDynamicData;
			if (TempData.carName == CarName)
				return TempData;
		}
		
		return null;
	}


	protected void _BuildIndexBaseCarDataList()
	{
		// Example: container keys 7, 2 and 5 give the list [2, 5, 7] with arrayIndex 0, 1 and 2.
		// This must run after any add or remove so each car's arrayIndex matches its list
		// position.
		m_IndexBaseCarDataList.Clear();

		List<int> tempList = new List<int>();
		foreach( DictionaryEntry item in m_CarDynamicDataContainer )
		{
			tempList.Add( (int)item.Key );
		}

		tempList.Sort();

		for( int i = 0; i < tempList.Count; ++i )
		{
			CarDynamicData carDynamicData = GetCarDataByIndex(tempList[i]);

			m_IndexBaseCarDataList.Add( carDynamicData );

			carDynamicData.arrayIndex = i;
		}
	}


	//!=============================================================================
	/// 멤버

	//! Instance
	public static CarInfoManager instance
	{
		get
		{
			// The first access creates and builds the manager. Assigning null through the setter
			// makes the next access build a new one.
			if (ms_Instance == null)
			{
				// ms_Instance 가 NULL 일 경우에 이 경로를 지나간다고 보장하기 위해 프로퍼티 사용

				ms_Instance = new CarInfoManager();
				
				ms_Instance.Build();
			}
			
			return ms_Instance;
		}
		
		set { ms_Instance = value; }
	}

	public static float lvSpeed
	{
		get { return ms_lvSpeed; }
	}

	public static float lvEarlyAcceleration
	{
		get { return ms_lvEarlyAcceleration; }
	}

	public static float lvLateAcceleration
	{
		get { return ms_lvLateAcceleration; }
	}

	public static float lvNextStepSpeed
	{
		get { return ms_lvNextStepSpeed; }
	}

	public static float lvOilmileage
	{
		get { return ms_lvOilmileage; }
	}


	//! 초기화 초기화 초기화 초기화 초기화 초기화 초기화 초기화 초기화 초기화 초기화 초기화 초기화 초기화
	//!---------------------------------------------------------------------------
	//! Initialize : 데이타베이스 클래스를 가져와서 처리함.
	public void Build()
	{
		m_CarDynamicDataContainer.Clear();
		m_IndexBaseCarDataList.Clear();
		m_IsNewCarInDataBase = false;

		CarData.InfoDB infoDB = CarData.CarDataBase.instance.infoDB;

		Hashtable carContainer = infoDB.GetCarContainer();
		IDictionaryEnumerator Enumerator = carContainer.GetEnumerator();
		while (Enumerator.MoveNext() == true)
		{
			CarData.InfoDB.CarData staticCarData = null;
			staticCarData = Enumerator.Value as CarData.InfoDB.CarData;
			
			// A duplicate index logs an error and breaks out of the loop, so static cars not yet
			// visited are not added.
			if (m_CarDynamicDataContainer.ContainsKey(staticCarData.carIndex))
			{
				Debug.LogError("CarIndex has been duplicated : " + staticCarData.carName);
				break;
			}

			// Cars whose starting class is below the limit level in the localization spec are left
			// out of the container.
			if (staticCarData.eStartClassType < Glocalization.instance.spec.limiteClassLevel )
				continue;
			
			CarDynamicData NewInfo = new CarDynamicData();
			NewInfo.Build(staticCarData);
			m_CarDynamicDataContainer.Add(NewInfo.index, NewInfo);

			if( staticCarData.isNewCar == true )
				m_IsNewCarInDataBase = true;
		}

		_BuildIndexBaseCarDataList();


		// Copied into static fields, which are read through the lv properties.
		CarData.TurningStatusDB turningStatusDB = CarData.CarDataBase.instance.turningStatusDB;
		ms_lvSpeed = turningStatusDB.m_MaxSpeed;
		ms_lvEarlyAcceleration = turningStatusDB.m_SpeedPerSecond;
		ms_lvLateAcceleration = turningStatusDB.m_NextSpeedPerSecond;
		ms_lvNextStepSpeed = turningStatusDB.m_NextStepSpeed;
		ms_lvOilmileage = turningStatusDB.m_OilMileage;
	}
	
		

	/// <summary>
	/// Drops all server-applied state, such as ownership, skills and sequence numbers, because
	/// every car is recreated from the static database.
	/// </summary>
	public void Reset()
	{
		m_CarDynamicDataContainer.Clear();
		m_IndexBaseCarDataList.Clear();
		m_IsNewCarInDataBase = false;

		Build();
	}


	public bool isNewCarInDataBase
	{
		get { return m_IsNewCarInDataBase; }
	}
}
