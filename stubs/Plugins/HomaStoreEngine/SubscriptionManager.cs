// Stand-in for the Homa store engine (Homa.StoreEngine.RenteVio.Runtime): reads a subscription's details from a
// store product's values.
using System.Collections.Generic;

namespace Homa.StoreEngine.RenteVio.Runtime
{
    public class SubscriptionManager
    {
        private readonly StompyRobot.SRIAP.Store.GooglePlay.Product product;

        public SubscriptionManager(StompyRobot.SRIAP.Store.GooglePlay.Product product, string introJson)
        {
            this.product = product;
        }

        public SubscriptionInfo getSubscriptionInfo()
        {
            return new SubscriptionInfo(product.storeId, new Dictionary<string, string>(product.values));
        }
    }

    public class SubscriptionInfo
    {
        private readonly string storeId;
        private readonly Dictionary<string, string> values;

        public SubscriptionInfo(string storeId, Dictionary<string, string> values)
        {
            this.storeId = storeId;
            this.values = values;
        }
    }
}
