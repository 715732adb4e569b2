using System;
using System.Collections.Generic;
using RenteVio.Internal.Utilities;
using RenteVio.Internal.Utilities.Attributes;
using UnityEngine;

namespace RenteVio.Internal.MetaSystems
{
    [Serializable]
    public class MetaStoreService : IService
    {
        [SerializeField]
        private bool useDifferentStoreImplementationForEditor = false;
        
        [NornemexSerialized]
        [ConditionalHide(nameof(useDifferentStoreImplementationForEditor))]
        [SerializeReference]
        private IStoreImplementation _editorStoreImplementation = null;
        
        [NornemexSerialized]
        [SerializeReference]
        private IStoreImplementation _storeImplementation = null;

        [SerializeField]
        private List<StoreProductData> products = new List<StoreProductData>();
        [SerializeField]
        private List<SubscriptionData> subscriptions = new List<SubscriptionData>();

        [SerializeField] 
        private bool initializeStoreWithServices = false;

        public IStoreImplementation Store
        {
            get
            {
#if UNITY_EDITOR
                if (useDifferentStoreImplementationForEditor && _editorStoreImplementation != null)
                {
                    return _editorStoreImplementation;
                }
#endif
                return _storeImplementation;
            }
        }

        public IReadOnlyList<StoreProductData> Products => products;
        public IReadOnlyList<SubscriptionData> Subscriptions => subscriptions;
        public bool InitializeStoreWithServices => initializeStoreWithServices;
    }
}
