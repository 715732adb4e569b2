/*
 * Reports a win by queuing a CompleteLevel event built from the timing, map, level and hero that
 * EventsManager already holds, then sending it.
 */
using strange.extensions.command.impl;

public class ProcessLevelWinCommand : Command
{
	[Inject]
	public EventsManager EventsManager { get; set; }

	public override void Execute()
	{
		CompleteLevel completeLevel = new CompleteLevel(this.EventsManager.StartTime, this.EventsManager.TotalTime, this.EventsManager.Map, this.EventsManager.Level, this.EventsManager.Hero);
		this.EventsManager.AddEvent<CompleteLevel>(completeLevel);
		this.EventsManager.SendEvents();
	}
}
