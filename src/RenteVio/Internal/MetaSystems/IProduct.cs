namespace RenteVio.Internal.MetaSystems
{
    using UnityEngine;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Represents a product that can be sold in a store
    /// </summary>
    public interface IProduct
    {
        /// <summary>
        /// Shown by name labels in the store UI.
        /// </summary>
        string DisplayName { get; }
		Sprite Icon { get; }

        /// <summary>
        /// Apply product state to game. Implement logic here (e.g. unlock url)
        /// </summary>
        /// <param name="source">Object that triggered the product application (e.g: Store, Social media). Left null by default</param>
        void Apply([Optional]object source);
    }
}
