using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hurdle DB를 Update return 하면서 맞는 Hurdle을 만들어낸다.
/// </summary>

public class HurdleGroup : MonoBehaviour
{
	public enum eHurdleType
	{
		Cone,
		OilSpot,
		SmallWall,
		ParkingCar,
		TroubleCar,
		DangerMark,
		Jewel,
		MaxCount,
	}
	
	public enum eResourceHurdleType
	{
		cone,
		oil,
		wall01,
		parking,
		damage,
		dangermark,
		jewel,
		MaxCount,
	}
    
	/// <summary>
	/// Per-type pool; an object counts as free whenever it is inactive, so deactivating it returns
	/// it to the pool.
	/// </summary>
	public class	HurdleObjectPool
    {
		//Hurdle의 Pool 이다. ResrouceManagment 
        protected GameObject		m_PrefabObject = null;
        protected GameObject		m_Parents = null;
        private eHurdleType			m_eHurdleType = eHurdleType.Cone;
        
        private List<GameObject>	m_List = new List<GameObject>(); //들어있는 게임오브젝트 리스트임.

        protected GameObject			MakeObject( int ID )
        {
            GameObject          ReturnObject = Instantiate( m_PrefabObject ) as GameObject;
            GOStatic.SetParent( ReturnObject, m_Parents );
            NGUITools.SetActive( ReturnObject, false );
			// Names read as index_type, for example "3_Cone", which makes pooled objects easy to
			// tell apart in the hierarchy.
			ReturnObject.name = ID+"_"+m_eHurdleType.ToString();
            return ReturnObject;
        }

		//pool을 만들어주면서 prefab을 등록시킨다.
        public void	Build( GameObject prefabObject, GameObject Parents, eHurdleType HurdleType )
        {
            m_PrefabObject = prefabObject;
            m_Parents = Parents;
            m_eHurdleType = HurdleType;

            // With a missing prefab the pool stays empty and GetEmpityObject would then try to
            // instantiate null.
            if( false == m_PrefabObject )
            {
                Debug.LogError( "[HurdleGroup::CreateHurdleObject]Not Find Object : " );
                Debug.Break();
                return;
            }
            for( int i=0; i<ms_InitPoolingCount; i++ )
            {
                GameObject ReturnObject = MakeObject(i);
                m_List.Add( ReturnObject );
            }
        }

		//게임오브젝트에 타입에 등록된 애를 넘겨줌.
        public GameObject	GetEmpityObject()
        {
            foreach( GameObject Object in m_List )
            {
                if( false == NGUITools.GetActive( Object ) )
                {
                    return Object;
                }
            }
            
            // When every pooled object is in use the pool grows by one; it never shrinks.
            GameObject ReturnObject = MakeObject( m_List.Count );
            m_List.Add( ReturnObject );
            return ReturnObject;        
        }
    }

	//해당 m_eHurdleType의 해당하는 object를 가져온다.
	//Pool에 있는 object를
    //해당 Object가 index번 비었다면 유닛을 넘겨준다.

    protected const int ms_InitPoolingCount = 10; //각각의 오브젝트 타입마다 10개씩 생성해준다. 재활용하면서.

    /// <summary>
    /// 장애물 Pool
    /// </summary>
    protected   GameObject [] m_HurdlePrefabArray       = new GameObject[(int)eHurdleType.MaxCount];
    /// <summary>
    /// Indexed by eHurdleType, while BuildPrefabArray fills it by eResourceHurdleType; both enums
    /// must keep the same order and count.
    /// </summary>
    protected   HurdleObjectPool [] m_HurdleObjectPoolArray = new HurdleObjectPool[(int)eHurdleType.MaxCount]; //장애물타입별로 objectpool을 생성해서 모아둔다.

    /// <summary>
    /// DB 에 번호가 string으로 되어 있어서 바꾸어 줄 때 성능을 덜 잡아먹기 위해 설정
    /// </summary>
    private System.Collections.Hashtable m_DBNameToIndex = new System.Collections.Hashtable();
    
