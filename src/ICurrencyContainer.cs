public interface ICurrencyContainer
{
	/// <summary>
	/// Type uses CurrencyType, whose only value is Coins.
	/// </summary>
	CurrencyType Type           { get; set; }
	int          CurrencyAmount { get; set; }
}
