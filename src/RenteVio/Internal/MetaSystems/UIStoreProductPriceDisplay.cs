/*
 * Shows the assigned store product's price string in a TextMeshPro text, rewriting it whenever the
 * product changes.
 */
using TMPro;
using UnityEngine;

namespace RenteVio.Internal.MetaSystems
{
    public class UIStoreProductPriceDisplay : ProductContainerBase<StoreProductData>
    {
        [SerializeField]
        private TextMeshProUGUI text = null;
        
        protected override void OnProductChanged()
        {
            if (text == null)
            {
                return;
            }

            // Placeholder is shown while no product is set or the store is not initialised.
            if (Product == null || !MetaServices.StoreService.Store.IsInitialised)
            {
                text.text = "--.--";
                return;
            }
            
            text.SetText(Product.ProductPriceString);
        }
    }
}
