// Stand-in for the Login client SDK (namespace Login): the client singleton with its store access and geolocation,
// only the members the game calls. Its store is MetaServices' store (the same object), not a second one.
using System.Globalization;
using RenteVio.Internal.MetaSystems;
using UnityEngine;

namespace Login
{
    public class Client
    {
        public static Client Instance { get; } = new Client();

        public MetaSystemsStore MetaSystemsStore { get; } = new MetaSystemsStore();

        public GeoLocationManager GeoLocationManager { get; } = new GeoLocationManager();

        /// <summary>The screen the client opens with on its next start ("" = the default one).</summary>
        public void SetInitialScreen(string screen)
        {
            Debug.Log("Client: initial screen set to '" + screen + "'");
        }
    }

    public class MetaSystemsStore
    {
        /// <summary>The store the meta services run.</summary>
        public IStoreImplementation StoreImplementation => MetaServices.StoreService?.Store;
    }

    public class GeoLocationManager
    {
        /// <summary>The device's region code; null when the device reports none.</summary>
        public string GetLocation()
        {
            var region = RegionInfo.CurrentRegion;
            return string.IsNullOrEmpty(region?.TwoLetterISORegionName) ? null : region.TwoLetterISORegionName;
        }
    }
}
