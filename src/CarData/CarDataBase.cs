/*
 * Loads the car tables from one JSON document into four sections and serves them through a single
 * component that outlives scene changes. The first read of instance creates the component from a
 * prefab and calls LoadDataBae. LoadDataBae picks an asset-bundle or resource loader, reads the
 * root "CarDataBase" object and hands each of its four children to the matching section's Build.
 * InfoDB keys per-car data by car name and per-class stats by class type. TurningCostDB and
 * UpgradeCostDB use arrays indexed by the class-type enum, so their sizes follow
 * eCarClassType.MAX_COUNT_CLASS.
 */
using UnityEngine;

using System.Collections;

namespace CarData
{
    class CarDataBase : MonoBehaviour
    {
        /// <summary>
        /// Path and file name go unchanged to the JSON loader. As public fields of a MonoBehaviour
        /// they take the prefab's serialized values and are not set in code here.
        /// </summary>
        public string m_EditModePath = string.Empty;
        public string m_Filename = string.Empty;

        /// <summary>
        /// Each section is created with the component and filled in place by LoadDataBae. The
        /// read-only properties below return these same objects.
        /// </summary>
        public TurningStatusDB m_TurningStatusDB = new TurningStatusDB();
        public UpgradeCostDB m_UpgradeCostDB = new UpgradeCostDB();
        public TurningCostDB m_TurningCostDB = new TurningCostDB();
        public InfoDB m_InfoDB = new InfoDB();

        /// <summary>
        /// Chosen again by InitJSONLoader on every LoadDataBae call, so the asset-bundle setting in
        /// effect at load time decides the source.
        /// </summary>
        private IJSONDataLoader m_JsonLoader;

        private static CarDataBase ms_Instance = null;
        static public CarDataBase instance
        {
            get
            {
                // Lazy creation: the first caller instantiates the prefab found at Resources path
                // "DataBase/CarDataBase" and loads its data. Later callers get the same component
                // without loading again.
                if (ms_Instance == null)
                {
                    GameObject obj = GameObject.Instantiate(Resources.Load("DataBase/CarDataBase")) as GameObject;
                    // Keeps the object across scene loads, so the tables are built once and not
                    // rebuilt per scene.
                    DontDestroyOnLoad(obj);

                    ms_Instance = obj.GetComponent<CarDataBase>();
                    ms_Instance.LoadDataBae();
                }

                return ms_Instance;
            }
        }

        private void InitJSONLoader()
        {
            // The configuration flag picks the source. Both loaders are then used through the same
            // LoadJSON call with the same path and file name.
            if (ChaConfiguration.instance.m_IsUsingAssetBundle)
            {
                m_JsonLoader = new JSONDataLoaderFromAssetBundle();
            }
            else
            {
                m_JsonLoader = new JSONDataLoaderFromResource();
            }
        }

        public TurningStatusDB turningStatusDB { get { return m_TurningStatusDB; } }
        public UpgradeCostDB upgradeCostDB { get { return m_UpgradeCostDB; } }
        public TurningCostDB turningCostDB { get { return m_TurningCostDB; } }
        public InfoDB infoDB { get { return m_InfoDB; } }
        
        /// <summary>
        /// The file's top level must hold a "CarDataBase" object. Its children "TurningStatusDB",
        /// "UpgradeCostDB", "TurningCostDB" and "CarInfoDB" are built in that order into the
        /// sections of the same role.
        /// </summary>
        public void LoadDataBae()
        {
            InitJSONLoader();

            JSONObject fullJson = m_JsonLoader.LoadJSON(m_EditModePath, m_Filename);
            JSONObject carDB = fullJson.GetJSONObject("CarDataBase");

            JSONObject turningStatusJSON = carDB.GetJSONObject("TurningStatusDB");
            m_TurningStatusDB.Build(turningStatusJSON);

            JSONObject upgradeCostJSON = carDB.GetJSONObject("UpgradeCostDB");
            m_UpgradeCostDB.Build(upgradeCostJSON);

            JSONObject turningCardJSON = carDB.GetJSONObject("TurningCostDB");
            m_TurningCostDB.Build(turningCardJSON);

            JSONObject carInfoDBJSON = carDB.GetJSONObject("CarInfoDB");
            m_InfoDB.Build(carInfoDBJSON);
        }
    }

