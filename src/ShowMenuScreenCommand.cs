using strange.extensions.command.impl;

/// <summary>
/// Back in the menu as at the start: the loss is over, and the hero and the camp are whole again.
/// </summary>
public class ShowMenuScreenCommand : Command
{
	[Inject]
	public StatesManager StatesManager { get; set; }

	[Inject]
	public IGameModel GameModel { get; set; }

	[Inject]
	public RespawnPlayerSignal RespawnPlayerSignal { get; set; }

	public override void Execute()
	{
		this.StatesManager.RemoveState(StatesManager.State.Loss);
		this.StatesManager.SetState(StatesManager.State.MainMenu);
		this.StatesManager.SetMapState(StatesManager.MapState.None);
		this.RespawnPlayerSignal.Dispatch();
		((PlayerCampView)this.GameModel.PlayerCamp).UpdateStats();
	}
}
