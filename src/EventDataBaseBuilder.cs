/*
 * Fills an EventDataBase with fixed event settings in one pass. Build calls the per-event helpers
 * in a set order, and each helper writes only its own sub-database on the shared object. Car sale,
 * class up and grand prix events are switched off, and the trade car helper writes nothing. Friend
 * invite rewards are listed as count thresholds up to fifty. Build clears nothing first, so a
 * second call runs every AddData again on the same object.
 */
using UnityEngine;

/// <summary>
/// 타이틀 초기화에서 이벤트 설정을 하기 위한 클래스입니다.
/// </summary>
public class EventDataBaseBuilder
{
    public static void Build(EventDataBase dataBase)
    {
        _BuildEventCarSaleDataBase(dataBase);
        _BuildEventClassUpDataBase(dataBase);
        _BuildEventTireGiftDataBase(dataBase);
        _BuildEventCarGotyaSaleDataBase(dataBase);
        _BuildEventTradeCarDataBase(dataBase);
        _BuildEventGrandPrixDataBase(dataBase);
        _BuildEventInviteDataBase(dataBase);
    }

    protected static void _BuildEventCarSaleDataBase(EventDataBase dataBase)
    {
        dataBase.carSaleDataBase.isEventActive = false;

        EventCarSaleData eventCarSaleData = null;

        eventCarSaleData = new EventCarSaleData();
        // Two entries are added that share their last two arguments and differ only in the first.
        // isEventActive is set to false before them, so they are registered while the event is
        // off.
        eventCarSaleData.Init(
            20,
            80,
            33);
        dataBase.carSaleDataBase.AddData(eventCarSaleData);

        eventCarSaleData = null;
        eventCarSaleData = new EventCarSaleData();
        eventCarSaleData.Init(
            22,
            80,
            33);
        dataBase.carSaleDataBase.AddData(eventCarSaleData);
    }

    /// <summary>
    /// Only the two numbers are passed to Set; what they mean is decided by the car gotya sale
    /// database.
    /// </summary>
    protected static void _BuildEventCarGotyaSaleDataBase(EventDataBase dataBase)
    {
        dataBase.carGotyaSaleDataBase.Set(
            15,
            10);
    }

    protected static void _BuildEventClassUpDataBase(EventDataBase dataBase)
    {
        dataBase.carClassUpDataBase.isEventActive = false;
    }

    protected static void _BuildEventTireGiftDataBase(EventDataBase dataBase)
    {
        dataBase.tireGiftDataBase.eventCarID = 20;
    }

    protected static void _BuildEventTradeCarDataBase(EventDataBase dataBase)
    {
    }

    protected static void _BuildEventGrandPrixDataBase(EventDataBase dataBase)
    {
        dataBase.grandPrixDataBase.isEventActive = false;
        dataBase.grandPrixDataBase.carIndex = 0;
        dataBase.grandPrixDataBase.grandPrixName = "수리카";
    }

    /// <summary>
    /// 친구초대 보상 세팅
    /// </summary>
    /// <param name="dataBase"></param>
    protected static void _BuildEventInviteDataBase(EventDataBase dataBase)
    {
        EventInviteFriendData eventData = null;
        EventInviteFriendData subRewardData = null;

        // 1회 초대시 , 튜닝부품 5개
        eventData = new EventInviteFriendData();
        eventData.Init(1, EventInviteFriendDefines.eInviteType.Tire, 5);
        dataBase.inviteFriendDataBase.AddData(eventData);

        // 5회 초대시 , 금화 4000
        eventData = new EventInviteFriendData();
        eventData.Init(5, EventInviteFriendDefines.eInviteType.Gold, 4000);
        dataBase.inviteFriendDataBase.AddData(eventData);

        // 15회 초대시 , 우승컵 20개
        eventData = new EventInviteFriendData();
        eventData.Init(15, EventInviteFriendDefines.eInviteType.Trophy, 20);
        dataBase.inviteFriendDataBase.AddData(eventData);

        // 30회 초대 시, 부품수 10개 + 금화 2만 골드
        eventData = new EventInviteFriendData();
        // Each of the two largest thresholds carries a second EventInviteFriendData in
        // subRewardData. That second entry is built with the same invite count as the main entry.
        eventData.Init(30, EventInviteFriendDefines.eInviteType.Car, 10);

        // 부가보상
        subRewardData = new EventInviteFriendData();
        subRewardData.Init(30, EventInviteFriendDefines.eInviteType.Gold, 20000);

        // 리스트 반영
        eventData.subRewardData = subRewardData;
        dataBase.inviteFriendDataBase.AddData(eventData);

        // 50회 초대 시, 부품수 12개 + 우승컵 50개
        eventData = new EventInviteFriendData();
        eventData.Init(50, EventInviteFriendDefines.eInviteType.Car, 12);

        // 부가보상
        subRewardData = new EventInviteFriendData();
        subRewardData.Init(50, EventInviteFriendDefines.eInviteType.Trophy, 50);

        // 리스트 반영
        eventData.subRewardData = subRewardData;
        dataBase.inviteFriendDataBase.AddData(eventData);

        // lastRewardInviteCount matches the highest threshold added above (50), so changing the
        // last tier means changing this value with it.
        dataBase.inviteFriendDataBase.isRecycleEvent = false;
        dataBase.inviteFriendDataBase.lastRewardInviteCount = 50;
    }

    
}
