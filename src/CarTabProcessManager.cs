//**********************************************
// 차량 탭 처리용 클래스..UI 쌓이는거 방지를위해..
//**********************************************

using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CarTabProcessManager
{
    public enum TabType
    {
        Tab_DontHave,
        Tab_Have,
        Tab_Max
    }

    /// <summary>
    /// Holds one List&lt;CarDynamicData&gt; per tab, indexed by (int)TabType; the constructor fills
    /// it once and later code only clears and refills those same lists, never replacing them.
    /// </summary>
    private ArrayList m_CarTabList = new ArrayList();   // 가진차 뿐만 아니라 가지지 못한 차량에 대한 모든테이블였으나..조금 수정함. 보유/미보유 문제가 아니라.. 그냥 정렬을 위해서 사용하는 리스트 이름으로 바꿨음...2013_05_07.
    private ArrayList m_SortCarIndexList = new ArrayList();

    // 최초 생성시 사용할 테이블 수를 잡아놓음..
    // 나중에 빈 테이블은 지우면..
    public CarTabProcessManager()
    {
        // Creates exactly Tab_Max lists (two), so every TabType other than Tab_Max is a valid
        // index.
        for(int i=0; i<(int)TabType.Tab_Max; i++)
        {
             List<CarDynamicData> tempList = new List<CarDynamicData>();
             m_CarTabList.Add(tempList);
        }
    }
    
    TabType m_eCurrentTab;
    public TabType tabType
    {
        get{ return m_eCurrentTab; }
        set{ m_eCurrentTab = value; }
    }

    /// <summary>
    /// Returns the list object itself, so a caller holding it sees later Init or Reset refills
    /// without asking again.
    /// </summary>
    public List<CarDynamicData> GetCurrentTabTypeCarList()
    {
        return m_CarTabList[(int)m_eCurrentTab] as List<CarDynamicData>;
    }

    public int GetCurrentTabTypeCarListCount()
    {
        List<CarDynamicData> tempCarList = m_CarTabList[(int)m_eCurrentTab] as List<CarDynamicData>;
        return tempCarList.Count;
    }

    public int GetCarListCountByTabType(TabType eType)
    {
        List<CarDynamicData> tempCarList = m_CarTabList[(int)eType] as List<CarDynamicData>;
        return tempCarList.Count;
    }

    /// <summary>
    /// Rebuilds both tabs from CarInfoManager's container and then selects the not-owned tab.
    /// </summary>
    public void Init()
    {
        Debug.Log("CarTabProcessManager.Init");

        ArrayList carInfoList = CarInfoManager.instance.carInfoArrayContainer;
      
        ClearList();
        
        int carInfoArrayLength = carInfoList.Count;

        // Walks the container from last to first, so each tab lists its cars in reverse container
        // order; each car lands in exactly one tab because the two inserts test opposite values of
        // isHaveCar.
        for (int i=(carInfoArrayLength-1); i >= 0; i--)
        {
            CarDynamicData dynamicCarInfo = carInfoList[i] as CarDynamicData;

		    InsertTabDontHaveCarList(dynamicCarInfo);
            InsertTabHaveCarList(dynamicCarInfo);
        }


        tabType = TabType.Tab_DontHave;
    }

    public void ClearList()
    {
        for (int i = 0; i < (int)TabType.Tab_Max; i++)
        {
            List<CarDynamicData> tempList = m_CarTabList[i] as List<CarDynamicData>;
            tempList.Clear();
        }
    }

    public void Free()
    {
        for (int i = 0; i < (int)TabType.Tab_Max; i++)
        {
            List<CarDynamicData> tempList = m_CarTabList[i] as List<CarDynamicData>;
            tempList.Clear();
        }

        Debug.Log("CarTabProcessManager.Free");
    }

    /// <summary>
    /// Adds the car only when it is not owned and returns false otherwise; there is no duplicate
    /// check, so calling it twice for one car lists it twice.
    /// </summary>
    public bool InsertTabDontHaveCarList(CarDynamicData carInfo)
    {
        if (carInfo.isHaveCar == true)
        {
            return false;
        }

        List<CarDynamicData> tempList = m_CarTabList[(int)TabType.Tab_DontHave] as List<CarDynamicData>;
        tempList.Add(carInfo);

        return true;
    }

    /// <summary>
    /// Mirror of the not-owned insert: adds only owned cars and returns false for the rest.
    /// </summary>
    public bool InsertTabHaveCarList(CarDynamicData carInfo)
    {
        if (carInfo.isHaveCar == false)
        {
            return false;
        }

        List<CarDynamicData> tempList = m_CarTabList[(int)TabType.Tab_Have] as List<CarDynamicData>;
        tempList.Add(carInfo);

        return true;
    }

    /// <summary>
    /// Rebuilds just the owned tab, in the same reverse order as Init, leaving the other tab and
    /// the current tab choice untouched; always returns true.
    /// </summary>
    public bool ResetTabHaveCarList()
    {
        List<CarDynamicData> tempList = m_CarTabList[(int)TabType.Tab_Have] as List<CarDynamicData>;
        tempList.Clear();

        ArrayList carInfoList = CarInfoManager.instance.carInfoArrayContainer;

        int carInfoArrayLength = carInfoList.Count;
        for (int i=(carInfoArrayLength-1); i >= 0; i--)
        {
            CarDynamicData dynamicCarInfo = carInfoList[i] as CarDynamicData;
            InsertTabHaveCarList(dynamicCarInfo);
        }

        return true;
    }

    public bool ResetTabDontHaveCarList()
    {
        List<CarDynamicData> tempList = m_CarTabList[(int)TabType.Tab_DontHave] as List<CarDynamicData>;
        tempList.Clear();

        ArrayList carInfoList = CarInfoManager.instance.carInfoArrayContainer;

        int carInfoArrayLength = carInfoList.Count;
        for (int i = (carInfoArrayLength - 1); i >= 0; i--)
        {
            CarDynamicData dynamicCarInfo = carInfoList[i] as CarDynamicData;
            InsertTabDontHaveCarList(dynamicCarInfo);
        }

        return true;
    }
}