    /// <summary>
    /// Per-car catalogue: each car's data is stored under its CarName, and each car keeps its own
    /// per-class stats keyed by class type.
    /// </summary>
    public class InfoDB
    {
        public class CarData
        {
            public class CarClassData
            {
                protected CRSystem.eCarClassType m_eCarClassType;
                protected int m_CarWeight;
                protected float m_MaxSpeed;
                protected float m_SpeedPerSecond;
                protected float m_NextStepSpeed;
                protected float m_NextSpeedPerSecond;
                protected float m_OilMileage;

                public CarClassData()
                {

                }

                /// <summary>
                /// Logs and returns false when the class name maps to MAX_COUNT_CLASS, before any
                /// numeric field is read. The car's Build then stops at this entry.
                /// </summary>
                public bool Build(JSONObject jsObject)
                {
                    string carClassType = jsObject.GetString("CarClassType");
                    m_eCarClassType = CRSystem.GetClassType(carClassType);
                    if (m_eCarClassType == CRSystem.eCarClassType.MAX_COUNT_CLASS)
                    {
                        Debug.LogError("Invalid CarClassType :" + carClassType);
                        return false;
                    }

                    m_CarWeight = jsObject.GetInt("CarWeight");
                    m_MaxSpeed = jsObject.GetFloat("MaxSpeed");
                    m_SpeedPerSecond = jsObject.GetFloat("SpeedPerSecond");
                    m_NextStepSpeed = jsObject.GetFloat("NextStepSpeed");
                    m_NextSpeedPerSecond = jsObject.GetFloat("NextSpeedPerSecond");
                    m_OilMileage = jsObject.GetFloat("OilMileage");

                    return true;
                }

                public CRSystem.eCarClassType carClassType { get { return m_eCarClassType; } }
                public int carWeight { get { return m_CarWeight; } }
                public float maxSpeed { get { return m_MaxSpeed; } }
                public float speedPerSecond { get { return m_SpeedPerSecond; } }
                public float nextStepSpeed { get { return m_NextStepSpeed; } }
                public float nextSpeedPerSecond { get { return m_NextSpeedPerSecond; } }
                public float oilMileage { get { return m_OilMileage; } }
            }

            protected string m_CarName;
            protected int m_CarIndex;
            protected CRSystem.eCarClassType m_eStartClassType;
            protected int m_CostGold;
            protected int m_UnlockTrophy;
            protected bool m_IsPremium;
            protected bool m_IsNewCar;
            protected bool m_IsEventCar;
            protected bool m_IsRobot;
            protected bool m_IsMission;
            protected CRSystem.eMission m_eMission;
            protected bool m_IsGotyaEvent;    //극악미션 등록 차량
            protected int m_GotyaCost = 15;
            protected int m_GotyaRetryCost = 10;
            protected string m_CarIconAtlasName;

            /// <summary>
            /// Per-class stats of this car, keyed by eCarClassType with CarClassData values.
            /// </summary>
            protected System.Collections.Hashtable m_ClassDatContainer = new System.Collections.Hashtable();

            public CarData()
            {

            }

