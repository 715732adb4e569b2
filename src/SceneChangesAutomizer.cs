/*
 * MonoBehaviour that exposes a list of fake enemy prefabs in the Inspector under an Options
 * header.
 */
using System.Collections.Generic;
using UnityEngine;

public class SceneChangesAutomizer : MonoBehaviour
{
    [Header("Options")]
    public List<GameObject> FakeEnemyPrefabs;
}
