/*
 * Declares the native ad type and purchase contracts. A custom purchase reports its outcome as a
 * PurchaseResolutionType, a custom processor receives such purchases, and a default processor
 * supplies an Android public key, checks SKUs and receives completed results exposing
 * FinishPurchase.
 */
namespace GoogleMobileAds.Api
{
    public enum NativeAdType
    {
        CustomTemplate
    }

    public interface ICustomInAppPurchase
    {
        string ProductId
        {
            get;
        }
        void RecordResolution(PurchaseResolutionType resolution);
    }

    public interface ICustomInAppPurchaseProcessor
    {
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }

    public interface IDefaultInAppPurchaseProcessor
    {
        string AndroidPublicKey
        {
            get;
        }

        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        bool IsValidPurchase(string sku);
    }

    public interface IInAppPurchaseResult
    {
        string ProductId
        {
            get;
        }

        void FinishPurchase();
    }

    public enum PurchaseResolutionType
    {
        Failure,
        Success,
        Cancelled,
        InvalidProduct,
    }
}
