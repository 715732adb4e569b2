/*
 * Product asset keyed by a store id; its purchased state, buyability, name and price are never
 * stored but read on each access from the current store implementation through MetaServices.
 */
using RenteVio.Internal.Utilities.Attributes;
using UnityEngine;

namespace RenteVio.Internal.MetaSystems
{
    public abstract class StoreProductData : ProductBase
    {
        [SerializeField]
        private string productId = "";
        public string ProductId => productId;

        public bool IsPurchased => MetaServices.StoreService.Store.IsProductPurchased(ProductId);

        public bool CanBeBought => MetaServices.StoreService.Store.CanBuyProduct(ProductId);
        
        public string ProductName => MetaServices.StoreService.Store.GetProductName(ProductId);
        
        public string ProductPriceString => MetaServices.StoreService.Store.GetProductPriceString(ProductId);
    }
}
