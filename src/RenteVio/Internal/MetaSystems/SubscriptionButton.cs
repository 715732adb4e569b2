/*
 * Drives one subscription purchase button: its GameObject name picks which of SubscriptionData's
 * three ids it sells. Refresh shows or hides the button and fills the price into the label, and it
 * reruns whenever the data raises Purchased or Initialized. Buy attaches to store purchase events
 * only for the time a purchase is in flight, and the finish handler detaches them again.
 */
namespace RenteVio.Internal.MetaSystems
{
    using Login;
    using UnityEngine;
    using UnityEngine.UI;
    using TMPro;
    
	public class SubscriptionButton : MonoBehaviour
	{
		[SerializeField]
		private Button button;
 
		[SerializeField]
		private TMP_Text text;

		private SubscriptionData _data;
		/// <summary>
		/// Captured from the label at Initialize and used as a string.Format pattern, with the
		/// store's price string as its argument.
		/// </summary>
		private string _textFormat;

		public string ProductId
		{
			get
			{
				if(_data == null)
				{
					return null;
				}

				// Matched in order Weekly, Monthly, Annual against the object name, so
				// "MonthlyButton" yields MonthlySubscriptionId; a name with none of these gives
				// null.
				if(name.Contains("Weekly"))
				{
					return _data.WeeklySubscriptionId;
				}
				else if(name.Contains("Monthly"))
				{
					return _data.MonthlySubscriptionId;
				}
				else if(name.Contains("Annual"))
				{
					return _data.YearlySubscriptionId;
				}
				
				return null;
			}
		}

		private void OnDestroy()
		{
			if(_data != null)
			{
				_data.Purchased -= Refresh;
				_data.Initialized -= Refresh;
				Client.Instance.MetaSystemsStore.StoreImplementation.OnPurchaseInitiatedForProduct -= OnPurchaseInitiated;
				Client.Instance.MetaSystemsStore.StoreImplementation.OnPurchaseSuccessForProduct -= OnPurchaseSuccess;
				Client.Instance.MetaSystemsStore.StoreImplementation.OnPurchaseFinishedForProduct -= OnPurchaseFinished;
			}

			// Stops every coroutine on the shared dispatcher, not only ones this button started.
			if(UnityMainThreadDispatcher.Instance() != null)
			{
				UnityMainThreadDispatcher.Instance().StopAllCoroutines();
			}
		}

		public void Initialize(SubscriptionData data)
		{
			// Detaching from the previous data keeps Refresh from being registered twice when
			// Initialize is called again.
			if(_data != null)
			{
				_data.Purchased -= Refresh;
				_data.Initialized -= Refresh;
			}
			_data = data;
			_textFormat = text.text;
			// Clearing listeners first leaves exactly one Buy handler after repeated Initialize
			// calls.
			button.onClick.RemoveAllListeners();
			button.onClick.AddListener(Buy);
			_data.Purchased += Refresh;
			_data.Initialized += Refresh;
			Refresh();
		}

		/// <summary>
		/// Called to place the purchase.
		/// </summary>
		public void Buy()
		{
			// The button stays disabled until a finish or success event arrives. The handlers do
			// not check the product id, so any product's event re-enables it.
			button.interactable = false;
			Client.Instance.MetaSystemsStore.StoreImplementation.OnPurchaseInitiatedForProduct += OnPurchaseInitiated;
			Client.Instance.MetaSystemsStore.StoreImplementation.OnPurchaseSuccessForProduct += OnPurchaseSuccess;
			Client.Instance.MetaSystemsStore.StoreImplementation.OnPurchaseFinishedForProduct += OnPurchaseFinished;
			Client.Instance.MetaSystemsStore.StoreImplementation.PurchaseProduct(ProductId);
		}

		/// <summary>
		/// Called when a purchase has begun
		/// </summary>
		private void OnPurchaseInitiated(string product)
		{
		}

		private void OnPurchaseSuccess(string product)
		{
			// Success runs the same cleanup as a finished purchase.
			OnPurchaseFinished(product);
		}

		/// <summary>
		/// Called when a purchase finished
		/// </summary>
		private void OnPurchaseFinished(string product)
		{
			button.interactable = true;
			Client.Instance.MetaSystemsStore.StoreImplementation.OnPurchaseInitiatedForProduct -= OnPurchaseInitiated;
			Client.Instance.MetaSystemsStore.StoreImplementation.OnPurchaseSuccessForProduct -= OnPurchaseSuccess;
			Client.Instance.MetaSystemsStore.StoreImplementation.OnPurchaseFinishedForProduct -= OnPurchaseFinished;
		}

		private void Refresh()
		{
			var location = Client.Instance.GeoLocationManager.GetLocation();
			bool geoLocationAvailable = location != null;
			// The button is shown only when a location is known and the store allows buying this
			// id.
			button.gameObject.SetActive(geoLocationAvailable && Client.Instance.MetaSystemsStore.StoreImplementation.CanBuySubscription(ProductId));
			// Both checks read the store's IsInitialised flag. Until the store is ready, the label
			// keeps its unformatted text.
			if(_data.IsInitialized && Client.Instance.MetaSystemsStore.StoreImplementation.IsInitialised)
			{
				text.text = string.Format(
					_textFormat,
					Client.Instance.MetaSystemsStore.StoreImplementation.GetProductPriceString(ProductId));
			}
		}
	}
}
