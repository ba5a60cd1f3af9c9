/*
 * Holds the user-profile reply: most fields live in a nested info object, while success,
 * errorCode, token and missions sit at the top level. Each info getter fetches info again and
 * returns a fixed fallback when it is absent: -1 for several counters and character numbers, 0 for
 * most numbers, false for flags and an empty string for text. Some indexes arrive from the server
 * 1-based and are shifted down by one here. Parse stores the reply and, only when success is true,
 * copies the token into HTTP.instance.
 */
using UnityEngine;


public class 
HTTP_UserInfo : HTTP_Data
{
    /// <summary>
    /// Member names double as JSON keys through ToString; keys from tireCnt on are looked up inside
    /// info, except missions, which is top-level.
    /// </summary>
    public enum	eType
    {
        success = 0,
        errorCode,
        token,      // link to HTTP.token
        info,

        // info 정보 가져오기.
        tireCnt,
        tireRemainSecs,
        canPresent,     // 타이어 선물 가능여부.
        gold,
        trophyCnt,

        characterNo,
        randomCharacterNo,

        // NOTE : EDITOR 차량번호는 HTTP주고 받을 때 +1 해서 내려온다.   1 ~
        //        CLIENT 차량번호는 -1 해서 사용한다.  0 ~
        carNo,
        carSeq,
        carClass,
        carAccel,
        carSpeed,
        carFuleCost,

        maxDistance,
        maxPoint,
        maxCombo,
        maxGold,
        maxScore,
        maxSpeed,

        goldAmt,
        goldUse,

        playCount,

        crashCount,
        jumpCount,

        item1Use,
        item2Use,
        item3Use,
        item4Use,
        item5Use,
        item6Use,
        item7Use,

        totalDistance,  // 전체 거리
        totalCombo,     // 전체 콘보

        maxSpeedCrashCount,     // 최고속도에서 몇번 충돌하였나.
        totalCarDestroyCount, // 자동차 몇대 연파하였나. 

        friendInviteCnt, // 친구초대 수

        // 동면 티어트레이드
        dormancyTireSendCnt,
        dormancyScore,
        isDormancyRewardPopup,

        isRewardFlag,
        newWeekStart,
        nickName,
        pictureUrl,

        isRewardCompleteFlag,
        isExistGroup,

        rivalWinCount,

        isProfileDisplayAgreement,
        totalRankRewardInit,

        missions,     // 조건에 맞는 미션 달성된 튜토리얼 아이템.     missionID(int): 조건을 만족한 미션 ID 리스트 (여러개 일 수 있음)

        Count
    };

    public bool success { get { return _getBoolData(eType.success.ToString()); } }
    public string errorCode { get { return _getStringData(eType.errorCode.ToString()); } }
    /// <summary>
    /// Fetched again on every property access; no copy of the info object is cached.
    /// </summary>
    public JSONObject info { get { return _getObjectData(eType.info.ToString()); } }

    public long tireCnt { get { if(info != null) return info.GetLong(eType.tireCnt.ToString()); return 0; } }
    /// <summary>
    /// -1 here, unlike the 0 used for tireCnt, lets callers tell a missing info object from a zero
    /// timer.
    /// </summary>
    public int tireRemainSecs { get { if(info != null) return info.GetInt(eType.tireRemainSecs.ToString()); return -1; } }
    /// <summary>
    /// Flags such as canPresent and isProfileDisplayAgreement read booleans from info and default
    /// to false.
    /// </summary>
    public bool canPresent { get { if(info != null) return info.GetBoolean(eType.canPresent.ToString()); return false; } }
    public bool isProfileDisplayAgreement { get { if(info != null) return info.GetBoolean(eType.isProfileDisplayAgreement.ToString()); return false; } }
    /// <summary>
    /// gold and goldAmt are separate keys in info, each read as a long and 0 without info.
    /// </summary>
    public long gold { get { if(info != null) return info.GetLong(eType.gold.ToString()); return 0; } }
    /// <summary>
    /// Falls back to -1 when info is absent, so a missing profile differs from a real zero trophy
    /// count.
    /// </summary>
    public int trophyCnt { get { if(info != null) return info.GetInt(eType.trophyCnt.ToString()); return -1; } }
    /// <summary>
    /// Returned as sent, with no 1 subtracted, unlike characterNo below.
    /// </summary>
    public int randomCharacterNo{ get { if(info != null) return info.GetInt(eType.randomCharacterNo.ToString()); return -1; } }
    /// <summary>
    /// Shifted from the server's 1-based number: 1 becomes 0; with no info the result is -1.
    /// </summary>
    public int characterNo { get { if(info != null) return info.GetInt(eType.characterNo.ToString())-1; return -1; } }
    /// <summary>
    /// Server value 3 gives client car 2; with no info this returns 0, which is also a valid client
    /// car number.
    /// </summary>
    public int carNo { get { if(info != null) return info.GetInt(eType.carNo.ToString())-1; return 0;} }
    public long carSeq { get { if(info != null) return info.GetInt(eType.carSeq.ToString()); return 0;} }
    public string carClass { get { if(info != null) return info.GetString(eType.carClass.ToString()); return string.Empty;} }
    /// <summary>
    /// The tuning stats carAccel, carSpeed and carFuleCost are shifted down by one like carNo, so a
    /// server 1 gives 0; a missing info object also gives 0.
    /// </summary>
    public int carAccel { get { if(info != null) return info.GetInt(eType.carAccel.ToString())-1; return 0;} }
    public int carSpeed { get { if(info != null) return info.GetInt(eType.carSpeed.ToString())-1; return 0;} }
    public int carFuleCost { get { if(info != null) return info.GetInt(eType.carFuleCost.ToString())-1; return 0;} }

    /// <summary>
    /// Best-run records and running totals; each is 0 when info is absent.
    /// </summary>
    public long maxDistance { get { if(info != null) return info.GetLong(eType.maxDistance.ToString()); return 0; } }
    public long maxPoint { get { if(info != null) return info.GetLong(eType.maxPoint.ToString()); return 0; } }
    public long maxCombo { get { if(info != null) return info.GetLong(eType.maxCombo.ToString()); return 0; } }
    public long maxGold { get { if(info != null) return info.GetLong(eType.maxGold.ToString()); return 0; } }
    public long maxScore { get { if(info != null) return info.GetLong(eType.maxScore.ToString()); return 0; } }
    public long maxSpeed { get { if(info != null) return info.GetLong(eType.maxSpeed.ToString()); return 0; } }
    public long goldAmt { get { if(info != null) return info.GetLong(eType.goldAmt.ToString()); return 0; } }
    public long goldUse { get { if(info != null) return info.GetLong(eType.goldUse.ToString()); return 0; } }
    public long playCount { get { if(info != null) return info.GetLong(eType.playCount.ToString()); return 0; } }
    public long crashCount { get { if(info != null) return info.GetLong(eType.crashCount.ToString()); return 0; } }
    public long jumpCount { get { if(info != null) return info.GetLong(eType.jumpCount.ToString()); return 0; } }
    /// <summary>
    /// Per-slot item usage counters for slots 1 to 7, each 0 without info.
    /// </summary>
    public long item1Use { get { if(info != null) return info.GetLong(eType.item1Use.ToString()); return 0; } }
    public long item2Use { get { if(info != null) return info.GetLong(eType.item2Use.ToString()); return 0; } }
    public long item3Use { get { if(info != null) return info.GetLong(eType.item3Use.ToString()); return 0; } }
    public long item4Use { get { if(info != null) return info.GetLong(eType.item4Use.ToString()); return 0; } }
    public long item5Use { get { if(info != null) return info.GetLong(eType.item5Use.ToString()); return 0; } }
    public long item6Use { get { if(info != null) return info.GetLong(eType.item6Use.ToString()); return 0; } }
    public long item7Use { get { if(info != null) return info.GetLong(eType.item7Use.ToString()); return 0; } }

    public long totalDistance { get { if(info != null) return info.GetLong(eType.totalDistance.ToString()); return 0; } }
    public long totalCombo { get { if(info != null) return info.GetLong(eType.totalCombo.ToString()); return 0; } }

    public long maxSpeedCrashCount { get { if(info != null) return info.GetLong(eType.maxSpeedCrashCount.ToString()); return 0; } }
    public long totalCarDestroyCount { get { if(info != null) return info.GetLong(eType.totalCarDestroyCount.ToString()); return 0; } }

    /// <summary>
    /// Property name differs from its key: it reads dormancyTireSendCnt from info.
    /// </summary>
    public long dormancyTireCount { get { if(info != null) return info.GetLong(eType.dormancyTireSendCnt.ToString()); return 0; } }

    public int friendInviteCnt { get { if(info != null) return info.GetInt(eType.friendInviteCnt.ToString()); return 0; } }

    public int rivalWinCount { get { if(info != null) return info.GetInt(eType.rivalWinCount.ToString()); return 0; } }

    /// <summary>
    /// Counts the top-level missions array, 0 when it is absent.
    /// </summary>
    public int missionsCount { get { if(missions == null) return 0;return missions.Length; } }
    public int[] missions 	{ get { return _getIntArrayData( eType.missions.ToString() ); } }

    /// <summary>
    /// -1 when info is missing, in line with the other -1 fallbacks, not 0.
    /// </summary>
    public int dormancyScore 
    { 
        get
        {
            if(info == null)
                return -1;
            return info.GetInt(eType.dormancyScore.ToString()); } }

    /// <summary>
    /// The dormancy and reward flags below follow the same pattern: false when info is missing.
    /// </summary>
    public bool isDormancyRewardPopup 
    { 
        get 
        {
            if(info == null)
                return false;

            return info.GetBoolean(eType.isDormancyRewardPopup.ToString()); } }

    public bool isRewardFlag {
        get
        {
            if(info == null)
                return false;
            return info.GetBoolean(eType.isRewardFlag.ToString()); 
        } 
    }
    /// <summary>
    /// Text fields return string.Empty when info is missing.
    /// </summary>
    public string totalRankRewardInit {
        get
        {
            if(info == null)
                return string.Empty;
            return info.GetString(eType.totalRankRewardInit.ToString()); 
        } 
    }

    public string newWeekStart {
        get
        {
            if(info == null)
                return string.Empty;
            return info.GetString(eType.newWeekStart.ToString()); 
        } 
    }
    public string nickName {
        get
        {
            if(info == null)
                return string.Empty;
            return info.GetString(eType.nickName.ToString()); 
        } 
    }
    public string pictureUrl {
        get
        {
            if(info == null)
                return string.Empty;
            return info.GetString(eType.pictureUrl.ToString()); 
        } 
    }
    public bool isRewardCompleteFlag {
        get
        {
            if(info == null)
                return false;
            return info.GetBoolean(eType.isRewardCompleteFlag.ToString()); 
        } 
    }
    public bool isExistGroup {
        get
        {
            if(info == null)
                return false;
            return info.GetBoolean(eType.isExistGroup.ToString()); 
        } 
    }
    public HTTP_UserInfo() : base() { }

    /// <summary>
    /// A null reply returns false without replacing jsonData.
    /// </summary>
    public sealed override bool Parse(JSONObject reader)
    {
        if (reader == null)
            return false;

        bool is_success=true;

        jsonData = reader;

        // The token is replaced only on a successful reply; a failed one keeps the previous token
        // and returns false.
        if (success)
        {
            HTTP.instance.token = jsonData.GetLong(eType.token.ToString());
        }
        else
        {
            is_success = false;
        }

        return is_success;
    }

    public void PrintData()
    {
        // Logs the whole stored reply; it needs jsonData, so call it after a Parse that got a
        // non-null reply.
        UnityEngine.Debug.Log( ToString() + " RecvData : " + jsonData.ToString( ) );
    }
}
