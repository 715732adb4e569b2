// Stand-in for the Homa Belly SDK (internal storage): key-value flags kept in PlayerPrefs.
using UnityEngine;

namespace RenteVio.HomaBelly
{
    public static class HomaBellyInternal
    {
        public static class Storage
        {
            public static void SetBool(string key, bool value)
            {
                PlayerPrefs.SetInt(key, value ? 1 : 0);
                PlayerPrefs.Save();
            }
        }
    }
}
