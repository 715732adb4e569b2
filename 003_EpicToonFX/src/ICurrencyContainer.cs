public interface ICurrencyContainer
{
	/// <summary>
	/// Type uses CurrencyType, whose only value is Gold.
	/// </summary>
	CurrencyType Type           { get; set; }
	int          CurrencyAmount { get; set; }
}
