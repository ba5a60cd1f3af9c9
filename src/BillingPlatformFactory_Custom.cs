/*
 * Factory overrides that give the billing layer an editor billing platform and request objects
 * filled only with the caller's item code, plus the receiving account sequence for gifts.
 * Initialize data comes back with its default fields.
 */
using UnityEngine;

public class BillingPlatformFactory_Custom : BillingPlatformFactory
{
    public BillingPlatformFactory_Custom() : base() { }

    public override BillingPlatform CreatePlatform() { return new BillingPlatform_Editor(); }

    public override BillingPlatformData.InitializeData CreateInitializeData()
    {
        return new BillingPlatformData.InitializeData();
    }

    public override BillingPlatformData.PurchaseData CreatePurchaseData(string itemCode)
    {
        BillingPlatformData.PurchaseData data = null;

        data = new BillingPlatformData.PurchaseData();
        data.itemData.itemCode = itemCode;

        return data;
    }

    public override BillingPlatformData.PurchaseSendPresentData CreatePurchaseSendPresentData(
        string itemCode,
        string targetSequence)
    {
        BillingPlatformData.PurchaseSendPresentData data = null;

        data = new BillingPlatformData.PurchaseSendPresentData();
        data.itemData.itemCode = itemCode;
        // targetSequence is stored as given, with no null or empty check here.
        data.reciveAcountSeq = targetSequence;

        return data;
    }
}
