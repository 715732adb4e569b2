/*
 * Shows a capture progress bar on an attack point. Fill starts and stops on calls from its
 * listener, and the bar tweens toward full over holdingTime. A completed tween dispatches
 * OnPointFillDone, then resets and hides the bar. Stopping early empties and hides the bar, so an
 * interrupted capture starts over from zero.
 */
using DG.Tweening;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

public class AttackPointView : BaseView
{
    public Signal OnPointFillDone { get; private set; } = new Signal();
    
    [Header("References")]
    [SerializeField] private TriggerEventsSender triggerEventsSender;
    [SerializeField] private Image fillProgressBar;
    
    [Header("Options")]
    [SerializeField] private float holdingTime;
    [SerializeField] private float hidingTime;
    
    private Tweener fillingTweener;
    private Signal onPointFillDone;
    

    public void Init(ITriggerEventsListener eventsListener)
    {
        triggerEventsSender.Init(eventsListener);
    }

    private void StartFillingTweener()
    {
        // DOFillAmount tweens from the current amount to 1 over the whole holdingTime. With a
        // holdingTime of 3, a bar resuming from 0.5 still takes 3 seconds.
        fillingTweener = fillProgressBar.DOFillAmount(1f, holdingTime);
        fillingTweener.SetEase(Ease.Linear, 0f, 2f);
        fillingTweener.OnComplete(() =>
        {
            // The listeners run first, then the bar is emptied so a reactivated point starts from
            // zero.
            OnPointFillDone.Dispatch();
        
            StopFillingTweener();
            ResetFillingProgress();
            Hide();
        });
    }

    public void ProcessFillingStart()
    {
        // The bar shows again and fills on from where it stands.
        StopFillingTweener();
        fillProgressBar.transform.DOScale(1f, hidingTime);
        StartFillingTweener();
    }

    /// <summary>
    /// Shrinks the fill bar away; the next ProcessFillingStart shows it again.
    /// </summary>
    public void Hide()
    {
        fillProgressBar.transform.DOScale(0f, hidingTime);
    }

    public void ProcessFillingStop()
    {
        // A full bar is left alone here, since the completion callback already resets and hides
        // it.
        if (fillProgressBar.fillAmount >= 1f)
        {
            return;
        }
        
        StopFillingTweener();
        ResetFillingProgress();
        Hide();
    }

    private void StopFillingTweener()
    {
        if (fillingTweener != null)
        {
            fillingTweener.Kill();
        }
    }

    private void ResetFillingProgress()
    {
        fillProgressBar.fillAmount = 0f;
    }
}
