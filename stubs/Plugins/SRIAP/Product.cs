// Stand-in for StompyRobot's SRIAP Google Play store (StompyRobot.SRIAP.Store.GooglePlay): a product as the store
// describes it, its id and its values.
using System.Collections.Generic;

namespace StompyRobot.SRIAP.Store.GooglePlay
{
    public class Product
    {
        public readonly string storeId;
        public readonly Dictionary<string, string> values;

        public Product(string storeId, Dictionary<string, string> values, string receipt)
        {
            this.storeId = storeId;
            this.values = values;
        }
    }
}
