// Stand-in for Unity IAP's codeless IAPButton: a pack's button asks the store, and this store (there is none on this machine) answers every purchase unpaid, on the next frame.
using UnityEngine.Events;

namespace UnityEngine.Purchasing
{
    public class IAPButton : MonoBehaviour
    {
        public class OnPurchaseCompletedEvent : UnityEvent<Product> { }

        public class OnPurchaseFailedEvent : UnityEvent<Product, PurchaseFailureReason> { }

        public string productId;
        public OnPurchaseCompletedEvent onPurchaseComplete = new OnPurchaseCompletedEvent();
        public OnPurchaseFailedEvent onPurchaseFailed = new OnPurchaseFailedEvent();

        public void PurchaseProduct()
        {
            var product = new Product(productId);
            Engine.Schedule(0, () => onPurchaseFailed.Invoke(product, PurchaseFailureReason.PurchasingUnavailable));
        }
    }
}
