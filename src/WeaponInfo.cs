/*
 * A weapon data asset, creatable from the editor's asset menu. It holds an id, unlock data,
 * per-level stats, visuals and base shooting values. UpdateDPSes fills the debug list with one
 * value per level: that level's damage stat times the average bullet amount and average fire rate
 * taken across all levels.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[CreateAssetMenu(fileName = "New_WeaponInfo", menuName = "FFA/Weapon")]
public class WeaponInfo : ScriptableObject
{
	[Header("Parameters")]
	public string Id;
	public int index;
	public int UnlockLevel;
	public bool isUnlocked;
	public List<WeaponLevelInfo> Levels;

	[Header("Visual")] 
	public Sprite Icon;

	[Header("Model")] 
	public WeaponType WeaponType;
	public BulletType BulletType;
	public ShootFxType ShootFxType;
	public int ParentTransformIndex;

	[Header("Shooting")]
	public float damage;
	public float speed;
	public float recovery;

	[Header("Debug Values"), SerializeField] private List<float> levelDPSes;

	/// <summary>
	/// The entry of a level given as text, e.g. "3" gives Levels[3].
	/// </summary>
	public WeaponLevelInfo GetLevelInfo(string level)
	{
		// int.Parse throws on non-numeric text, and the indexer throws past the end of the list;
		// "0" is the first entry.
		return Levels[int.Parse(level)];
	}

	public void UpdateDPSes()
	{
		List<WeaponStatInfo> fireRates = new List<WeaponStatInfo>();
		if (Levels != null)
		{
			for (int iLevel = 0; iLevel < Levels.Count; iLevel++)
			{
				WeaponLevelInfo currentLevel = Levels[iLevel];
				// Null levels and levels with no fireRate stat add nothing, so the average covers
				// only the levels that have one.
				WeaponStatInfo stat = currentLevel?.WeaponStats.FirstOrDefault(value => value.Id == "fireRate");
				if (stat != null) fireRates.Add(stat);
			}
		}
	
		List<WeaponStatInfo> bulletsAmounts = new List<WeaponStatInfo>();
		if (Levels != null)
		{
			for (int iLevel = 0; iLevel < Levels.Count; iLevel++)
			{
				WeaponLevelInfo currentLevel = Levels[iLevel];
				WeaponStatInfo stat = currentLevel?.WeaponStats.FirstOrDefault(value => value.Id == "bulletAmount");
				if (stat != null) bulletsAmounts.Add(stat);
			}
		}
	
		// Capacity stays zero until the first Add, so an empty list gives 0 here instead of
		// Average throwing.
		float firerate = fireRates.Capacity > 0 
			? fireRates
				.Average(stat => stat.CurrentValue) 
			: 0;
	
		float bulletAmount = bulletsAmounts.Capacity > 0 
			? bulletsAmounts
				.Average(stat => stat.CurrentValue) 
			: 0;

		// Example: damage 10, average bullet amount 2 and average fire rate 1.5 give 30 for that
		// level.
		levelDPSes = Levels.Select(currentLevel => currentLevel.WeaponStats.FirstOrDefault(stat => stat.Id == "damage")).Select(damage => damage.CurrentValue * bulletAmount * firerate).ToList();
	}
}
