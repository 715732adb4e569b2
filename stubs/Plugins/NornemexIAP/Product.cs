// Stand-in for the Nornemex Belly in-app purchase SDK (NornemexBelly.IAP): a product as the store lists it, and the
// shop's settings entry for it. Only the members the game's store adapter calls, plus what the host fills in.
using System.Collections.Generic;

namespace NornemexBelly.IAP
{
    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription
    }

    /// <summary>A product as the store answers for it: id, title and localised price.</summary>
    public class Product
    {
        public string productId;
        public string displayName;
        public string price;
    }

    /// <summary>An entry of the shop's settings (the SDK's settings asset lists the products a game sells).</summary>
    public class ShopItem
    {
        public string ProductId;
        public ProductType Type;
        public string Title;
        public string Price;
        public List<string> Tags = new List<string>();
    }
}
