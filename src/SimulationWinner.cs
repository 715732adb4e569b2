using System;
using UnityEngine;

/// <summary>
/// One winner of a simulated match: the kind of match and where the winner stands.
/// </summary>
[Serializable]
public class SimulationWinner
{
    public string MatchType;
    public Vector3 Position;
}
