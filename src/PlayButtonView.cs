/*
 * Adds nothing to BaseButtonView; mediators listen through the inherited OnClickSignal.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PlayButtonView : BaseButtonView
{

}
