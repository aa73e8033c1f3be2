namespace GoogleMobileAds.Api
{
    /// <summary>
    /// A class to allow users to implement their own in-app purchase functionality.
    /// Should be passed into ICustomInAppPurchaseProcessor.ProcessInAppPurchase.
    /// </summary>
    public interface ICustomInAppPurchase
    {
        /// <summary>
        /// Gets the purchase's product id.
        /// </summary>
        string ProductId { get; }

        /// <summary>
        /// Records the status of the resolution of the purchase by the
        /// IStoreController.
        /// </summary>
        /// <param name="resolution">Resolution.</param>
        void RecordResolution(PurchaseResolutionType resolution);
    }

    /// <summary>
    /// An interface that the client should implement to take care of their own
    /// in-app purchase process.
    /// </summary>
    /// <seealso cref=" GoogleMobileAds.Api.IDefaultInAppPurchaseProcessor"/>
    public interface ICustomInAppPurchaseProcessor
    {
        /// <summary>
        /// The implementation provided by the client.
        /// Valid products should record the result of the transaction with the
        /// ICustomInAppPurchase.RecordResolution method
        /// </summary>
        /// <param name="purchase">Purchase.</param>
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }

    /// <summary>
    /// An interface that the client implements to handle purchases
    /// completed through the default purchase flow.
    /// </summary>
    public interface IDefaultInAppPurchaseProcessor
    {
        /// <summary>
        /// Handles the result of a completed purchase.
        /// </summary>
        /// <param name="result">Result.</param>
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        /// <summary>
        /// Tells whether the given product is a valid purchase.
        /// </summary>
        /// <param name="sku">Sku.</param>
        bool IsValidPurchase(string sku);

        /// <summary>
        /// Gets the public key used to verify Android purchases.
        /// </summary>
        string AndroidPublicKey { get; }
    }

    /// <summary>
    /// The result of a completed in-app purchase.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// Gets the purchase's product id.
        /// </summary>
        string ProductId { get; }

        /// <summary>
        /// Finishes the purchase.
        /// </summary>
        void FinishPurchase();
    }

    /// <summary>
    /// Describes the type of native ad being created.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// The custom template native ad format.
        /// </summary>
        CustomTemplate=0 
    }

    /// <summary>
    /// Describes the purchase's attempted resolution.
    /// </summary>
    public enum PurchaseResolutionType
    {
        /// <summary>
        /// Describes the outcome where the purchase ended due to a technical error. 
        /// </summary>
        Failure = 0,

        /// <summary>
        /// Describes the outcome where the purchase successfully completed.
        /// </summary>
        Success = 1,

        /// <summary>
        /// Describes the outcome where the purchase was cancelled.
        /// </summary>
        Cancelled = 2,

        /// <summary>
        /// Describes the outcome where the purchase was for a product that
        /// is not registered with the StoreController.
        /// </summary>
        InvalidProduct = 3
    }
}
