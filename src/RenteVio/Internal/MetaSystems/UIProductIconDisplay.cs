/*
 * Shows the held product's icon in an Image. The editor path tolerates a null product and clears
 * the sprite, while the runtime path reads Product.Icon directly.
 */
using UnityEngine;
using UnityEngine.UI;
namespace RenteVio.Internal.MetaSystems
{
    public class UIProductIconDisplay: ProductContainerBase<ProductBase>
    {
        [SerializeField]
        private Image image;
        
        protected override void OnProductChanged()
        {
            this.image.sprite = this.Product.Icon;
        }

        protected override void OnProductChangedInEditor(ProductBase productData)
        {
            this.image.sprite = productData?.Icon;
        }
    }
}
