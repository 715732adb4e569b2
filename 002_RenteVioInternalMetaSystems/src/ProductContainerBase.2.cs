using System;
using UnityEngine;

namespace RenteVio.Internal.MetaSystems
{
    /// <summary>
    /// Base class for UI objects that display the contents of an IProductContainer
    /// </summary>
    [AddComponentMenu("")]
    [RequireComponent(typeof(RectTransform))]
    public abstract class ProductContainerBase<P> : MonoBehaviour, IProductContainer<P>
        where P : IProduct
    {
        public event Action onBeforeProductChanged;
        public event Action onProductChanged;
        
        /// <summary>
        /// Raw product
        /// </summary>
        public IProduct ProductRaw
        {
            get => this.Product;
            // Cast throws InvalidCastException if the assigned product is not a P.
            set => Product = (P)value;
        }

        /// <summary>
        /// Current product in use
        /// </summary>
        public P Product
        {
            get => product;
            // Every assignment notifies listeners, even when the same product is assigned again.
            set => SetProduct(value, true);
        }

        [SerializeField]
        private P product;

        /// <summary>
        /// Changes the current product to diplay
        /// </summary>
        /// <param name="value"></param>
        /// <param name="handleStates">Whether the actual state will be displayed or not</param>
        protected void SetProduct(P value, bool handleStates)
        {
            // Stored before onBeforeProductChanged, so listeners already see the new product.
            product = value;
            onBeforeProductChanged?.Invoke();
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
        protected abstract void OnProductChanged();
        /// <summary>
        /// Logic when the product changes only in editor
        /// (called in ExecuteAlways methods)
        /// </summary>
        protected abstract void OnProductChangedInEditor(P productData);
    }
}
