using System.Collections;
using Google.Play.Review;
using strange.extensions.command.impl;
using UnityEngine;

public class TryShowRateUsCommand : Command
{
    [Inject]
    public StatesOptions StatesOptions { get; set; }
    [Inject]
    public StatesManager StatesManager { get; set; }
    [Inject]
    public CoroutineExecutor CoroutineExecutor { get; set; }
    [Inject]
    public IGameModel GameModel { get; set; }

    /// <summary>
    /// Asks once enough stages are won, and not again while an ask is waiting (HaveRatedGame).
    /// </summary>
    public override void Execute()
    {
        if (StatesManager.StatesFinished < StatesOptions.ShowRateUsAfterStateNum || GameModel.HaveRatedGame)
            return;

        GameModel.HaveRatedGame = true;
        CoroutineExecutor.StartCoroutine(TryShowRateUsCoroutine());
    }
    
    /// <summary>
    /// Waits for the configured rate-us cooldown in seconds, then asks for a review; the next ask
    /// may come after it.
    /// </summary>
    private IEnumerator TryShowRateUsCoroutine()
    {
        yield return new WaitForSeconds(StatesOptions.CallRateUsButtonCooldown);

        var reviewManager = new ReviewManager();
        var requestFlow = reviewManager.RequestReviewFlow();
        yield return requestFlow;
        if (requestFlow.Error == ReviewErrorCode.NoError)
            yield return reviewManager.LaunchReviewFlow(requestFlow.GetResult());

        GameModel.HaveRatedGame = false;
    }
}
