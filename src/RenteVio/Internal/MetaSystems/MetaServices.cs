/*
 * Holds the store and rewarded-video services in one asset loaded from Resources and wires them up
 * once per play session. Before the first scene loads the cached instance is cleared; after it
 * loads, Init loads the asset or creates an empty one and initialises it. Initialisation starts
 * the rewarded video, subscribes to store restores, initialises each subscription and, when
 * enabled, initialises the store and restores purchases. Restored ids are then applied to matching
 * product and subscription assets.
 */
using System.Linq;
using UnityEngine;

namespace RenteVio.Internal.MetaSystems
{
    /// <summary>
    /// Service that helps to perform store related actions like purchasing, reading products and more
    /// </summary>
    [CreateAssetMenu(fileName = "Meta Services", menuName = Constants.ToolPath + "/Meta Services")]
    public class MetaServices : ScriptableObject
    {
        [SerializeField]
        private MetaStoreService storeService = null;
        [SerializeField]
        private MetaRewardVideoService rewardVideoService = null;
        
        private static MetaServices _instance;
        /// <summary>
        /// Lazy accessor; if the asset is missing it stays null and every later access retries the
        /// load.
        /// </summary>
        private static MetaServices Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = Resources.Load<MetaServices>("MetaServices");
                }

                return _instance;
            }
        }
        
        [RuntimeInitializeOnLoadMethod (RuntimeInitializeLoadType.BeforeSceneLoad)]
        static void ResetInstance ( ) 
        {
            // Drops any instance cached from an earlier play session, so Init after scene load
            // works on a freshly loaded asset.
            _instance = null;
        }

        [RuntimeInitializeOnLoadMethod (RuntimeInitializeLoadType.AfterSceneLoad)]
        static void Init()
        {
            _instance = Resources.Load<MetaServices>("MetaServices");
            if (_instance == null)
            {
                // Ensure Meta Services Asset always exist
                _instance = CreateInstance<MetaServices>();
            }

            // A created fallback has no services; Initialize starts only the ones that are set.
            _instance.Initialize();
        }
        
        private void Initialize()
        {
            // Init Reward Video
            rewardVideoService?.RewardedVideo?.Initialize(null);

            if (storeService?.Store == null)
            {
                return;
            }

            // Subscribe to events from Meta Store Service before the restore below raises them
            storeService.Store.OnProductsRestored += OnStoreProductsRestored;
            foreach (var subscription in storeService.Subscriptions)
            {
                subscription.Initialize();
            }

            // Initialise runs first so IsInitialised is already true and OnInitialised listeners
            // have run before any restore event arrives.
            if (storeService.InitializeStoreWithServices)
            {
                // Initialize implementation
                storeService.Store.Initialise();

                // Refresh Purchases
                storeService.Store.RestorePurchases();
            }
        }

        private void OnDestroy()
        {
            if (storeService?.Store != null)
            {
                storeService.Store.OnProductsRestored -= OnStoreProductsRestored;
            }
        }

        private void OnStoreProductsRestored(string[] products)
        {
            if (products == null)
            {
                return;
            }

            for (int i = 0; i < products.Length; i++)
            {
                // Each restored id applies the first product and the first subscription with that
                // id; an id matching both applies both, and an id matching neither is skipped.
                var data = storeService.Products.FirstOrDefault(p => p.ProductId == products[i]);
                data?.Apply();
                
                var subscription = storeService.Subscriptions.FirstOrDefault(p => p.ProductId == products[i]);
                subscription?.Apply();
            }
        }

        /// <summary>
        /// Null only when no instance is cached and the Resources load finds no asset.
        /// </summary>
        public static MetaStoreService StoreService => Instance != null ? Instance.storeService : null;
        public static MetaRewardVideoService RewardVideoService => Instance != null ? Instance.rewardVideoService : null;
    }
}
