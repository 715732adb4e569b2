using System.ComponentModel;

public enum EnemyType
{
	/// <summary>
	/// Each Description holds a prefab path, so moving or renaming a prefab means updating it here.
	/// </summary>
	[Description("Prefabs/Enemies/DefaultEnemy")]
	Default,

	[Description("Prefabs/Enemies/EnemyLvl2")]
	Lvl_2,

	[Description("Prefabs/Enemies/EnemyLvl3")]
	Lvl_3,

	[Description("Prefabs/Enemies/EnemyLvl4")]
	Lvl_4,

	[Description("Prefabs/Enemies/EnemyLvl5")]
	Lvl_5,

	/// <summary>
	/// Explicit numbers leave gaps after Lvl_5 (4). Unity stores enum fields as ints, so don't
	/// renumber.
	/// </summary>
	[Description("Prefabs/Enemies/Spider_Lvl1")]
	Spider_Lvl_1 = 10,
	[Description("Prefabs/Enemies/Spider_Lvl2")]
	Spider_Lvl_2 = 11,
	[Description("Prefabs/Enemies/EnemiesCar_Lvl1")] 
	EnemiesCar_Lvl_1 = 20,
	[Description("Prefabs/Enemies/DefaultEnemy_Kami")]
	Kami = 21,
	[Description("Prefabs/Enemies/EnemyHeli")]
	Heli = 22,
	[Description("Prefabs/Enemies/EnemyPlane")]
	Plane = 23,
	[Description("Prefabs/Enemies/EnemyFastTolerance")]
	Fast_Tolerance = 24,
	/// <summary>
	/// No enemy: a spawner set to NONE spawns nothing, so it has no prefab path.
	/// </summary>
	NONE = -1
}
