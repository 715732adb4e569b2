/*
 * Enters the loss state, clearing pause first. It reports a FailLevel event only when MainMenu was
 * not among the active states.
 */
using strange.extensions.command.impl;

public class ProcessStateLoseCommand : Command
{
	[Inject]
	public StatesManager StatesManager { get; set; }

	[Inject]
	public EventsManager EventsManager { get; set; }

	public override void Execute()
	{
		bool isInMainMenu = false;
		// MainMenu is checked before the states change below. An empty state list leaves the flag
		// false, so the failure is reported.
		for (int i = 0; i < this.StatesManager.CurrentState.Count; i++)
		{
			if (this.StatesManager.CurrentState[i] == StatesManager.State.MainMenu)
			{
				isInMainMenu = true;
				break;
			}
		}
		this.StatesManager.RemoveState(StatesManager.State.Paused);
		this.StatesManager.SetState(StatesManager.State.Loss);
		if (!isInMainMenu)
		{
			FailLevel failLevel = new FailLevel(this.EventsManager.StartTime, this.EventsManager.TotalTime, this.EventsManager.Map, this.EventsManager.Level, this.EventsManager.Hero);
			this.EventsManager.AddEvent<FailLevel>(failLevel);
			this.EventsManager.SendEvents();
		}
	}
}
