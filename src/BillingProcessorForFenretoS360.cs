/*
 * Runs purchases and gift purchases for the FenretoS360 billing platform as a three-step exchange
 * between the game server and the store. First the game server registers the purchase and returns
 * a nonce plus registration data, which are copied into the platform's purchase data. Then the
 * store purchase runs, and last the server is asked to confirm the nonce. A store failure other
 * than ER_2000 sends a cancel for the same nonce instead of a confirm. Each failing step writes
 * m_Result and leaves through the single-pass loop, and success ends with the same trophy log as
 * the base class.
 */
using UnityEngine;
using System.Collections;

/**
 * 
 */
public class BillingProcessorForFenretoS360 : BillingProcessor
{
    //=========================================================================

    /**
     * 결제 처리
     */
    public override IEnumerator PurchaseProcess(string itemID)
    {
        // Reset first so that a failure at any step below is the only state callers see.
        m_Result = new ResponseResult();

        // 하나만 돌려지게 하기 위한꼼수
        while (true)
        {
            //---------------------------------------------------------------------
            // 게임 서버 레이븐 등록 요청
            //---------------------------------------------------------------------
            NetQuery.Packet_BillingRavenRegist query = new NetQuery.Packet_BillingRavenRegist();
            // Build takes only the item ID here; the gift path uses BuildForSendPresent to add the
            // recipient.
            query.Build(itemID);

            NetDispatcherResult netResult = new NetDispatcherResult();
            // The dispatch coroutine finishes before the checks below read netResult.
            yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult, true));

            // 네트워크 체크
            if (netResult.isNetError == false)
            {
                // isNetError is checked first: a server answer with isSuccess false becomes a
                // GameServerFail carrying the server's code, while a network error has no server
                // code, so the text NetworkError fills both fields.
                if (netResult.isSuccess == false)
                {
                    Debug.Log("netResult.isSuccess == false netResult.errorCode =" + netResult.errorCode);

                    BillingProcessorErrorData errorData
                        = BillingProcessorErrorData.Create(BillingProcessorErrorData.eErrorType.GameServerFail, netResult.errorCode);

                    m_Result.InitFail(netResult.errorCode, errorData);

                    // 실패. 종료
                    break;
                }
            }
            else
            {
                BillingProcessorErrorData errorData
                    = BillingProcessorErrorData.Create(BillingProcessorErrorData.eErrorType.NetworkError, "NetworkError");

                m_Result.InitFail(errorData.errorCode, errorData);

                // 실패. 종료
                break;
            }
            //--

            //---------------------------------------------------------------------
            // 빌링 시스템 등록 데이터를 게임서버로 부터 전달 받음.
            //---------------------------------------------------------------------
            NetRecive.Packet_BillingRavenRegist registReciveData = netResult.GetReciveData<NetRecive.Packet_BillingRavenRegist>();
            // The nonce is the transaction key for the rest of the flow: it goes into the platform
            // data and into the later confirm or cancel request.
            long transactionID = registReciveData.Nonce;

            // 결제 처리 요청
            ResponseSyncReciver responseReciver = ResponseSyncReciver.MakeInstance();

            // Data is built before the nonce is attached; on other billing platforms it is used as
            // created, without registration fields.
            BillingPlatformData.PurchaseData data 
                = BillingPlatformFactory.instance.CreatePurchaseData(itemID);

            // Only the FenretoS360 platform receives the nonce and registration data. The
            // factory must return the FenretoS360 data type here, since the as-cast gives null
            // for any other type.
            if(BillingPlatform.instance is BillingPlatform_FenretoS360)
            {
                BillingPlatformData.FenretoS360.PurchaseData fenretoSData = data as BillingPlatformData.FenretoS360.PurchaseData;
                fenretoSData.transactionID = registReciveData.Nonce;

                // Fills the registration fields from the server reply before Purchase reads the
                // data.
                _UpdateBillRegistResultData(fenretoSData.billRegistResultData, registReciveData);
            }
            
