using RenteVio.Internal.Utilities.Attributes;
using UnityEngine;

namespace RenteVio.Internal.MetaSystems
{
    public abstract class ProductContainerBase<P> : MonoBehaviour, IProductContainer<P>, IProductContainer where P : class, IProduct
    {
        [SerializeField]
        [ReadOnly]
        private P product = null;
        
        public P Product
        {
            get => product;
            // Every assignment, even of the same value, triggers OnProductChanged.
            set
            {
                product = value;
                OnProductChanged();
            }
        }

        protected virtual void OnProductChanged()
        { }

        /// <summary>
        /// Edit-mode only; in play mode the product is left untouched.
        /// </summary>
        protected virtual void OnProductChangedInEditor(P productData)
        {
            if (Application.isPlaying)
            {
                return;
            }
            
            Product = productData;
        }
        
        /// <summary>
        /// The cast throws InvalidCastException when the value is an IProduct that is not a P.
        /// </summary>
        public IProduct ProductRaw { get => Product; set => Product = (P)value; }
    }
}
