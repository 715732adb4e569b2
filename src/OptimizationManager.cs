/*
 * Once a second, a coroutine started by Init decides whether tower info bubbles and non-critical
 * UI should be hidden and writes both flags into the shared CommonOptions. Bubble hiding comes
 * from StatesManager for the player's current state; UI hiding comes from the target frame rate.
 */
using System.Collections;
using UnityEngine;

public class OptimizationManager
{
	[Inject]
	public IGameModel GameModel { get => m_GameModel; set => m_GameModel = value; }

	[Inject]
	public StatesManager StatesManager { get => m_StatesManager; set => m_StatesManager = value; }

	[Inject]
	public CommonOptions CommonOptions { get => m_CommonOptions; set => m_CommonOptions = value; }
	
	[Inject]
	public CoroutineExecutor CoroutineExecutor { get => m_CoroutineExecutor; set => m_CoroutineExecutor = value; }
	
	[Inject]
	public OptimizationOptions OptimizationOptions { get => m_OptimizationOptions; set => m_OptimizationOptions = value; }
    
	private IGameModel m_GameModel;
    
	private StatesManager m_StatesManager;
    
	private CommonOptions m_CommonOptions;
    
	private CoroutineExecutor m_CoroutineExecutor;
    
	private OptimizationOptions m_OptimizationOptions;

	public void Init()
	{
		// The injected CoroutineExecutor and StatesManager must be set before Init runs, because
		// both are used here and by the coroutine.
		CoroutineExecutor.StartCoroutine(UpdateEnabledStates());
	}

	public IEnumerator UpdateEnabledStates()
	{
		// Runs until the coroutine is stopped.
		while (true)
		{
			yield return new WaitForSeconds(1);

			bool needHideInfoBubble = StatesManager.NeedHideTowerPointsOnState(StatesManager.GetCurrentPlayerState());
			
			// A target frame rate of 30 gives true, and so does Unity's default of -1.
			bool needHideNoneCriticalUI = Application.targetFrameRate < 60;

			// CommonOptions is written only when at least one flag has changed.
			if (needHideInfoBubble == CommonOptions.InfoBubblesHidden &&
			    needHideNoneCriticalUI == CommonOptions.NoneCriticalUIHidden)
				continue;

			CommonOptions.InfoBubblesHidden = needHideInfoBubble;

			CommonOptions.NoneCriticalUIHidden = needHideNoneCriticalUI;
		}
	}

	private bool needHideRobotList()
	{
		return FpsTester.Instance.ShowRedText();
	}
}
