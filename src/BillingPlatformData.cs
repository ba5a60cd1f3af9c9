/// <summary>
/// Two interfaces split billing into requests and replies: each request method takes a
/// ResponseHandle.Handle plus a BillingPlatformData parameter, and the second interface declares
/// one _Response method per request, each receiving a ResponseResult.
/// </summary>
public interface IBillingPlatform
{
    #region function

    void Initialize(ResponseHandle.Handle handle, BillingPlatformData.InitializeData param);

    void Purchase(ResponseHandle.Handle handle, BillingPlatformData.PurchaseData param);

    void PurchaseSendPresent(ResponseHandle.Handle handle, BillingPlatformData.PurchaseSendPresentData param);

    #endregion

} // end interface IBillingPlatform

public interface IBillingPlatformResponse
{
    #region function

    void Initialize_Response(ResponseResult result);

    void Purchase_Response(ResponseResult result);

    void PurchaseSendPresent_Response(ResponseResult result);

    #endregion
} // end interface IBillingPlatformResponse
