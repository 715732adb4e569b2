/*
 * Gives a button a Signal that fires on every click of its Unity Button, once Init has wired the
 * two together.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.signal.impl;

public class BaseButtonView : BaseView
{
    private Signal onClickSignal;

    public Signal OnClickSignal { get { return onClickSignal; } set { onClickSignal = value; } }


    [SerializeField]
    [Header("References")]
    protected Button button;

    public Button Button => button;



    public virtual void Init()
    {
        // Until Init runs OnClickSignal is null, so mediators call Init before adding listeners.
        OnClickSignal = new Signal();

        button.onClick.AddListener(() => { OnClickSignal.Dispatch(); });

    }
}