            // The store purchase starts only after server registration succeeded, so every
            // transaction the store sees has a registered nonce.
            BillingPlatform.instance.Purchase(responseReciver.responseHandle, data);

            yield return StartCoroutine(responseReciver.WaitForRecive());

            ResponseResult result = responseReciver.result;

            // Destroyed before the result is branched on, so every outcome releases it.
            responseReciver.DestroyInstance();

            // 결제 실패 처리
            if (result.isSuccess == false)
            {
                BillingPlatformResponseResult.PurchaseFail failResult = result.GetResultData<BillingPlatformResponseResult.PurchaseFail>();

                BillingProcessorErrorData errorData
                    = BillingProcessorErrorData.Create(BillingProcessorErrorData.eErrorType.BillingSystemFail, failResult.errorCode.ToString());
                
                // Here the result code is the platform error code as text, which for an enum is
                // the member's name.
                m_Result.InitFail(failResult.errorCode.ToString(), errorData);

                // 빌링 플렛폼에서 already_purchased 를 받아서 오면 취소 하지 않는다. 웨이브시 2000 안 넘어 오게된다.
                if (failResult.errorCode != BillingPlatformDefines.eResponseError.BilingPlatform_ER_2000)
                {
                    //---------------------------------------------------------------------
                    // 게임 서버에 결재 실패 처리
                    //---------------------------------------------------------------------
                    yield return StartCoroutine(SendServerBillingCancel(transactionID));
                }

                // When a cancel ran and failed, m_Result now holds the cancel's failure rather
                // than the store failure; when the cancel succeeded, the store failure stays.
                break;
            }
            //--

            //---------------------------------------------------------------------
            // 게임 서버에 결재 처리 완료를 요청
            //---------------------------------------------------------------------
            NetQuery.Packet_BillingRavenConfirm queryConfirm = new NetQuery.Packet_BillingRavenConfirm();
            // Confirm is sent only after the store reported success, with the same nonce as the
            // registration.
            queryConfirm.Build(transactionID);

            netResult = new NetDispatcherResult();
            // A new result object, so nothing from the registration reply carries into the confirm
            // check.
            yield return StartCoroutine(NetDispatcher.instance.DispatchSync(queryConfirm, netResult, true));

            // 네트워크 체크
            if (netResult.isNetError == false)
            {
                if (netResult.isSuccess == false)
                {
                    // The error data holds the fixed text FailPurchase while the result code holds
                    // the server's code, so the two codes differ on this path.
                    BillingProcessorErrorData errorData
                        = BillingProcessorErrorData.Create(BillingProcessorErrorData.eErrorType.GameServerFail, "FailPurchase");

                    m_Result.InitFail(netResult.errorCode, errorData);

                    // 실패. 종료
                    break;
                }
            }
            else
            {
                BillingProcessorErrorData errorData
                    = BillingProcessorErrorData.Create(BillingProcessorErrorData.eErrorType.NetworkError, "NetworkError");

                m_Result.InitFail(errorData.errorCode, errorData);

                // 실패. 종료
                break;
            }
            //--

            // 지급될 코인양이 있다면 체크
            StorePayData payData = StorePayDataBase.instance.GetData(itemID);
            // The trophy count is read only after the server confirm succeeded, so it is logged
            // only for confirmed purchases.
            int getTrophy = payData.trophyCount;
            float payAmount = payData.GetPrice(StorePayDataBase.instance.priceCurrencyType);

            // 트로피 충전 로그 남기기.
            if (!(BillingPlatform.instance is BillingPlatform_Editor))
            {
                // Same log as the base class: current trophy count plus the grant, so 200 held and
                // 30 granted logs 230.
                Generic_HTTP_Log.TrophyCharge(
                    "001"
                    , itemID
                    , PlayerDataBase.instance.trophy + getTrophy
                    , getTrophy);
            }
            //

            m_Result.InitSuccess(null);

