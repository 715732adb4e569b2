using RenteVio.Internal.MetaSystems;

public class IAPManager
{
	private StoreProductData starterPackProduct;

	[Inject]
	public RemoteConfigOptions RemoteConfigOptions { get; set; }

	/// <summary>
	/// Both checks return false in every case, so callers always see nothing purchased.
	/// </summary>
	public bool IsStarterPackPurchased()
	{
		return false;
	}

	public bool IsSubscriptionActive()
	{
		return false;
	}
}
