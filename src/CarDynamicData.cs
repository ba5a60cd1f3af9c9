/*
 * Holds one car's per-user runtime state on top of its static table entry: ownership, mission
 * completion, the three tuning levels, the current class, a sequence number, and the car's skills
 * and network linker. Build must run first, because Reset, the class setter and every ability
 * getter read the static data it stores. Setting userCarClassType reloads the cached class row.
 * Each ability getter adds a per-level step from CarInfoManager to that row's base value, so the
 * class and the tuning level together decide the car's numbers.
 */
using UnityEngine;

/// <summary>
/// 유저가 실행시 자유자재로 바꾸는 기능을 가진 자동차의 정보
/// </summary>
public class CarDynamicData
{
    private CarData.InfoDB.CarData              m_StaticData  = null;
    /// <summary>
    /// Cached class row for m_eUserCarClassType; the userCarClassType setter refreshes it, and
    /// currentClassData loads it when it is still null.
    /// </summary>
    private CarData.InfoDB.CarData.CarClassData m_StaticCarClassData  = null;

    bool                                        m_IsUserComplateMission = false;
    bool                                        m_IsUserHaveCar         = false;
    int                                         m_AccelLevel            = 0;     
    int                                         m_SpeedLevel            = 0;      
    int                                         m_OilLevel              = 0;      
    long                                        m_CarSeq                = 0; 
    /// <summary>
    /// Stays at MAX_COUNT_CLASS until Build copies the static start class in.
    /// </summary>
    CRSystem.eCarClassType                      m_eUserCarClassType     = CRSystem.eCarClassType.MAX_COUNT_CLASS;
    
    /// <summary>
    /// Stays -1 until a caller assigns arrayIndex; nothing in this class sets it.
    /// </summary>
    int                                         m_ArrayIndex            = -1;
    /// <summary>
    /// Both helpers are created with the object but only get their owner back-reference in Build.
    /// </summary>
    CarSkillData                                m_SkillData             = new CarSkillData();
    CarDynamicDataNetLinker                     m_NetLinker             = new CarDynamicDataNetLinker();

    public CarDynamicData()
    {

    }

    public bool Build(CarData.InfoDB.CarData StaticData)
    {
        // Stored before Reset because Reset reads eStartClassType from it.
        m_StaticData = StaticData;

        Reset();

        userCarClassType = m_StaticData.eStartClassType;
        // Init hands this object to the skill store, which later sets it as the owner on each
        // added skill's net linker.
        m_SkillData.Init(this);
        m_NetLinker.Init(this);

        return true;
    }

    /// <summary>
    /// Clears mission, ownership, tuning levels and skills and returns to the start class; carSeq,
    /// arrayIndex and the net linker are left as they are. Needs Build to have stored the static
    /// data first.
    /// </summary>
    public void Reset()
    {
        m_IsUserComplateMission = false;
        m_IsUserHaveCar = false;
        accelLevel = 0;
        speedLevel = 0;
        oilLevel = 0;
        m_SkillData.Reset();
        userCarClassType = m_StaticData.eStartClassType;
    }

    /// <summary>
    /// Moves the class enum one value down and restarts all three tuning levels at 0; the setter
    /// reloads the class row, so abilities switch to the new class's base values. It does not check
    /// IsMaxClassType, so callers test that first.
    /// </summary>
    public void ClassUp()
    {
        userCarClassType = userCarClassType - 1;
        accelLevel = 0;
        speedLevel = 0;
        oilLevel = 0;
    }

    public bool IsUserClassType(CRSystem.eCarClassType ClassType) { if (ClassType != userCarClassType) { return false; } return true; }
    
    public bool IsMaxClassType()
    {
        // True only when the class equals the configured limit exactly.
        if (m_eUserCarClassType == Glocalization.instance.spec.limiteClassLevel)
        {
            return true;
        }

        return false;
    }
    
    public CRSystem.eCarClassType GetUserNextLevelClassType()
    {
        // Example: below the limit this returns the enum value one lower, the same step ClassUp
        // takes; at the limit it returns the current class unchanged.
        var eCurrentClassType = userCarClassType;
        if (eCurrentClassType != Glocalization.instance.spec.limiteClassLevel)
        {
            eCurrentClassType--;
        }

        return eCurrentClassType;
    }

