/*
 * Runs an in-app purchase or a gift purchase as a Unity coroutine and leaves the outcome in a
 * ResponseResult that callers read through result once the coroutine ends. MakeInstance picks this
 * class or the FenretoS360 subclass from the configured billing platform and puts it on a new
 * GameObject, and DestroyInstance removes that GameObject. Each purchase gets its data from
 * BillingPlatformFactory and hands it to BillingPlatform.instance. It then waits on a
 * ResponseSyncReciver for the answer and maps a failure to a BillingSystemFail error. On success
 * it writes a trophy log unless the editor billing platform is active.
 */
using UnityEngine;
using System.Collections;

/**
 *
 */
public class BillingProcessor : MonoBehaviour
{
    //=========================================================================

    // 결과 리턴용 데이터
    protected ResponseResult m_Result;

    //=========================================================================

    /**
     * 
     */
    public static BillingProcessor MakeInstance()
    {
        // Only the FenretoS360 billing platform gets the subclass that registers, confirms and
        // cancels each purchase with the game server. Every other platform uses this base class,
        // which goes straight to the store.
        if (Glocalization.instance.billingPlatform == BillingPlatformDefines.eBillingPlatform.FenretoS360)
        {
            return _MakeInstance<BillingProcessorForFenretoS360>();
        }

        return _MakeInstance<BillingProcessor>();
    }

    /**
     *
     */
    protected static T _MakeInstance<T>() where T : BillingProcessor
    {
        // Each call makes a new GameObject, so every instance must be released with
        // DestroyInstance; AddComponent followed by GetComponent returns the component just added.
        GameObject obj = new GameObject("BillingProcessor");
        obj.AddComponent(typeof(T));
        T instance = obj.GetComponent<T>();
        return instance;
    }

    /**
     * 
     */
    public void DestroyInstance()
    {
        // Destroys at once rather than at frame end, and coroutines started through this
        // component's StartCoroutine stop with it, so call this only after a purchase coroutine
        // has finished.
        DestroyImmediate(gameObject);
    }

    /**
     * 
     */
    public ResponseResult result { get { return m_Result; } }

    //=========================================================================

    /**
     * 결제 처리
     */
    public virtual IEnumerator PurchaseProcess(string itemID)
    {
        // A fresh result per call, so a value from an earlier purchase never shows through; it
        // stays unset until one of the InitFail or InitSuccess calls below runs.
        m_Result = new ResponseResult();

        // 하나만 돌려지게 하기 위한꼼수
        while (true)
        {
            // Every path below ends in break, so the loop runs once and break works as an early
            // exit; the receiver is destroyed before branching so both outcomes release it.
            ResponseSyncReciver responseReciver = ResponseSyncReciver.MakeInstance();

            BillingPlatformData.PurchaseData data 
                = BillingPlatformFactory.instance.CreatePurchaseData(itemID);
            
            BillingPlatform.instance.Purchase(responseReciver.responseHandle, data);

            yield return StartCoroutine(responseReciver.WaitForRecive());

            ResponseResult result = responseReciver.result;

            responseReciver.DestroyInstance();

            // 결제 실패 처리
            if (result.isSuccess == false)
            {
                BillingPlatformResponseResult.PurchaseFail failResult = result.GetResultData<BillingPlatformResponseResult.PurchaseFail>();
                
                BillingProcessorErrorData errorData
                    = BillingProcessorErrorData.Create(BillingProcessorErrorData.eErrorType.BillingSystemFail, failResult.errorCode.ToString());

                m_Result.InitFail(errorData.errorCode, errorData);

                break;
            }
            //--

            // 지급될 코인양이 있다면 체크
            StorePayData payData = StorePayDataBase.instance.GetData(itemID);
            int getTrophy = payData.trophyCount;
            float payAmount = payData.GetPrice(StorePayDataBase.instance.priceCurrencyType);

            // 트로피 충전 로그 남기기.
            if (!(BillingPlatform.instance is BillingPlatform_Editor))
            {
                // Logs the player's current trophy count plus the granted amount, along with the
                // grant itself: 120 held and 50 granted logs 170 and 50.
                Generic_HTTP_Log.TrophyCharge(
                    "001"
                    , itemID
                    , PlayerDataBase.instance.trophy + getTrophy
                    , getTrophy);
            }
            //

            m_Result.InitSuccess(null);

            // Success carries no payload, so callers must not expect result data on this path.
            break;
        }
    }

    /**
     * 선물하기 결제 처리
     */
    public virtual IEnumerator PurchaseSendPresent(string itemID, long targetUserSequence)
    {
        m_Result = new ResponseResult();

        while (true)
        {
            BillingPlatformData.PurchaseSendPresentData data
                = BillingPlatformFactory.instance.CreatePurchaseSendPresentData(itemID, targetUserSequence.ToString());
            
            ResponseSyncReciver responseReciver = ResponseSyncReciver.MakeInstance();

            BillingPlatform.instance.PurchaseSendPresent(responseReciver.responseHandle, data);

            yield return StartCoroutine(responseReciver.WaitForRecive());

            ResponseResult result = responseReciver.result;

            responseReciver.DestroyInstance();

            // 결제 실패 처리
            if (result.isSuccess == false)
            {
                // Gift failures carry their own fail type, read the same way as a plain purchase
                // failure.
                BillingPlatformResponseResult.PurchaseSendPresentFail failResult = result.GetResultData<BillingPlatformResponseResult.PurchaseSendPresentFail>();

                BillingProcessorErrorData errorData
                    = BillingProcessorErrorData.Create(BillingProcessorErrorData.eErrorType.BillingSystemFail, failResult.errorCode.ToString());

                m_Result.InitFail(errorData.errorCode, errorData);

                break;
            }
            //--

            // 지급될 코인양이 있다면 체크
            StorePayData payData = StorePayDataBase.instance.GetData(itemID);
            int getTrophy = payData.trophyCount;
            float payAmount = payData.GetPrice(StorePayDataBase.instance.priceCurrencyType);

            // 트로피 충전 로그 남기기.
            if (!(BillingPlatform.instance is BillingPlatform_Editor))
            {
                // The price is cast to long, which drops any fraction: a price of 4.99 is logged
                // as 4.
                Generic_HTTP_Log.PresentTrophy(
                    targetUserSequence
                    , (long)payAmount
                    , getTrophy);
            }
            //

            m_Result.InitSuccess(null);

            break;
        }
    }
}