            /// <summary>
            /// Reads the identity, price and flag fields, then the class array. It returns false
            /// early on an unknown start class, on an unknown mission type when HasMission is true,
            /// or on the first class entry that fails. Fields read before the failure stay set.
            /// </summary>
            public bool Build(JSONObject jsObject)
            {
                m_CarName = jsObject.GetString("CarName");
                m_CarIndex = jsObject.GetInt("CarIndex");

                string strCarClassType = jsObject.GetString("StartCarClassType");
                m_eStartClassType = CRSystem.GetClassType(strCarClassType);
                if (m_eStartClassType == CRSystem.eCarClassType.MAX_COUNT_CLASS)
                {
                    Debug.LogError("Invalid CarClassType :" + strCarClassType);
                    return false;
                }

                m_CostGold = jsObject.GetInt("CostGold");
                m_UnlockTrophy = jsObject.GetInt("UnlockTrophy");
                // Reads the key "Preminum", so the data file must use that exact spelling for
                // isPremium to be filled.
                m_IsPremium = jsObject.GetBoolean("Preminum");
                m_IsNewCar = jsObject.GetBoolean("NewCar");
                m_IsEventCar = jsObject.GetBoolean("EventCar");
                m_IsRobot = jsObject.GetBoolean("IsRobot");
                m_IsMission = jsObject.GetBoolean("HasMission");
                // The mission type is read only when HasMission is true. Otherwise m_eMission
                // keeps the enum's default value.
                if (m_IsMission)
                {
                    string missionType = jsObject.GetString("MissionType");
                    m_eMission = CRSystem.GetMissionType(missionType);
                    if (m_eMission == CRSystem.eMission.Count)
                    {
                        Debug.LogError("Invalid Mission :" + missionType);
                        return false;
                    }
                }

                m_IsGotyaEvent = jsObject.GetBoolean("IsGotyaEvent");
                m_GotyaCost = jsObject.GetInt("GotyaCost");
                m_GotyaRetryCost = jsObject.GetInt("GotyaRetryCost");

                m_CarIconAtlasName = jsObject.GetString("CarIconAtlas");

                JSONObject[] jsArray = jsObject.GetJSONArray("CarClassDataArray");
                for (int i = 0; i < jsArray.Length; ++i)
                {
                    CarClassData classData = new CarClassData();
                    if (!classData.Build(jsArray[i]))
                    {
                        return false;
                    }

                    // Hashtable.Add throws on a repeated key, so each class type may appear only
                    // once in a car's CarClassDataArray.
                    m_ClassDatContainer.Add(classData.carClassType, classData);
                }

                return true;
            }

            /// <summary>
            /// Returns null when the car has no entry for that class, since the Hashtable indexer
            /// yields null for a missing key and the as cast passes it through.
            /// </summary>
            public CarClassData GetCarClassData(CRSystem.eCarClassType CarClassType)
            {
                return m_ClassDatContainer[CarClassType] as CarClassData;
            }

            /// <summary>
            /// Returns the live container, so changes made by the caller alter this car's data.
            /// </summary>
            public System.Collections.Hashtable GetCarClassDataContainer()
            {
                return m_ClassDatContainer;
            }

            public string carName { get { return m_CarName; } }
            public int carIndex { get { return m_CarIndex; } }
            public CRSystem.eCarClassType eStartClassType { get { return m_eStartClassType; } }
            public int costGold { get { return m_CostGold; } }
            public int unlockTrophy { get { return m_UnlockTrophy; } }
            public bool isPremium { get { return m_IsPremium; } }
            public bool isNewCar { get { return m_IsNewCar; } }
            public bool isEventCar { get { return m_IsEventCar; } }
            public bool isRobot { get { return m_IsRobot; } }
            public bool isMission { get { return m_IsMission; } }
            public CRSystem.eMission missionType { get { return m_eMission ; } }
            public bool isGotyaEvent { get { return m_IsGotyaEvent; } }
            public int gotyaCost { get { return m_GotyaCost; } }
            public int gotyaRetryCost { get { return m_GotyaRetryCost; } }
            public string carIconAtlasName { get { return m_CarIconAtlasName; } }
        }

        private System.Collections.Hashtable m_CarDataContainer = new System.Collections.Hashtable();

        public InfoDB()
        {

        }

        /// <summary>
        /// Builds cars in array order and stops at the first one that fails; cars added before that
        /// stay in the container. A later car with the same CarName replaces the earlier one,
        /// because the indexer assigns rather than adds.
        /// </summary>
        public bool Build(JSONObject jsObject)
        {
            JSONObject[] jsArray = jsObject.GetJSONArray("CarDataArray");
            for (int i = 0; i < jsArray.Length; ++i)
            {
                CarData carData = new CarData();
                if (!carData.Build(jsArray[i]))
                {
                    return false;
                }

                m_CarDataContainer[carData.carName] = carData;
            }

            return true;
        }

