/*
 * Holds serialized switches for the notify popup, the title ad banner, phone book use, terms
 * agreement, coupon billing and server control of car open specs, each exposed through a read-only
 * property.
 */
using UnityEngine;

public class Glocalization_System : MonoBehaviour
{
    //=============================================================================

    /**
     * 
     */
    public bool m_EnableNotifyPopupSystem = true;

    /**
     * 
     */
    public bool m_EnableTitleADBanner = true;

    //

    /**
     * 
     */
    public bool enableNotifyPopupSystem
    {
        // Defaults to true unless the serialized value is changed.
        get { return m_EnableNotifyPopupSystem; }
    }

    //

    /**
     * 
     */
    public bool enableTitleADBanner
    {
        // Also true by default.
        get { return m_EnableTitleADBanner; }
    }

    //

    /**
     * PhoneBook 연동 여부.
     */
    public bool m_UsingPoneBookBase;

    /**
    * PhoneBook 연동
    */
    public bool usingPoneBookBase
    {
        // The phone book flag has no initializer, so it starts false.
        get { return m_UsingPoneBookBase; }
    }

    /**
     * 게임 약관 관련 처리 사용 여부.
     */
    public bool m_EnableAgreementTermsProcess;

    /**
     * 
     */
    public bool enableAgreementTermsProcess
    {
        // Starts false by default as well.
        get { return m_EnableAgreementTermsProcess; }
    }

    /**
     * 쿠폰 과금 기능 사용 여부.
     */
    public bool m_EnableCouponBillingSystem = true;

    /**
     * 
     */
    public bool enableCouponBillingSystem
    {
        // Coupon billing defaults to true.
        get { return m_EnableCouponBillingSystem; }
    }

    /**
    * 서버에서 차량 오픈스펙 제어 사용여부
    */
    public bool m_UsingCarOpenSpecServerControl;

    /**
    * 서버에서 차량 오픈스펙 제어 사용여부
    */
    public bool usingCarOpenSpecServerControl
    {
        // Starts false unless set in the serialized data.
        get { return m_UsingCarOpenSpecServerControl; }
    }

    //=============================================================================
}
