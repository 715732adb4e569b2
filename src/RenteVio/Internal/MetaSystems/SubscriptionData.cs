/*
 * Stores the store ids for the weekly, monthly and yearly subscription periods and answers
 * ownership questions by asking the client's store implementation about each id. After Initialize,
 * it relays store initialisation as Initialized. It also relays successful purchases of its own
 * ids as Purchased, which SubscriptionButton listens to. Apply raises Purchased directly, so
 * listeners refresh the same way they do after a purchase.
 */
namespace RenteVio.Internal.MetaSystems
{
	using Login;
	using UnityEngine;
	using System;
	using System.Linq;

	[CreateAssetMenu(fileName = "SubscriptionData", menuName = Constants.ToolPath + "/SubscriptionData")]
	public class SubscriptionData : ScriptableObject
	{
		/// <summary>
		/// Set on the first Initialize and never cleared in this class, so only that first call
		/// subscribes to store events.
		/// </summary>
		private bool _isInitializing;

		[SerializeField]
		private string weeklySubscriptionId;

		[SerializeField]
		private string monthlySubscriptionId;

		[SerializeField]
		private string yearlySubscriptionId;

		public string WeeklySubscriptionId => weeklySubscriptionId;
		public string MonthlySubscriptionId => monthlySubscriptionId;
		public string YearlySubscriptionId => yearlySubscriptionId;

		/// <summary>
		/// The id of the period the store reports owned (a restore answers with it); null when none is.
		/// </summary>
		public string ProductId => new[] { weeklySubscriptionId, monthlySubscriptionId, yearlySubscriptionId }
			.FirstOrDefault(id => id != null && (Client.Instance.MetaSystemsStore.StoreImplementation.IsSubscriptionActive(id)
				|| Client.Instance.MetaSystemsStore.StoreImplementation.IsProductPurchased(id)));
		
		public bool IsInitialized => Client.Instance.MetaSystemsStore.StoreImplementation.IsInitialised;

		public bool IsPurchased
		{
			get
			{
				// True when any of the three ids is an active subscription or a purchased product.
				// Active-subscription checks run first and short-circuit the rest.
				return Client.Instance.MetaSystemsStore.StoreImplementation.IsSubscriptionActive(weeklySubscriptionId)
					|| Client.Instance.MetaSystemsStore.StoreImplementation.IsSubscriptionActive(monthlySubscriptionId)
					|| Client.Instance.MetaSystemsStore.StoreImplementation.IsSubscriptionActive(yearlySubscriptionId)
					|| Client.Instance.MetaSystemsStore.StoreImplementation.IsProductPurchased(weeklySubscriptionId)
					|| Client.Instance.MetaSystemsStore.StoreImplementation.IsProductPurchased(monthlySubscriptionId)
					|| Client.Instance.MetaSystemsStore.StoreImplementation.IsProductPurchased(yearlySubscriptionId);
			}
		}

		public event Action Initialized;

		public event Action Purchased;

		/// <summary>
		/// Applies an owned (restored) subscription: its listeners refresh as after a purchase.
		/// </summary>
		public void Apply()
		{
			Purchased?.Invoke();
		}

		/// <summary>
		/// Initialized and Purchased are only relayed from the store after this has been called.
		/// </summary>
		public void Initialize()
		{
			if(!_isInitializing)
			{
				_isInitializing = true;
				Client.Instance.MetaSystemsStore.StoreImplementation.OnInitialised += OnStoreInitialised;
				Client.Instance.MetaSystemsStore.StoreImplementation.OnPurchaseSuccessForProduct += OnPurchased;
			}
		}

		/// <summary>
		/// Method to check if the ID provided belongs to this subscription
		/// </summary>
		public bool IsProductIdForSubscription(string product)
		{
			return product == weeklySubscriptionId ||
				product == monthlySubscriptionId ||
				product == yearlySubscriptionId;
		}

		private void OnDisable()
		{
			// Detaches the same handlers Initialize attached.
			Client.Instance.MetaSystemsStore.StoreImplementation.OnInitialised -= OnStoreInitialised;
			Client.Instance.MetaSystemsStore.StoreImplementation.OnPurchaseSuccessForProduct -= OnPurchased;
		}

		private void OnStoreInitialised()
		{
			Initialized?.Invoke();
		}

		private void OnPurchased(string product)
		{
			// Store success events for ids outside this asset are ignored.
			if(IsProductIdForSubscription(product))
			{
				Purchased?.Invoke();
			}
		}
	}
}
