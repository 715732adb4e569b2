namespace RenteVio.Internal.MetaSystems
{
	using Login;
	using UnityEngine;
	using UnityEngine.Events;
#if UNITY_IOS
	using UnityEngine.iOS;
#endif

	public class SubscriptionScreen: MonoBehaviour
	{
		private bool _initialized;
		private IStoreImplementation _storeImplementation;

		[SerializeField]
		private bool closeOnAwake = false;

		[SerializeField]
		private SubscriptionData subscriptionData;

		[SerializeField]
		private SubscriptionButton[] buttons;

		[SerializeField]
		private string privacyPolicyUrl;

		[SerializeField]
		private string termsAndConditionsUrl;

		[SerializeField]
		private UnityEvent onOpened;

		[SerializeField]
		private UnityEvent onClosed = new UnityEvent();

		public UnityEvent OnClosed => onClosed;

		/// <summary>
		/// Raised while the screen is shown, when a purchase of its subscription finishes unpaid.
		/// </summary>
		public UnityEvent OnPurchaseFailed { get; } = new UnityEvent();

		public void TransitionIn(bool immediate)
		{
			Client.Instance.MetaSystemsStore.StoreImplementation.OnPurchaseFinishedForProduct -= OnStorePurchaseFinished;
			Client.Instance.MetaSystemsStore.StoreImplementation.OnPurchaseFinishedForProduct += OnStorePurchaseFinished;
			gameObject.SetActive(true);
		}

		public void TransitionOut(bool immediate)
		{
			// The store may not be made yet when the screen starts hidden.
			var store = Client.Instance.MetaSystemsStore.StoreImplementation;
			if (store != null) store.OnPurchaseFinishedForProduct -= OnStorePurchaseFinished;
			gameObject.SetActive(false);
		}

		private void OnStorePurchaseFinished(string product)
		{
			if (subscriptionData.IsProductIdForSubscription(product) && !subscriptionData.IsPurchased)
				OnPurchaseFailed.Invoke();
		}
		
		/// <summary>
		/// Method to enable store window
		/// </summary>
		public void Open()
		{
			onOpened?.Invoke();
			gameObject.SetActive(true);
		}

		/// <summary>
		/// Method to disable store window
		/// </summary>
		public void Close()
		{
			onClosed?.Invoke();
			gameObject.SetActive(false);
			Client.Instance.SetInitialScreen(string.Empty);
		}

		/// <summary>
		/// Inits component with data and default states
		/// </summary>
		private void Awake()
		{
			subscriptionData.Initialized += OnDataInitialised;
			
			if (closeOnAwake)
			{
				Close();
			}
		}

		void Start()
		{
			if (subscriptionData.IsInitialized)
			{
				foreach (var button in buttons)
				{
					button.Initialize(subscriptionData);
				}
			}
		}

		/// <summary>
		/// Unsubscribes from data events
		/// </summary>
		private void OnDestroy()
		{
			subscriptionData.Initialized -= OnDataInitialised;
		}
		
		private void OnDataInitialised()
		{
			foreach (var button in buttons)
			{
				button.Initialize(subscriptionData);
			}
		}
		
		public void OpenPrivacyPolicy()
		{
			Application.OpenURL(privacyPolicyUrl);
		}

		public void OpenTermsAndConditions()
		{
			Application.OpenURL(termsAndConditionsUrl);
		}
	}
}
