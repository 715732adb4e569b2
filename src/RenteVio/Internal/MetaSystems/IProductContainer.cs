namespace RenteVio.Internal.MetaSystems
{
    /// <summary>
    /// Represents an object that's allowed to hold a product reference
    /// </summary>
    public interface IProductContainer
    {
        /// <summary>
        /// Current product held by this entity
        /// </summary>
        IProduct ProductRaw { get; set; }
    }

    /// <summary>
    /// Represents an object that's allowed to hold a product reference
    /// </summary>
    public interface IProductContainer<P>:
        IProductContainer
        where P: IProduct
    {
        /// <summary>
        /// Current product held by this entity
        /// </summary>
        P Product { get; set; }
    }
}
