/*
 * Wipes player progress by erasing saved data, coins, camp stats, XP and the rated flag, then
 * dispatches three signals so listeners refresh.
 */
using System;
using System.Collections.Generic;
using strange.extensions.command.impl;
using UnityEngine;

public class ResetPlayerProgressCommand : Command
{
	[Inject]
	public DataManager DataManager { get; set; }

	[Inject]
	public CurrencyManager CurrencyManager { get; set; }

	[Inject]
	public IGameModel GameModel { get; set; }

	[Inject]
	public CampStatsUpdatedSignal CampStatsUpdatedSignal { get; set; }

	[Inject]
	public PlayerStatsUpdatedSignal PlayerStatsUpdatedSignal { get; set; }

	[Inject]
	public PlayerXpUpdatedSignal PlayerXpUpdatedSignal { get; set; }

	public override void Execute()
	{
		try
		{
			Debug.LogError("<color='yellow'>[Debug mode]</color> Erasing data. Closing sesion.");
			this.DataManager.EraseData();
			this.CurrencyManager.ResetCoinsProgress();
			// An empty nested dictionary replaces the camp stats rather than null, so later
			// lookups find nothing instead of failing.
			this.GameModel.CampStats = new Dictionary<string, Dictionary<string, Dictionary<string, float>>>(0);
			this.GameModel.SetDefaultXp();
			this.GameModel.HaveRatedGame = false;
			this.CampStatsUpdatedSignal.Dispatch();
			this.PlayerStatsUpdatedSignal.Dispatch();
			this.PlayerXpUpdatedSignal.Dispatch();
		}
		catch (Exception ex)
		{
			Debug.LogFormat("Cloud save, exception: {0}\n{1}", new object[]
			{
				ex.Message,
				ex.StackTrace
			});
		}
	}
}