            break;
        }
    }

    /**
     * 선물하기 결제 처리
     */
    public override IEnumerator PurchaseSendPresent(string itemID, long targetUserSequence)
    {
        // Same three steps as PurchaseProcess, with the recipient's sequence number sent in the
        // registration and in the store data.
        m_Result = new ResponseResult();

        while (true)
        {
            //---------------------------------------------------------------------
            // 게임 서버 레이븐 등록 요청
            //---------------------------------------------------------------------
            NetQuery.Packet_BillingRavenRegist query = new NetQuery.Packet_BillingRavenRegist();
            // The recipient goes in as a long here but as a string to the store data below.
            query.BuildForSendPresent(itemID, targetUserSequence);

            NetDispatcherResult netResult = new NetDispatcherResult();
            yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult, true));

            // 네트워크 체크
            if (netResult.isNetError == false)
            {
                if (netResult.isSuccess == false)
                {
                    BillingProcessorErrorData errorData
                        = BillingProcessorErrorData.Create(BillingProcessorErrorData.eErrorType.GameServerFail, netResult.errorCode);

                    m_Result.InitFail(netResult.errorCode, errorData);

                    // 실패. 종료
                    break;
                }
            }
            else
            {
                BillingProcessorErrorData errorData
                    = BillingProcessorErrorData.Create(BillingProcessorErrorData.eErrorType.NetworkError, "NetworkError");

                m_Result.InitFail(errorData.errorCode, errorData);

                // 실패. 종료
                break;
            }
            //--

            //---------------------------------------------------------------------
            // 빌링 시스템 등록 데이터를 게임서버로 부터 전달 받음.
            //---------------------------------------------------------------------
            NetRecive.Packet_BillingRavenRegist registReciveData = netResult.GetReciveData<NetRecive.Packet_BillingRavenRegist>();
            // Same nonce use as in PurchaseProcess: store data first, then confirm or cancel.
            long transactionID = registReciveData.Nonce;

            // 결제 처리 요청
            ResponseSyncReciver responseReciver = ResponseSyncReciver.MakeInstance();

            BillingPlatformData.PurchaseSendPresentData data
                = BillingPlatformFactory.instance.CreatePurchaseSendPresentData(itemID, targetUserSequence.ToString());

            // The cast below needs the factory to hand back the FenretoS360 gift data type; any
            // other type makes fenretoSData null.
            if (BillingPlatform.instance is BillingPlatform_FenretoS360)
            {
                BillingPlatformData.FenretoS360.PurchaseSendPresentData fenretoSData = data as BillingPlatformData.FenretoS360.PurchaseSendPresentData;
                fenretoSData.transactionID = registReciveData.Nonce;

                // Same registration fields as the plain purchase, copied into the gift data.
                _UpdateBillRegistResultData(fenretoSData.billRegistResultData, registReciveData);
            }

            BillingPlatform.instance.PurchaseSendPresent(responseReciver.responseHandle, data);

            yield return StartCoroutine(responseReciver.WaitForRecive());

            ResponseResult result = responseReciver.result;

            responseReciver.DestroyInstance();

            // 결제 실패 처리
            if (result.isSuccess == false)
            {
                // A gift failure is read as PurchaseSendPresentFail rather than PurchaseFail and
                // handled like the plain purchase, including the cancel rule for ER_2000.
                BillingPlatformResponseResult.PurchaseSendPresentFail failResult = result.GetResultData<BillingPlatformResponseResult.PurchaseSendPresentFail>();

                BillingProcessorErrorData errorData
                    = BillingProcessorErrorData.Create(BillingProcessorErrorData.eErrorType.BillingSystemFail, failResult.errorCode.ToString());

                m_Result.InitFail(failResult.errorCode.ToString(), errorData);

                // 빌링 플렛폼에서 already_purchased 를 받아서 오면 취소 하지 않는다. 웨이브시 2000 안 넘어 오게된다.
                if (failResult.errorCode != BillingPlatformDefines.eResponseError.BilingPlatform_ER_2000)
                {
                    //---------------------------------------------------------------------
                    // 게임 서버에 결재 실패 처리
                    //---------------------------------------------------------------------
                    yield return StartCoroutine(SendServerBillingCancel(transactionID));
                }

                break;
            }
            //--

            //---------------------------------------------------------------------
            // 게임 서버에 결재 처리 완료를 요청
            //---------------------------------------------------------------------
            NetQuery.Packet_BillingRavenConfirm queryConfirm = new NetQuery.Packet_BillingRavenConfirm();
            queryConfirm.Build(transactionID);

            netResult = new NetDispatcherResult();
            // Confirm reuses the same packet type and nonce as a plain purchase; nothing
            // gift-specific is sent at this step.
            yield return StartCoroutine(NetDispatcher.instance.DispatchSync(queryConfirm, netResult, true));

            // 네트워크 체크
            if (netResult.isNetError == false)
            {
                if (netResult.isSuccess == false)
                {
                    BillingProcessorErrorData errorData
                        = BillingProcessorErrorData.Create(BillingProcessorErrorData.eErrorType.GameServerFail, "FailPurchase");

                    m_Result.InitFail(netResult.errorCode, errorData);

                    // 실패. 종료
                    break;
                }
            }
            else
            {
                BillingProcessorErrorData errorData
                    = BillingProcessorErrorData.Create(BillingProcessorErrorData.eErrorType.NetworkError, "NetworkError");

                m_Result.InitFail(errorData.errorCode, errorData);

                // 실패. 종료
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
                // The price goes to the log as a long, so any fraction is dropped: 9.99 is logged
                // as 9.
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

    /**
     * 게임 서버에 결재 서버 실패 처리
     */
    protected IEnumerator SendServerBillingCancel(long billingTransaction)
    {
        // Single pass like the callers: break ends it after one cancel request, whether that
        // request fails or not.
        while(true)
        {
            NetQuery.Packet_BillingRavenCancel query = new NetQuery.Packet_BillingRavenCancel();
            query.Build(billingTransaction);

            NetDispatcherResult netResult = new NetDispatcherResult();
            yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult, true));

            // 네트워크 체크
            if(netResult.isNetError == false)
            {
                if (netResult.isSuccess == false)
                {
                    BillingProcessorErrorData errorData
                        = BillingProcessorErrorData.Create(BillingProcessorErrorData.eErrorType.GameServerFail, netResult.errorCode);

                    // A failed cancel overwrites the caller's store failure with GameServerFail
                    // and the server's code.
                    m_Result.InitFail(netResult.errorCode, errorData);

                    // 실패. 종료
                    break;
                }
            }
            else
            {
                // A network error leaves both codes empty, unlike the purchase steps, which use
                // the text NetworkError.
                BillingProcessorErrorData errorData
                    = BillingProcessorErrorData.Create(BillingProcessorErrorData.eErrorType.NetworkError, string.Empty);

                m_Result.InitFail(string.Empty, errorData);

                // 실패. 종료
                break;
            }

            // Success leaves m_Result untouched, so the caller's store failure remains the
            // reported result.
            break;
        }
    }

    /**
     * 
     */
    private void _UpdateBillRegistResultData(BillingPlatformData.FenretoS360.BillRegistResultData billRegistResultData, NetRecive.Packet_BillingRavenRegist registRecivePacket)
    {
        // Copies the registration answer field by field into the platform's registration data;
        // fields not listed here keep their values.
        billRegistResultData.appID = registRecivePacket.applicationId;
        billRegistResultData.appKey = registRecivePacket.applicationKey;
        billRegistResultData.appName = registRecivePacket.applicationName;
        billRegistResultData.privateKey = registRecivePacket.privateKey;

        billRegistResultData.notifyURL = registRecivePacket.notifyUrl;

        billRegistResultData.resCode = registRecivePacket.resCode;
        // This transactionID comes from the packet's transactionId and is separate from the nonce
        // that the callers store in the purchase data's own transactionID.
        billRegistResultData.transactionID = registRecivePacket.transactionId;
        billRegistResultData.rate = registRecivePacket.rate;
    }

    //=========================================================================
}
