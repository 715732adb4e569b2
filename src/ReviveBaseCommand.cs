/*
 * Revives the player after a loss. It restores starting lives and the power meter, copies the
 * alternative-generables value into the restriction flag, and kills all enemies with the Revive
 * origin. Then it clears loss and pause and resumes play.
 */
using strange.extensions.command.impl;

public class ReviveBaseCommand : Command
{
	[Inject]
	public StatesManager StatesManager { get; set; }

	[Inject]
	public CommonOptions CommonOptions { get; set; }

	[Inject]
	public IGameModel GameModel { get; set; }

	[Inject]
	public KillAllEnemiesSignal KillAllEnemiesSignal { get; set; }

	public override void Execute()
	{
		this.GameModel.Lives = this.CommonOptions.Starting.Lives;
		this.GameModel.IsPowerMeterAvailable = true;
		this.GameModel.IsAltGenerableRestricted = this.GameModel.AlternativeGenerablesList;
		this.KillAllEnemiesSignal.Dispatch(KillAllEnemiesSignal.Origin.Revive);
		this.StatesManager.RemoveState(StatesManager.State.Loss);
		this.StatesManager.RemoveState(StatesManager.State.Paused);
		this.StatesManager.SetMapState(StatesManager.MapState.Playing);
	}
}
