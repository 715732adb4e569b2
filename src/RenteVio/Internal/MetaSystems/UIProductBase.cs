/*
 * Pushes its serialized product into every IProductContainer<P> component on this object and its
 * children, inactive ones included. It does this at Start and, outside play mode, whenever the
 * inspector validates the component, so previews update while editing.
 */
namespace RenteVio.Internal.MetaSystems
{
    using UnityEngine;

    public class UIProductBase<P> : MonoBehaviour where P : IProduct
    {
        [SerializeField]
        private P productData;

        void Start()
        {
            RefreshProduct();
        }

        private void RefreshProduct()
        {
            foreach (var container in this.GetComponentsInChildren<IProductContainer<P>>(true))
            {
                container.Product = this.productData;
            }
        }

        private void OnValidate()
        {
            if (UnityEngine.Application.isPlaying == false)
            {
                this.RefreshProduct();
            }
        }
    }


}