    protected Hurdle.HurdleDataBase		m_HurdleDB = null;	//hurdle을 추가한 db툴. HurdleDataBase.instance에 저장된 클래스이다. 


	//Update에서 현재까지 이동거리를 계산해서 이동거리가< 이 값보다 크면 갱신.
    private float m_UpdateSectionLoopDistance	= -1.0f;
    /// <summary>
    /// Each target is a world distance at which the next step fires; -1 means nothing is pending
    /// (see _IsUpdateDistance).
    /// </summary>
    private float m_UpdateHurdleDistance		= -1.0f;
    private float m_UpdateSectionDistance		= -1.0f;


    private int m_ConstHurdleLoopCount	= 0;	//DB상의 LoopCount
    private int m_ConstHurdleDistance	= 0;	//DB상의 Distance

	public CRSystem.ePlayLevel playeLevel = CRSystem.ePlayLevel.Hard;
	
    //Gerenage의 Section 인덱스
    private int m_CurSectionIndex		= 0;
    //DB에 등록된 Section 루프중 현재 Hurdle정보
    private int m_CurHurdleIndex		= 0;
	//현재 Section의 루프 횟수
    private int m_CurSectionLoopCount	= 0; 

    private bool m_IsNextRewindSection	= false;
    private float m_HurdleSectionStartWorldDistance = 0.0f; //각 Hurdle section 의 시작 이동 거리


	void	Start ()
	{
		// Hurdles exist only on the Hard level; on any other level this object disables itself
		// before any setup.
		if (CRSystem.instance.playLevel != CRSystem.ePlayLevel.Hard)
		{
			NGUITools.SetActive( gameObject, false );
			return;
		}

        m_HurdleDB = Hurdle.HurdleDataBase.instance;
        m_ConstHurdleLoopCount = m_HurdleDB.GetCommonData().GetLoopCount();
        m_ConstHurdleDistance = m_HurdleDB.GetCommonData().GetDistance();

        // Order matters: the name map and prefabs must exist before pools are built, and pools
        // before the first hurdle is scheduled.
        BuildDBNameToIndex();
		BuildPrefabArray();
		CachingHurdleObject();
        
        InitHurdleState();
	}
    
    protected void InitHurdleState()
    {
        // An empty DB would make GetSectionGroupAt fail, so setup stops here.
        if( 0 == m_HurdleDB.GetSectionGroupCount() )
        {
            Debug.LogError( "not have section group at DB" );
            Debug.Break();
            return;
        }

		//첫번째에 추가될 hurdle설정.
        m_CurHurdleIndex = -1;
        m_CurSectionIndex = 0;
        m_CurSectionLoopCount = 0;

        _UpdateNextSectionState (m_CurSectionIndex + 1);
        _UpdateNextSectionLoopState (m_CurSectionLoopCount + 1);
        _UpdateNextHurdleState (m_CurHurdleIndex + 1);
    }

	protected void	CachingHurdleObject()
	{
        for( int i=0; i<m_HurdleObjectPoolArray.Length; i++ )
        {
            eHurdleType     IndexType = (eHurdleType)i;
            GameObject		PrefabObject = m_HurdlePrefabArray[i];

            m_HurdleObjectPoolArray[i] = new HurdleObjectPool();
            m_HurdleObjectPoolArray[i].Build( PrefabObject, gameObject, IndexType );
        }
        // Prefab references are held by the array, so only assets not referenced anywhere are
        // unloaded.
        Resources.UnloadUnusedAssets();
	}

	//<String, Int> 해당 string의 type에 맞는 Int형태로 제공하도록 만들어준다.
	protected void	BuildDBNameToIndex()
	{
		for( int i=0; i<(int)eResourceHurdleType.MaxCount; i++ )
        {
            // Keys are the enum names such as "cone" or "wall01", which must match the type names
            // in the DB exactly.
            eResourceHurdleType IndexType = (eResourceHurdleType)i;
            m_DBNameToIndex.Add( IndexType.ToString(), i );  //type의 갯수만큼 반복. DBNameToIndex에 type별, index번호를 등록.
        }
	}        
	
