using System.Collections.Generic;
using System.Text;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The view for printing a progress bar while waves are running, showing amount of enemies killed.
/// </summary>
public class WavesProgressBarView : BaseView
{
	/// <summary>
	/// The slider of the bar.
	/// </summary>
	[Header("References")]
	[SerializeField] private Slider progressBar;
	/// <summary>
	/// The prefab used to instantiate points on the progress to see 
	/// each wave status from progress and completely progress for state
	/// </summary>
	[SerializeField] private Slider stagePointPrefab;
	/// <summary>
	/// The reference to the parent container to insert wave points as childs to see progression.
	/// </summary>
	[SerializeField] private RectTransform pointsContainer;
	/// <summary>
	/// The reference to the TMPro text component where state name should be populated.
	/// </summary>
	[SerializeField] private TextMeshProUGUI stateNameText;
	/// <summary>
	/// The reference to the TMPro text component where wave number 
	/// is filled within all state progress.
	/// </summary>
	[SerializeField] private TextMeshProUGUI waveNumberText;
	/// <summary>
	/// The reference to flag Slider component to fill within 
	/// waves progress, indicating progress within waves.
	/// </summary>
	[SerializeField] private Slider flagSlider;

	/// <summary>
	/// Time for slider scaling animation.
	/// </summary>
	[Header("Options")]
	[SerializeField] private float scalingTime;
	/// <summary>
	/// The value by which the slider scaling animation should be done.
	/// </summary>
	[SerializeField] private float scalingValue;
	/// <summary>
	/// The value of the scaling animation when any enemy spawns.
	/// </summary>
	[SerializeField] private float spawnScalingValue;
	/// <summary>
	/// The speed of the spawning animation.
	/// </summary>
	[SerializeField] private float spawnScalingSpeed;
	/// <summary>
	/// Time of the flag filling animation.
	/// </summary>
	[SerializeField] private float flagFillingTime;
	/// <summary>
	/// The format for updating the wave number text.
	/// </summary>
	[SerializeField] private string waveTextFormat;

	/// <summary>
	/// Holds the current stage number int all state.
	/// </summary>
	private int currentStageNum;
	/// <summary>
	/// Holds current wave number for all state.
	/// </summary>
	private int waveTextNumber;

	/// <summary>
	/// The list of references to slider and value of point assigned inside progress bar.
	/// </summary>
	private List<StagePointInfo> stagePoints;

	/// <summary>
	/// The current scaling animation in progress.
	/// </summary>
	private Sequence currentScalingSequence;

	/// <summary>
	/// The method called when an attack phase of any barrack state has been started.
	/// </summary>
	/// <param name="wavesCount">How many waves will have the current barrack state.</param>
	/// <param name="stateName">The name of the current barrack state.</param>
	public void ProcessAttackStarted(int wavesCount, string stateName, int stageNum = -1)
	{
		// Create barrack state points
		CreateBarrackPoints(wavesCount);

		// Update State Name
		stateNameText.text = stateName;

		// Update Wave number
		waveTextNumber = 0;
		// UpdateWaveNumberText reads stagePoints.Count, so the points must be created above before
		// this call.
		UpdateWaveNumberText();

		//Restart filling
		flagSlider.value = 0;

		// Update Current Wave num step
		currentStageNum = stageNum;
	}

	/// <summary>
	/// The method called when any wave has been started.
	/// </summary>
	/// <param name="startDelay">The start delay that this wave will wait until enemies start spawning.</param>
	public void ProcessWaveStarted(float startDelay)
	{
		// Update Wave number
		waveTextNumber += 1;
		UpdateWaveNumberText();
		UserInterfaceAnimationUtils.AnimateFlagIcon(flagSlider, flagFillingTime, currentStageNum-1);
	}

