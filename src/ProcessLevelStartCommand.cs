/*
 * Starts a level. It queues a StartLevel event built from the model's level, hero name, map, boost
 * flags and mode, sends the events, broadcasts OnStartGame, and switches the map state to playing.
 */
using strange.extensions.command.impl;

public class ProcessLevelStartCommand : Command
{
	[Inject]
	public IGameModel GameModel { get; set; }

	[Inject]
	public EventsManager EventsManager { get; set; }

	[Inject]
	public StatesManager StatesManager { get; set; }

	public override void Execute()
	{
		StartLevel startLevel = new StartLevel(this.GameModel.Level, this.GameModel.SelectedHero.ToString(), this.GameModel.SelectedMap, this.GameModel.IsCoinsBoosted, this.GameModel.IsXpBoosted, this.GameModel.IsAdvancedMode);
		// StartLevel is sent before OnStartGame is broadcast.
		this.EventsManager.AddEvent<StartLevel>(startLevel);
		this.EventsManager.SendEvents();
		EventsDispatcher.Dispatch(Events.OnStartGame);
		// Play has left the main menu, so a later loss is reported.
		this.StatesManager.RemoveState(StatesManager.State.MainMenu);
		this.StatesManager.SetMapState(StatesManager.MapState.Playing);
	}
}
