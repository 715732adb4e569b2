using strange.extensions.command.impl;
using UnityEngine;

public class SpawnExplosionFxModel
{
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
        // Find returns null when no entry has type EXPLOSION, and reading Prefab then throws.
        GameObject prefab = PrefabsManager.Prefabs.Find(x => x.Type == FxType.EXPLOSION).Prefab;
        // The effect is created at the requested position, parented to the requested container.
        Transform particleSystemGo = UnityEngine.Object.Instantiate(prefab, Data.SpawnPosition, Quaternion.identity, Data.SpawnContainer).transform;
    }
}
