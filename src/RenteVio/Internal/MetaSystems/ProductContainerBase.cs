using System;
using RenteVio.Internal.Utilities.Attributes;
using UnityEngine;

namespace RenteVio.Internal.MetaSystems
{
    /// <summary>
    /// Base class for UI objects that display the contents of an IProductContainer
    /// </summary>
    [AddComponentMenu("")]
    [RequireComponent(typeof(RectTransform))]
    public abstract class ProductContainerBase<P> : MonoBehaviour, IProductContainer<P>, IProductContainer where P : class, IProduct
    {
        public event Action onBeforeProductChanged;
        public event Action onProductChanged;
        
        [SerializeField]
        [ReadOnly]
        private P product = null;
        
        public P Product
        {
            get => product;
            // Every assignment, even of the same value, triggers OnProductChanged.
            set => SetProduct(value, true);
        }

        /// <summary>
        /// Changes the current product to diplay
        /// </summary>
        /// <param name="value"></param>
        /// <param name="handleStates">Whether the actual state will be displayed or not</param>
        protected void SetProduct(P value, bool handleStates)
        {
            // Stored after onBeforeProductChanged, so its listeners still see the old product.
            onBeforeProductChanged?.Invoke();
            product = value;
            OnProductChanged();
            onProductChanged?.Invoke();
        }

        protected virtual void Awake()
        {
            // In play mode the runtime hook runs; in edit mode the null-tolerant editor hook is
            // used instead.
            if (UnityEngine.Application.isPlaying)
            {
                OnProductChanged();
            }
            else
            {
                OnProductChangedInEditor(product);
            }
        }

        /// <summary>
        /// Virtual so subclasses can extend it; overrides must call base to keep the inspector
        /// preview.
        /// </summary>
        protected virtual void OnValidate()
        {
            if (UnityEngine.Application.isPlaying == false)
            {
                OnProductChangedInEditor(product);
            }
        }

        /// <summary>
        /// Logic when the product data changes
        /// </summary>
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
