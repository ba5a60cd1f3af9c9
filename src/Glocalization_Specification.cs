using UnityEngine;

/**
 *
 */
public class Glocalization_Specification : MonoBehaviour
{
    //=============================================================================

    /**
     * 게임에서 사용할수 잇는 자동차의 최대 클래스 ( CRSystem.eCarClassType )
     */
    public CRSystem.eCarClassType m_LimiteClassLevel;

    /**
     * 
     */
    public CRSystem.eCarClassType limiteClassLevel
    {
        // Getters return their inspector-set fields unchanged. Switches are false unless the
        // prefab sets them.
        get { return m_LimiteClassLevel; }
    }

    /**
     * 허들 모드 사용 여부.
     */
    public bool m_IsEnableHurdleMode;

    /**
     * 
     */
    public bool enableHurdleMode
    {
        get { return m_IsEnableHurdleMode; }
    }

    /**
    * 글로벌 랭킹 사용 여부.
    */
    public bool m_IsEnableGlobalRanking;

    /**
    *
    */
    public bool enableGlobalRanking
    {
        get { return m_IsEnableGlobalRanking; }
    }

    /**
    * 
    */
    public int m_TireRecoverySecondTime = 600;

    /**
     *
     */
    public float tireRecoverySecondTime
    {
        // The int field is widened to float, e.g. 600 becomes 600.0, so no fractional value can be
        // set.
        get { return m_TireRecoverySecondTime; }
    }

    /**
    * 트레이드 카 이벤트 사용 여부.
    */
    public bool m_IsEnableTradeCarEvent;

    /**
    *
    */
    public bool enableTradeCarEvent
    {
        get { return m_IsEnableTradeCarEvent; }
    }

    /**
     * 렙업 그랑프리 사용 여부.
     */
    public bool m_IsEnableGrandPrix;

    /**
     *
     */
    public bool enableGrandPrix
    {
        get { return m_IsEnableGrandPrix; }
    }

    /**
     * 세일 상점 사용 여부.
     */
    public bool m_IsEnableSaleShop;

    /**
     * 
     */
    public bool enableSaleShop
    {
        get { return m_IsEnableSaleShop; }
    }

    /**
    * 친구 초대 이벤트 사용 여부.
    */
    public bool m_IsEnableInviteFriendEvent;

    /**
    *
    */
    public bool enableInviteFriendEvent
    {
        get { return m_IsEnableInviteFriendEvent; }
    }

    /**
     *  재 발송가능 일짜.
     */
    public int m_InviteFriendPosibleResendDay = 1;

    /**
     *
     */
    public float inviteFriendPosibleResendDay
    {
        // Also an int widened to float, with a default of 1.
        get { return m_InviteFriendPosibleResendDay; }
    }

    /**
    * 게스트 모드 사용 여부.
    */
    public bool m_IsEnableGuestMode;

    /**
    *
    */
    public bool enableGuestMode
    {
        get { return m_IsEnableGuestMode; }
    }

    /**
    * 각 차량 별 게스트 모드 사용할 수 있는 횟수.
    */
    public int m_AllowGuestPlayCount;

    /**
    *
    */
    public int allowGuestPlayCount
    {
        // Zero unless the prefab sets it.
        get { return m_AllowGuestPlayCount; }
    }

    /**
     * 더미 유저 사용 여부.
     */
    public bool m_IsEnableDummyUser;

    /**
     * 
     */
    public bool enableDummyUser
    {
        get { return m_IsEnableDummyUser; }
    }

    //=============================================================================
}
