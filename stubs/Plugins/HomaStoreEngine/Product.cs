// Stand-in for the Homa store engine (Homa.StoreEngine.RenteVio.Runtime): a store product made from its catalog
// definition, the product kinds, the engine's purchase errors and its subscription proration modes.
namespace Homa.StoreEngine.RenteVio.Runtime
{
    public class Product
    {
        public string productId;

        /// <summary>The id on this platform's store: Google Play here.</summary>
        public Product(Catalog.Product definition)
        {
            productId = definition.GooglePlayProductID;
        }
    }

    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription,
    }

    public class ProductSimpleDefinition
    {
        public ProductType type;
        public string id;
    }

    public enum Error
    {
        ERROR_STORE_GENERIC,
        ERROR_STORE_PRODUCT_NOT_FOUND,
        ERROR_PAYMENT_USER_CANCELED,
    }

    public static class HomaStore
    {
        /// <summary>Numbered as Google Play's proration modes, so a value casts to the store SDK's.</summary>
        public enum HomaStoreProrationMode
        {
            UnknownSubscriptionUpgradeDowngradePolicy = 0,
        }
    }
}
