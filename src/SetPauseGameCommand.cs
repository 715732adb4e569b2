/*
 * Pauses or resumes the game from the injected flag. It sets or removes the Paused state, sets
 * Unity's time scale to 0 or 1, and halts or resets HomaBelly updates.
 */
using RenteVio.HomaBelly;
using strange.extensions.command.impl;
using UnityEngine;

public class SetPauseGameCommand : Command
{
	[Inject]
	public bool IsPause
	{
		get
		{
			return this.m_Pause;
		}
		set
		{
			if (value == this.m_Pause)
			{
				return;
			}
			this.m_Pause = value;
		}
	}

	[Inject]
	public StatesManager StatesManager { get; set; }

	public override void Execute()
	{
		if (this.m_Pause)
		{
			this.StatesManager.SetState(StatesManager.State.Paused);
			// A time scale of 0 freezes scaled time, so frame-time-driven motion stops.
			Time.timeScale = 0f;
			HomaBelly.Instance.HaltUpdates(null);
		}
		else
		{
			this.StatesManager.RemoveState(StatesManager.State.Paused);
			Time.timeScale = 1f;
			HomaBelly.Instance.ResetUpdates(null);
		}
	}

	private bool m_Pause;
}