    /// <summary>
    /// A level counts as maxed once it reaches CRSystem.MaxTurningLevel or anything above it.
    /// </summary>
    public bool IsAccelMaxTuneup() { if (accelLevel < CRSystem.MaxTurningLevel) { return false; } return true; }
    public bool IsSpeedMaxTuneup() { if (speedLevel < CRSystem.MaxTurningLevel) { return false; } return true; }
    public bool IsOilMaxTuneup()   { if (oilLevel < CRSystem.MaxTurningLevel)   { return false; } return true; }

    /// <summary>
    /// Returns 0 for any tuning type other than Accel, Speed or Oil.
    /// </summary>
    public int GetTuneLevel(CRSystem.eTurningType eTuneType)
    {
        int result = 0;
        if (eTuneType == CRSystem.eTurningType.Accel)
        {
            result = accelLevel;
        }
        else if (eTuneType == CRSystem.eTurningType.Speed)
        {
            result = speedLevel;
        }
        else if (eTuneType == CRSystem.eTurningType.Oil)
        {
            result = oilLevel;
        }

        return result;
    }
    
    public bool IsPosibleSellCar()
    {
        // Two fixed car names can never be sold; every other car can.
        if (carName == "Taegeuk" || carName == "AVEO")
        {
            return false;
        }
        
        return true;
    }

    // 초반 가속도
    public float GetCurrentEarlyAccelAbility() { return GetEarlyAccelAbility(m_AccelLevel);                     }
    /// <summary>
    /// The next level is clamped with Mathf.Min, so at MaxTurningLevel the next value equals the
    /// current one.
    /// </summary>
    public float GetNextEarlyAccelAbility()    { return GetEarlyAccelAbility(Mathf.Min(m_AccelLevel + 1, CRSystem.MaxTurningLevel) ); }
    // 후반 가속도
    public float GetCurrentLateAccelAbility()  { return GetLateAccelAbility(m_AccelLevel);                      }
    public float GetNextLateAccelAbility()     { return GetLateAccelAbility(Mathf.Min(m_AccelLevel+1, CRSystem.MaxTurningLevel) );    }
    // 최고속도
    public float GetCurrentMaxSpeedAbility()   { return GetMaxSpeedAbility(m_SpeedLevel);                       }
    public float GetNextMaxSpeedAbility()      { return GetMaxSpeedAbility(Mathf.Min(m_SpeedLevel + 1, CRSystem.MaxTurningLevel) );   }
    // 연비
    public float GetCurrentOilMileageAbility() { return GetOilMileageAbility(m_OilLevel);                       }
    public float GetNextOilMileageAbility()    { return GetOilMileageAbility(Mathf.Min(m_OilLevel + 1, CRSystem.MaxTurningLevel) );   }
    
    /// <summary>
    /// Each ability is the current class row's base value plus a fixed per-level step times Level;
    /// for example Level 0 gives the bare base value and Level 2 adds the step twice.
    /// </summary>
    public float GetEarlyAccelAbility(int Level)    { return currentClassData.speedPerSecond + CarInfoManager.lvEarlyAcceleration * Level;      }
    public float GetLateAccelAbility(int Level)     { return currentClassData.nextSpeedPerSecond + CarInfoManager.lvLateAcceleration * Level;   }
    public float GetMaxSpeedAbility(int Level)      { return currentClassData.maxSpeed + CarInfoManager.lvSpeed * Level;                        }
    public float GetOilMileageAbility(int Level)    { return currentClassData.oilMileage + CarInfoManager.lvOilmileage * Level;                 }

    /// <summary>
    /// Returns false for any tuning type other than the three handled.
    /// </summary>
    public bool IsMaxTuneup( CRSystem.eTurningType eTuneType )
    {
        bool bComplateTuneup = false;
        if(eTuneType == CRSystem.eTurningType.Accel)
        {
            bComplateTuneup = IsAccelMaxTuneup();
        }
        else if (eTuneType == CRSystem.eTurningType.Speed)
        {
            bComplateTuneup = IsSpeedMaxTuneup();
        }
        else if (eTuneType == CRSystem.eTurningType.Oil)
        {
            bComplateTuneup = IsOilMaxTuneup();
        }
        
        return bComplateTuneup;
    }

    /// <summary>
    /// True only when all three tuning levels are maxed.
    /// </summary>
    public bool IsMaxTuneup()
    {
        if (!IsAccelMaxTuneup() || !IsSpeedMaxTuneup() || !IsOilMaxTuneup())
        {
            return false;
        }

        return true;
    }