	/// <summary>
	/// The method called when any enemy has been spawned.
	/// </summary>
	public void ProcessWaveEnemySpawned()
	{
		// Complete and kill the running pulse first so two scale tweens never fight. Its fill ends at
		// the wave progress, and the new one starts from the normal scale.
		currentScalingSequence?.Kill(true);
		currentScalingSequence = DOTween.Sequence();
		var progressBarRect = (RectTransform) progressBar.transform;
		currentScalingSequence.Append(progressBarRect.DOScale(spawnScalingValue, spawnScalingSpeed));
		currentScalingSequence.Append(progressBarRect.DOScale(Vector3.one, spawnScalingSpeed));
	}

	/// <summary>
	/// The method called when any enemy belonging to the actual wave has been killed.
	/// </summary>
	/// <param name="waveProgress">The progress of the actual wave alive enemies count decreasing.</param>
	public void ProcessWaveEnemyDead(float waveProgress)
	{
		currentScalingSequence?.Kill();
		currentScalingSequence = DOTween.Sequence();
		var progressBarRect = (RectTransform) progressBar.transform;
		currentScalingSequence.Append(progressBarRect.DOScale(scalingValue, scalingTime));
		// Join fills the bar while it scales up, then it scales back down. The whole pulse takes
		// twice scalingTime.
		currentScalingSequence.Join(progressBar.DOValue(waveProgress, scalingTime));
		currentScalingSequence.Append(progressBarRect.DOScale(Vector3.one, scalingTime));
	}

	/// <summary>
	/// The method called when any wave has been finished.
	/// </summary>
	public void ProcessWaveFinished()
	{
		// A running fill ends first, so it writes no old progress over the reset.
		currentScalingSequence?.Kill(true);
		progressBar.value = 0.0f;
	}

	/// <summary>
	/// The method called when an attack phase of any barrack state has been finished.
	/// </summary>
	public void ProcessAttackFinished()
	{
		// Null until the first attack has created its points.
		if (stagePoints == null)
			return;

		foreach (var stagePoint in stagePoints)
		{
			// DestroyImmediate removes the points at once, but the list keeps its entries until
			// the next attack replaces it; a point already removed is passed over.
			if (stagePoint.StageSlider != null) DestroyImmediate(stagePoint.StageSlider.gameObject);
		}
	}

	/// <summary>
	/// Create points in progression bar for each wave in state.
	/// </summary>
	/// <param name="wavesCount">Count of waves for destroyable state.</param>
	private void CreateBarrackPoints(int wavesCount)
	{
		// A new list each attack. Points from an attack that never finished go when the menu comes back.
		stagePoints = new List<StagePointInfo>();
		for (var i = 0; i < wavesCount; i++)
		{
			// Point i marks the end of wave i+1. With 4 waves the points sit at 0.25, 0.5, 0.75
			// and 1. A count of 0 creates none.
			var normalizedPointValue = Mathf.InverseLerp(0, wavesCount, i + 1);
			var stagePoint = Object.Instantiate(stagePointPrefab, pointsContainer);
			stagePoint.value = normalizedPointValue;
			stagePoints.Add(new StagePointInfo
			{
				SliderPointValue = Mathf.InverseLerp(progressBar.minValue, progressBar.maxValue, normalizedPointValue),
				StageSlider = stagePoint
			});
		}
	}

	/// <summary>
	/// Updates the wave number text component adding all elements and format required.
	/// </summary>
	private void UpdateWaveNumberText()
	{
		var stagesTextStringBuilder = new StringBuilder();

		// One check mark for each earlier stage and a coloured globe for the current one. A stage
		// number of 0 or less adds nothing.
		for (var i = 0; i < currentStageNum; i++)
		{
			stagesTextStringBuilder.Append(i < currentStageNum - 1 ? "✔" : "<color=#ffb100>🌍</color>");
		}

		// {0} is the stage icons, {1} the current wave and {2} the wave total. stagePoints must
		// already exist, so this needs an attack to have started.
		waveNumberText.text = string.Format(waveTextFormat, stagesTextStringBuilder,  waveTextNumber, stagePoints.Count);
	}


	/// <summary>
	/// One entry for each wave point created on the bar.
	/// </summary>
	private struct StagePointInfo
	{
		public float SliderPointValue;
		public Slider StageSlider;
	}
}
