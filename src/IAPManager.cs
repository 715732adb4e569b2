using System.Linq;
using RenteVio.Internal.MetaSystems;
using strange.extensions.signal.impl;

/// <summary>
/// The game's view of in-app purchases, answered from the store that MetaServices holds: what is
/// owned, and the outcome of each purchase as signals.
/// </summary>
public class IAPManager
{
	/// <summary>
	/// Product id of an upgrade's pack: the upgrade's id and the pack's number, e.g. "min_damage_pack2".
	/// </summary>
	private const string UpgradePackIdFormat = "{0}_pack{1}";

	private StoreProductData starterPackProduct;

	/// <summary>
	/// The product a purchase succeeded for since the last purchase began; null when none did.
	/// </summary>
	private string succeededProductId;

	private IStoreImplementation listenedStore;

	/// <summary>
	/// The one the game made (it is bound as a single instance); set once it listens to the store.
	/// </summary>
	public static IAPManager Instance { get; private set; }

	[Inject]
	public RemoteConfigOptions RemoteConfigOptions { get; set; }

	[Inject]
	public EventsManager EventsManager { get; set; }

	/// <summary>
	/// Dispatched when a purchase of any product succeeds, then OnPurchaseProcessed once it is
	/// reported.
	/// </summary>
	public Signal OnPurchaseSucceed { get; } = new Signal();

	public Signal OnPurchaseProcessed { get; } = new Signal();

	/// <summary>
	/// Dispatched when a purchase ends without success (refused, unpaid or cancelled).
	/// </summary>
	public Signal OnPurchaseFailed { get; } = new Signal();

	/// <summary>
	/// True once the store has answered its first restore, so what the player owns is known.
	/// </summary>
	public bool IsFirstPurchaseAcquired { get; private set; }

	private static IStoreImplementation Store => MetaServices.StoreService?.Store;

	/// <summary>
	/// Listens to the store's purchases; a manager made earlier stops listening.
	/// </summary>
	[PostConstruct]
	public void Init()
	{
		if (Instance != null)
		{
			Instance.RemoveStoreEvents();
		}

		Instance = this;
		listenedStore = Store;
		if (listenedStore == null)
		{
			return;
		}

		listenedStore.OnPurchaseInitiatedForProduct += ProcessPurchaseInitiated;
		listenedStore.OnPurchaseSuccessForProduct += ProcessPurchaseSucceed;
		listenedStore.OnPurchaseFinishedForProduct += ProcessPurchaseFinished;
		listenedStore.OnProductsRestored += ProcessProductsRestored;
	}

	/// <summary>
	/// The starter pack is the store product whose id RemoteConfigOptions names.
	/// </summary>
	public bool IsStarterPackPurchased()
	{
		if (starterPackProduct == null && MetaServices.StoreService != null)
		{
			starterPackProduct = MetaServices.StoreService.Products
				.FirstOrDefault(product => product.ProductId == RemoteConfigOptions.StarterPackProductId);
		}

		return starterPackProduct != null && Store != null && starterPackProduct.IsPurchased;
	}

	/// <summary>
	/// True while the store reports any period of the game's subscription active or bought.
	/// </summary>
	public bool IsSubscriptionActive()
	{
		return Store != null && RemoteConfigOptions.SubscriptionData != null && RemoteConfigOptions.SubscriptionData.IsPurchased;
	}

	/// <summary>
	/// Whether the upgrade with this product id has been bought.
	/// </summary>
	public bool PurchaseUpgradeExist(string upgradeId)
	{
		return IsProductPurchased(upgradeId);
	}

	public bool PurchasePack1Exist(string upgradeId)
	{
		return IsProductPurchased(string.Format(UpgradePackIdFormat, upgradeId, 1));
	}

	public bool PurchasePack2Exist(string upgradeId)
	{
		return IsProductPurchased(string.Format(UpgradePackIdFormat, upgradeId, 2));
	}

	public bool PurchasePack3Exist(string upgradeId)
	{
		return IsProductPurchased(string.Format(UpgradePackIdFormat, upgradeId, 3));
	}

	/// <summary>
	/// Whether an in-app upgrade changes what the currency spawners give: the received-coins upgrade
	/// has been bought.
	/// </summary>
	public bool IsUsedBySpawner()
	{
		return PurchaseUpgradeExist(ProductConst.RECEIVED_COINS_ID);
	}

	private bool IsProductPurchased(string productId)
	{
		return Store != null && Store.IsProductPurchased(productId);
	}

	private void ProcessProductsRestored(string[] productIds)
	{
		IsFirstPurchaseAcquired = true;
	}

	private void ProcessPurchaseInitiated(string productId)
	{
		succeededProductId = null;
	}

	private void ProcessPurchaseSucceed(string productId)
	{
		succeededProductId = productId;

		if (RemoteConfigOptions.SubscriptionData != null && RemoteConfigOptions.SubscriptionData.IsProductIdForSubscription(productId))
		{
			EventsManager.LogSubscriptionBuy();
		}
		else
		{
			EventsManager.LogIAPBuy();
		}

		OnPurchaseSucceed.Dispatch();
		OnPurchaseProcessed.Dispatch();
	}

	/// <summary>
	/// A purchase that finishes with no success for its product has failed.
	/// </summary>
	private void ProcessPurchaseFinished(string productId)
	{
		if (succeededProductId != productId)
		{
			OnPurchaseFailed.Dispatch();
		}
	}

	private void RemoveStoreEvents()
	{
		if (listenedStore == null)
		{
			return;
		}

		listenedStore.OnPurchaseInitiatedForProduct -= ProcessPurchaseInitiated;
		listenedStore.OnPurchaseSuccessForProduct -= ProcessPurchaseSucceed;
		listenedStore.OnPurchaseFinishedForProduct -= ProcessPurchaseFinished;
		listenedStore.OnProductsRestored -= ProcessProductsRestored;
	}
}
