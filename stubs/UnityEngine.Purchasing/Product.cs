// Stand-in for Unity IAP (UnityEngine.Purchasing): the product and failure types the purchase callbacks take.
namespace UnityEngine.Purchasing
{
    public enum PurchaseFailureReason
    {
        DuplicateTransaction,
        ExistingPurchasePending,
        PaymentDeclined,
        ProductUnavailable,
        PurchasingUnavailable,
        SignatureInvalid,
        Unknown,
        UserCancelled
    }

    public class ProductDefinition
    {
        public string id { get; private set; }

        /// <summary>
        /// Takes only the id, whereas Unity IAP's definition also carries a product type.
        /// </summary>
        public ProductDefinition(string id)
        {
            this.id = id;
        }
    }

    public class Product
    {
        public ProductDefinition definition { get; private set; }

        public Product(string id)
        {
            definition = new ProductDefinition(id);
        }
    }
}
