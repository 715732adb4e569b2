// Stand-in for the Homa store engine (Homa.StoreEngine.RenteVio.Runtime): the catalog's product definition,
// with its store ids, type and metadata, as a scene or catalog asset would hold them.
using System;

namespace Homa.StoreEngine.RenteVio.Runtime
{
    [Serializable]
    public class Catalog
    {
        [Serializable]
        public class Product
        {
            public enum ProductType
            {
                Consumable,
                NonConsumable,
                Subscription,
            }

            public string IOSProductID;
            public string GooglePlayProductID;
            public ProductType Type;
            public ProductMetadata Metadata = new ProductMetadata();
        }

        [Serializable]
        public class ProductMetadata
        {
            /// <summary>A non-consumable that is not earned for good (fetched like a consumable).</summary>
            public bool NonEarnableProduct;
            public TimeLimit TimeLimitedDays = new TimeLimit();
        }

        [Serializable]
        public class TimeLimit
        {
            public bool isActive;
        }
    }
}
