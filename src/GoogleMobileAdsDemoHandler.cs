/*
 * Implements the in-app purchase processor. A purchase is valid only when its SKU equals the one
 * listed test SKU, completed purchases are finished at once, and no Android public key is given.
 */
using GoogleMobileAds.Api;

public class GoogleMobileAdsDemoHandler : IDefaultInAppPurchaseProcessor {
  private readonly string[] validSkus = { "android.test.purchased" };

  public void ProcessCompletedInAppPurchase(IInAppPurchaseResult result) {
    result.FinishPurchase();
  }

  public bool IsValidPurchase(string sku) {
    foreach (string validSku in validSkus) {
      if (sku == validSku) {
        return true;
      }
    }

    return false;
  }

  public string AndroidPublicKey {
    get {
      return null;
    }
  }
}
