/*
 * Unity component that holds references to a canvas, a cursor container and an Animator, plus an
 * enabling key and a hold duration for the cursor.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class HandCursor : MonoBehaviour
{
    [Header("References")] [SerializeField]
    private RectTransform canvasRect;

    [SerializeField] private RectTransform cursorContainer;
    [SerializeField] private Animator animator;

    [Header("Options")] [SerializeField] private KeyCode enablingKey;
    [SerializeField] private float holdingTime = 1.0f;

    /// Private Fields
    private Camera mainCamera;
    /// <summary>
    /// StringToHash turns the Animator parameter names into ints once per instance, so they can be
    /// passed to Animator calls as ints.
    /// </summary>
    private int OnClickTriggerHash = Animator.StringToHash("OnClick");
    private int IsHoldingHash = Animator.StringToHash("IsHolding");
    private float currentHoldingTime = 0;

    private void Awake()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
