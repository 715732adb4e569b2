/*
 * Sets which items the player model wears: the weapon object matching the current weapon, and
 * either the flag or the default item on the back.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerCharacterUI : MonoBehaviour {

    [Header("References")]
    [SerializeField] private Transform wearingObjects = null;
    [SerializeField] private List<WeaponObjectInfo> weaponObjects = new List<WeaponObjectInfo>();
    [SerializeField] private GameObject defaultBackItem = null;
    [SerializeField] private GameObject flagBackItem = null;

    [System.Serializable]
    private class WeaponObjectInfo {
        public string Id;
        public GameObject Object;
    }

    public void UpdateLook(int currentLevel, string currentWeaponId, bool withFlag) {
        // A null or empty id hides the whole wearingObjects group. Otherwise each listed weapon
        // object is on only when its Id matches, so an unknown id leaves all of them off.
        if (currentWeaponId != null && currentWeaponId != string.Empty) {
            wearingObjects.gameObject.SetActive(true);
            foreach (WeaponObjectInfo weaponObjectInfo in weaponObjects) {
                weaponObjectInfo.Object.SetActive(weaponObjectInfo.Id == currentWeaponId);
            }
        } else {
            wearingObjects.gameObject.SetActive(false);
        }

        defaultBackItem.SetActive(!withFlag);
        flagBackItem.SetActive(withFlag);
    }
}