    protected void BuildPrefabArray()
    {
		// Hurdle DB가 장애물들의 타입을 갖고있는 것을 보고 Prefab 배열에 넣어준다.
        m_HurdlePrefabArray[(int)eResourceHurdleType.cone] = ResourceByOption.Load( "Hurdle/Prefabs/ItemHurdle_Cone"	) as GameObject;
        m_HurdlePrefabArray[(int)eResourceHurdleType.oil] = ResourceByOption.Load( "Hurdle/Prefabs/ItemHurdle_OilSpot"	) as GameObject;
        m_HurdlePrefabArray[(int)eResourceHurdleType.wall01] = ResourceByOption.Load( "Hurdle/Prefabs/Hurdle_wall01"	) as GameObject;
        m_HurdlePrefabArray[(int)eResourceHurdleType.parking] = ResourceByOption.Load( "Hurdle/Prefabs/Hurdle_parking"	) as GameObject;
        m_HurdlePrefabArray[(int)eResourceHurdleType.damage] = ResourceByOption.Load( "Hurdle/Prefabs/Hurdle_damage"	) as GameObject;
        m_HurdlePrefabArray[(int)eResourceHurdleType.dangermark] = ResourceByOption.Load( "Hurdle/Prefabs/Hurdle_dangermark"	) as GameObject;
        m_HurdlePrefabArray[(int)eResourceHurdleType.jewel] = ResourceByOption.Load( "Hurdle/Prefabs/ItemHurdle_Jewel"	) as GameObject;
    }



    protected const float ms_PreCreateDistance = 80.0f;
	void	Update ()
	{
        // Targets are compared 80 units ahead of the player, so objects spawn before they come
        // into view.
        float           PlayerDistance = Player.instance.totalMoveLength;
        
        // 80 미터 미리 만들기 하기 위해서
        PlayerDistance += ms_PreCreateDistance; 
	    
        // Hurdle runs before section and loop, so the last hurdle of a section is placed before
        // the indices reset.
        if( true == _IsUpdateDistance( PlayerDistance, m_UpdateHurdleDistance ) )
        {
            _UpdateHurdle( PlayerDistance );
        }

        if( true == _IsUpdateDistance( PlayerDistance, m_UpdateSectionDistance ) )
        {
            _UpdateSection( PlayerDistance );
        }
        
        if( true == _IsUpdateDistance( PlayerDistance, m_UpdateSectionLoopDistance ) )
        {
            _UpdateSectionLoop( PlayerDistance );
        }
	}

    protected void _UpdateSection( float CurDistance )
    {
        if( true == m_IsNextRewindSection )
        {
            // After the last section, play jumps back to the rewind section given by the DB
            // instead of stopping.
            m_CurSectionIndex = m_HurdleDB.GetCommonData().GetRewindSectionID();
            m_IsNextRewindSection = false;
        }
        else
        {
            m_CurSectionIndex++;
        }
        
        // The new section starts where the previous one was due, not at the player's distance, so
        // spacing stays exact.
        m_HurdleSectionStartWorldDistance = m_UpdateSectionDistance;
        _UpdateNextSectionState( m_CurSectionIndex+1 );
        m_CurSectionLoopCount = 0;  //이번에 만들 해당 hurdle 루프카운드
        m_CurHurdleIndex = -1;      //이번에 만들 해당 hurdle 갯수
        
        _UpdateNextSectionLoopState( m_CurSectionLoopCount+1 );
        _UpdateNextHurdleState( m_CurHurdleIndex + 1 );        
    }
    
