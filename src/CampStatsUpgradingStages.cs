/*
 * Serializable upgrade data for one camp stat type: a list of per-stage values and a list of
 * costs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = System.Random;

[Serializable]
public class CampStatsUpgradingStages {
	public CampStatsType Type;
	public List<float>   Values;
	public List<int>     Costs;
}