    bool IsComplateTuneup()
    {
        if( IsMaxClassType() == true )
        {
            return false;
        }

        if( IsMaxTuneup() == false )
        {
            return false;
        }

        return false;
    }

    /// <summary>
    /// Ownership is checked first, so an owned car is never locked; otherwise only a mission car
    /// whose mission is not yet complete is locked.
    /// </summary>
    public bool isLockState
    {
        get
        {
            if (isHaveCar == true) { return false; }
            if (m_StaticData.isMission == false) { return false; }
            if (m_IsUserComplateMission == true) { return false; }
            return true;
        }
    }

    public int              index               { get { return m_StaticData.carIndex;                                                               } }
    public string           carName             { get { return m_StaticData.carName;                                                                } }
    /// <summary>
    /// Builds a lookup key by prefixing the car name, e.g. a car named "X" gives "CarName_X".
    /// </summary>
    public string           carNameCode         { get 
                                                    {
                                                        System.Text.StringBuilder sb = new System.Text.StringBuilder();
                                                        sb.Append("CarName_");
                                                        sb.Append(carName);
                                                        return sb.ToString();
                                                    } }
    
    
    public bool             isRobot             { get { return m_StaticData.isRobot;                                                                  } }
    public bool             isHaveCar           { get { return m_IsUserHaveCar;              } set { m_IsUserHaveCar = value;         }               }
    public bool             isMission           { get { return m_StaticData.isMission;                                                                } }
    public CRSystem.eMission missionType        { get { return m_StaticData.missionType;                                                            } }
    /// <summary>
    /// The setter also fetches the class row for the new class, keeping currentClassData in step
    /// with the class.
    /// </summary>
    public CRSystem.eCarClassType userCarClassType { get{ return m_eUserCarClassType; }  set { m_eUserCarClassType = value; m_StaticCarClassData = m_StaticData.GetCarClassData(m_eUserCarClassType); } }
    public int              carWeight           { get { return currentClassData.carWeight;                                                          } }
    /// <summary>
    /// Loads the row lazily when the cache is still null; carWeight and every ability getter read
    /// through here.
    /// </summary>
    public CarData.InfoDB.CarData.CarClassData currentClassData     
                                                { get 
                                                    { 
                                                        if (m_StaticCarClassData == null)
                                                        {
                                                            m_StaticCarClassData = m_StaticData.GetCarClassData(m_eUserCarClassType);
                                                        }

                                                        return m_StaticCarClassData; 
                                                    } }
    public bool             IsComplateMission   { get { return m_IsUserComplateMission; } set { m_IsUserComplateMission = value;   }                   }
    public CarData.InfoDB.CarData   staticData          { get { return m_StaticData;                                                                } }
    
    public long             carSeq              { get { return m_CarSeq;  }         set { m_CarSeq = value;     }                                   }
    public int              accelLevel          { get { return m_AccelLevel;  }     set { m_AccelLevel = value; }                                   }
    public int              speedLevel          { get { return m_SpeedLevel;  }     set { m_SpeedLevel = value;  }                                  }
    public int              oilLevel            { get { return m_OilLevel;  }       set { m_OilLevel = value;    }                                  }
    
    public bool             isGotyaEvent        { get { return m_StaticData.isGotyaEvent;   }                                                       }
    public int              gotyaCost           { get { return m_StaticData.gotyaCost;      }                                                       }
    public int              gotyaRetryCost      { get { return m_StaticData.gotyaRetryCost; }                                                       }
    public int              unlockTrophy        { get { return m_StaticData.unlockTrophy;   }                                                       }
    public int              costGold            { get { return m_StaticData.costGold;           }                                                   }
    public bool             isPremium           { get { return m_StaticData.isPremium;          }                                                   }
    public bool             isNewCar            { get { return m_StaticData.isNewCar;           }                                                   }
    public bool             isEventCar          { get { return m_StaticData.isEventCar;         }                                                   }

    public int              arrayIndex          { get { return m_ArrayIndex;    }           set { m_ArrayIndex  = value;   }                        }
    public string           carIconAtlasName    { get { return m_StaticData.carIconAtlasName; } }

    public CarSkillData     skillData           { get { return m_SkillData; } }
    public CarDynamicDataNetLinker netLinker    { get { return m_NetLinker; } }

    /// <summary>
    /// Example: car name "X" with a class enum value named C gives "Player_X_C".
    /// </summary>
    public string GetFullName()
    {
        return "Player_" + carName.ToString() + "_" + userCarClassType.ToString();
    }

}
