/*
 * Base asset for every product: holds an inspector display name and icon and leaves Apply, which
 * the store code calls on restored or purchased products, to subclasses.
 */
using RenteVio.Internal.Utilities;
using RenteVio.Internal.Utilities.Attributes;
using UnityEngine;

namespace RenteVio.Internal.MetaSystems
{
    public abstract class ProductBase : ScriptableObject, IProduct
    {
        [Separator(Title = "Info")]
        [SerializeField]
        private string displayName = "";
        [SerializeField]
        [Preview]
        private Sprite icon = null;
        
        public string DisplayName => displayName;
        public Sprite Icon => icon;

        public abstract void Apply(object source = null);
    }
}
