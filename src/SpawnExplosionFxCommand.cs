/*
 * Spawns one explosion effect: the model carries a position and a parent transform, and the
 * command loads the explosion prefab and instantiates it there.
 */
using strange.extensions.command.impl;
using UnityEngine;

public class SpawnExplosionFxModel
{
    /// <summary>
    /// Both values are set only here, and the private setters keep them fixed afterwards.
    /// </summary>
    public SpawnExplosionFxModel(Vector3 spawnPosition, Transform spawnContainer)
    {
        SpawnPosition = spawnPosition;
        SpawnContainer = spawnContainer;
    }

    public Vector3 SpawnPosition { get; private set; }
    public Transform SpawnContainer { get; private set; }
}

public class SpawnExplosionFxCommand : Command
{
    [Inject]
    public PrefabsManager PrefabsManager { get; set; }
    [Inject]
    public SpawnExplosionFxModel Data { get; set; }

    public override void Execute()
    {
        // LoadPrefab returns null when no prefab is at the ExplosionFx path, and Instantiate then throws.
        GameObject prefab = PrefabsManager.LoadPrefab(Prefabs.ExplosionFx);
        // The instance is parented to SpawnContainer with identity rotation.
        UnityEngine.Object.Instantiate(prefab, Data.SpawnPosition, Quaternion.identity, Data.SpawnContainer);
    }
}