    protected void _UpdateSectionLoop( float CurDistance )
    {
        // The final loop of a section schedules nothing; the section change takes over from there.
        if( ( m_CurSectionLoopCount + 1 ) >= m_ConstHurdleLoopCount )
        {
            m_UpdateSectionLoopDistance = -1;
            return;
        }
        
        m_CurSectionLoopCount++;
        _UpdateNextSectionLoopState( m_CurSectionLoopCount + 1 );
        m_CurHurdleIndex = -1;
        _UpdateNextHurdleState( m_CurHurdleIndex + 1 );
    }

	protected void	_UpdateHurdle( float CurDistance )
	{
        m_CurHurdleIndex++;
        
        //해당 hurdle group 에서 좌표에 해당하는 section group을 가져온다.
        //해당 section group에서 좌표로 Hurdle group indx 에 해당하는 Hurdle Data를 가져온다.
        float			TotalMoveLength = Player.instance.totalMoveLength;//시작부터 이동한 총 거리
        Hurdle.HurdleSectionData SectionGroupData = m_HurdleDB.GetSectionGroupAt( m_CurSectionIndex );//하나의 섹션을 가져옴.
        Hurdle.HurdleData	Data = SectionGroupData.GetHurdleDataAt( m_CurHurdleIndex ); //이 섹션을 반복하면서 m_CurHurdleIndex 번 호출뜬 하나의 Hurdle을 가져옴.
		// Throws if the DB type name is not one of the eResourceHurdleType names.
		int					Index = (int)m_DBNameToIndex[Data.GetTypeName()]; //DB에 들어간 장애물 종류 (이름으로 되어 있을것임.) String to int로 바꾸어준 애를 가져옴.
		
		//해당 장애물 종류에 맞는 오브젝트를 Pool에서 가져오기.
		HurdleObjectPool	SelectObjectPool = m_HurdleObjectPoolArray[Index]; //해당 장애물 타입에 맞는 pool을 가져옴.
        int					Height = Data.GetLayer(); //층을 체크
		
		int[]				LaneArray = Data.GetLaneArray();
		for( int i=0; i<LaneArray.Length; i++ )
		{
			GameObject		HurdleObject = SelectObjectPool.GetEmpityObject(); //해당하는 Hurdle 객체를 가져옴. (prefab단계) Cone일 경우 Hurdle_cone 객체를 가저옴
			// Unity's object bool conversion treats a destroyed object as false.
			if( false == HurdleObject )
			{
				break;
			}
			
			//이동 깊이 계산
            //현재 spawn 될 위치 = Update m_CurHurdleIndex의 병목 거리
			float			SpawnZ = m_UpdateHurdleDistance - TotalMoveLength;
			//주인공 다른 카트보다 얼마나 떨어졌는지
			SpawnZ += Player.instance.transform.position.z;
			
			//라인, 거리 초기화
			NGUITools.SetActive( HurdleObject, true );
			Enemy			HurdleObject_Enemy = HurdleObject.GetComponent<Enemy>(); 

			if( null != HurdleObject_Enemy )
			{
				HurdleObject_Enemy.Init( LaneArray[i], (int)SpawnZ );
                
                switch( Index )
                {
                    // Objects carrying Enemy take the lane and z only; their height from the DB is
                    // not applied.
                    case (int)eHurdleType.DangerMark:
                    // DangerMark 인 경우 마크만 있어야 함.
                        HurdleObject_Enemy.skipBumper = true;
                        break;
                    case (int)eHurdleType.ParkingCar:
                    case (int)eHurdleType.TroubleCar:
                        HurdleObject_Enemy.RoateHurdle( new Vector3( 0, Data.GetRotateY(), 0 ) );
                        break;
                }
			}
			else
			{
                // 드로볼 일 때
                // Logic은 모두 Item.cs가 가져감
				switch( Index )
				{
				case (int)eHurdleType.Cone :
					HurdleHone			Script = HurdleObject.GetComponent<HurdleHone>();
					Script.Init( LaneArray[i], (int)SpawnZ, Height );
					break;
                    
				case (int)eHurdleType.OilSpot :
					HurdleOilSpot		HurdleOilSpotScript = HurdleObject.GetComponent<HurdleOilSpot>();
					HurdleOilSpotScript.Init( LaneArray[i], (int)SpawnZ, Height );
					break;

				case (int)eHurdleType.Jewel:
					HurdleJewel			HurdleJewelScript = HurdleObject.GetComponent<HurdleJewel>();
					HurdleJewelScript.Init( LaneArray[i], (int)SpawnZ, Height );
					break;

				// Any other type is expected to carry an Item component, or this throws.
				default :
					Item				DdeonItem = HurdleObject.GetComponent<Item>();
					DdeonItem.Init( LaneArray[i], (int)SpawnZ, Height );
					break;
				}
			}
		}
        
        _UpdateNextHurdleState( m_CurHurdleIndex + 1 );
	}