        /// <summary>
        /// Null for an unknown car name.
        /// </summary>
        public CarData GetCarData(string CarName)
        {
            return m_CarDataContainer[CarName] as CarData;
        }

        public System.Collections.Hashtable GetCarContainer()
        {
            return m_CarDataContainer;
        }
    }

    /// <summary>
    /// Two-level cost table: one slot per car class, each holding one cost array per turning type,
    /// indexed by level.
    /// </summary>
    public class TurningCostDB
    {
        public class CarClassData
        {
            public class TurningTypeData
            {
                public CRSystem.eTurningType m_eTurningType;
                public System.Int32[] m_CostArray;

                public TurningTypeData()
                {

                }

                public bool Build(JSONObject jsObject)
                {
                    string strTurningType = jsObject.GetString("TurningType");
                    m_eTurningType = CRSystem.GetTurningType(strTurningType);
                    if (m_eTurningType == CRSystem.eTurningType.MaxCount)
                    {
                        Debug.LogError("Invalid eTurningType :" + strTurningType);
                        return false;
                    }
                    m_CostArray = jsObject.GetIntArray("CostArray");
                    return true;
                }

                /// <summary>
                /// Level is a direct index into CostArray, so level 0 is the first entry. Example:
                /// with CostArray [100, 200, 300], level 1 gives 200, and level 3 gives 0 with a
                /// warning.
                /// </summary>
                public int GetCostByLevel(int Level)
                {
                    if (m_CostArray.Length <= Level)
                    {
                        Debug.LogWarning("Invalid Index");
                        return 0;
                    }

                    return m_CostArray[Level];
                }
            };

            public CRSystem.eCarClassType m_ClassType;
            /// <summary>
            /// Sized by eTurningType.MaxCount and filled by turning-type value. A type absent from
            /// the data leaves its slot null.
            /// </summary>
            public CarClassData.TurningTypeData[] m_TurningTypeDataArray = new TurningTypeData[(int)CRSystem.eTurningType.MaxCount];

            public CarClassData()
            {

            }

            public bool Build(JSONObject jsObject)
            {
                string strCarClassType = jsObject.GetString("CarClassType");
                m_ClassType = CRSystem.GetClassType(strCarClassType);
                if (m_ClassType == CRSystem.eCarClassType.MAX_COUNT_CLASS)
                {
                    Debug.LogError("Invalid CarClassType :" + strCarClassType);
                    return false;
                }

                JSONObject[] jsArray = jsObject.GetJSONArray("TurningTypeDataArray");
                for (int i = 0; i < jsArray.Length; ++i)
                {
                    CarClassData.TurningTypeData turningTypeData = new CarClassData.TurningTypeData();
                    if (!turningTypeData.Build(jsArray[i]))
                    {
                        return false;
                    }

                    // The slot is chosen by the parsed type, not by position in the JSON array.
                    // Entry order does not matter, and a repeated type overwrites the earlier one.
                    m_TurningTypeDataArray[(int)turningTypeData.m_eTurningType] = turningTypeData;
                }

                return true;
            }

            public int GetTurningCost(CRSystem.eTurningType eTurningType, int Level)
            {
                // MaxCount is turned away with 0 and a warning, because as an index it would fall
                // one past the end of the array.
                if (eTurningType == CRSystem.eTurningType.MaxCount)
                {
                    Debug.LogWarning("Invalid Data");
                    return 0;
                }

                int nIndex = (int)eTurningType;
                CarClassData.TurningTypeData turningTypeData = m_TurningTypeDataArray[nIndex];
                return turningTypeData.GetCostByLevel(Level);
            }
        };

        /// <summary>
        /// One slot per class type; classes absent from the data stay null.
        /// </summary>
        public CarClassData[] m_ClassDataArray = new CarClassData[(int)CRSystem.eCarClassType.MAX_COUNT_CLASS];

