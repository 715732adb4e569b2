using System;
using System.Collections.Generic;

/// <summary>
/// The results of the simulated matches, as the options hold them.
/// </summary>
[Serializable]
public class SimulationData
{
    public List<SimulationWinner> Winner = new List<SimulationWinner>();
}