    /// <summary>
    /// 다음 Section 을 예측하여 다음 Section이 생성되어야 만 하는 거리를 구한다.
    /// </summary>
    /// <param name="Index">Next Index.</param>
    protected void _UpdateNextSectionState( int Index )
    {
        if( m_HurdleDB.GetSectionGroupCount() <= Index )
        {// Rewind
            m_IsNextRewindSection = true;
        }
        
        // Example: distance 100 with loop count 3 means the next section starts 300 after this one
        // began.
        m_UpdateSectionDistance = m_HurdleSectionStartWorldDistance + _GetOneSectionTotalDistance();
    }
    
    /// <summary>
    /// 다음 SectionLoop 을  예측하여 다음 SectionLopp 이 생성되어야 만 하는 거리를 구한다.
    /// </summary>
    /// <param name="Index">Index.</param>
    private void _UpdateNextSectionLoopState( int Index )
    {
        if( m_ConstHurdleLoopCount <= Index )
        {
            m_UpdateSectionLoopDistance = -1.0f;
            return;
        }
        
        float     TargetDistance = m_HurdleSectionStartWorldDistance;
        // Loop n starts n * distance into the section; for example loop 2 with distance 100 starts
        // at +200.
        TargetDistance += m_ConstHurdleDistance * Index;
        m_UpdateSectionLoopDistance = TargetDistance;
    }

    /// <summary>
    /// 다음 Hurdle 을 예측하여 다음 Hurdle이 생성되어야 만 하는 거리를 구한다.
    /// </summary> 
    protected void	_UpdateNextHurdleState( int Index )
    {
		Hurdle.HurdleSectionData	SectionGroupData = m_HurdleDB.GetSectionGroupAt( m_CurSectionIndex );
		if( Index >= SectionGroupData.GetHurdleDataCount() )
		{
            m_UpdateHurdleDistance = -1.0f;
			return;
		}
        
		Hurdle.HurdleData	Data = SectionGroupData.GetHurdleDataAt( Index );
        float     TargetDistance = m_HurdleSectionStartWorldDistance;
        // Hurdle position is relative to the start of the current loop.
        TargetDistance += m_CurSectionLoopCount * m_ConstHurdleDistance;
        TargetDistance += Data.GetPosition();
        m_UpdateHurdleDistance = TargetDistance;
    }

    /// <summary>
    /// Distance 값과 기준값을 비교하여 업데이트 시점을 제공한다.
    /// </summary>
    protected bool _IsUpdateDistance( float CurDistance, float TargetDistance )
    {
        // Exact comparison works because -1 is only ever assigned, never computed.
        if( TargetDistance == -1.0f )
        {
            return false;
        }

        if( TargetDistance > CurDistance )
        {
            return false;
        }
        
        return true;
    }

    protected float _GetOneSectionTotalDistance()
    {
        // Section length is fixed by the common data: loop distance times loop count.
        return m_ConstHurdleDistance * m_ConstHurdleLoopCount;
    }
}
