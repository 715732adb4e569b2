/*
 * Menu screen view that adds no members beyond BaseView.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;

public class MenuScreenView : BaseView
{
}
