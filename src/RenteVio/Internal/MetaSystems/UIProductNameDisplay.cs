/*
 * Shows the held product's display name in a TextMeshPro label. The editor path tolerates a null
 * product and empties the text, while the runtime path reads Product directly.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace RenteVio.Internal.MetaSystems
{
    public class UIProductNameDisplay: ProductContainerBase<ProductBase>
    {
        [SerializeField]
        private TextMeshProUGUI text;
        
        protected override void OnProductChanged()
        {
            this.text.text = this.Product.DisplayName;
        }

        protected override void OnProductChangedInEditor(ProductBase productData)
        {
            this.text.text = productData?.DisplayName;
        }
    }
}