        public TurningCostDB()
        { 
        
        }

        public bool Build(JSONObject jsObject)
        {
            JSONObject[] jsArray = jsObject.GetJSONArray("CarClassDataArray"); 
            for (int i = 0; i < jsArray.Length; ++i)
            {
                CarClassData classData = new CarClassData();
                if (!classData.Build(jsArray[i]))
                {
                    return false;
                }

                // Same slot rule as for turning types: indexed by the parsed class, and the last
                // entry for a class wins.
                m_ClassDataArray[(int)classData.m_ClassType] = classData;
            }
                        
            return true;
        }

        public int GetTurningCost(CRSystem.eCarClassType eClassType, CRSystem.eTurningType eTurningType, int Level)
        {
            int nClassType = (int)eClassType;
            // A class value at or past the array length returns 0 instead of indexing.
            if (m_ClassDataArray.Length <= nClassType)
            {
                return 0;
            }

            CarClassData carClassData = m_ClassDataArray[nClassType];
            return carClassData.GetTurningCost(eTurningType, Level);
        }
    }

    /// <summary>
    /// Five global turning stats read as floats from the TurningStatusDB section. Build has no
    /// failure path and always returns true.
    /// </summary>
    class TurningStatusDB
    {
        public float m_MaxSpeed;
        public float m_SpeedPerSecond;
        public float m_NextStepSpeed;
        public float m_NextSpeedPerSecond;
        public float m_OilMileage;

        public TurningStatusDB()
        {

        }

        public bool Build(JSONObject jsObject)
        {
            m_MaxSpeed = jsObject.GetFloat("MaxSpeed");
            m_SpeedPerSecond = jsObject.GetFloat("SpeedPerSecond");
            m_NextStepSpeed = jsObject.GetFloat("NextStepSpeed");
            m_NextSpeedPerSecond = jsObject.GetFloat("NextSpeedPerSecond");
            m_OilMileage = jsObject.GetFloat("OilMileage");
            return true;
        }
    }

    class UpgradeCostDB
    {
        /// <summary>
        /// Upgrade cost per class, indexed by class-type value.
        /// </summary>
        public int[] m_UPgradeCost = new int[(int)CRSystem.eCarClassType.MAX_COUNT_CLASS];

        public UpgradeCostDB()
        {

        }

        public bool Build(JSONObject jsObject)
        {
            // Every class except C is read from a key equal to the enum member's name, for example
            // S from "S". C's slot is skipped and stays 0.
            for (int i = 0; i < (int)CRSystem.eCarClassType.MAX_COUNT_CLASS; ++i)
            {
                CRSystem.eCarClassType ClassType = (CRSystem.eCarClassType)i;
                if (ClassType == CRSystem.eCarClassType.C)
                    continue;

                string strClassName = ClassType.ToString();
                m_UPgradeCost[i] = jsObject.GetInt(strClassName);
            }

            return true;
        }

        /// <summary>
        /// cost를 얻음
        /// </summary>
        /// <param name="eClassType">업그레이드 대상 클래스</param>
        public int GetUpgradeCost(CRSystem.eCarClassType eClassType)
        {
            // Class values outside the array return 0.
            if (m_UPgradeCost.Length <= (int)eClassType)
            {
                return 0;
            }

            return m_UPgradeCost[(int)eClassType];
        }

        /// <summary>
        /// 다음 클래스에 대한 cost를 얻음
        /// </summary>
        /// <param name="eClassType">현재 클래스 값</param>
        public int GetNextUpgradeCost(CRSystem.eCarClassType eClassType)
        {
            // S returns 0. Any other class reads the slot one enum position before its own: a
            // class with value 3 returns the cost stored at index 2.
            if (eClassType == CRSystem.eCarClassType.S)
            {
                return 0;
            }

            int Index = (int)eClassType;
            Index--;
            return GetUpgradeCost((CRSystem.eCarClassType)Index);
        }
    }
}
