/*
 * Shows an arrow that pops in under one target Transform at a time and follows it each frame.
 * SetNextTargetTransform walks the serialized list in order and destroys the GameObject once it
 * passes the last entry.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class TutorialArrowView : BaseView
{
    [SerializeField]
    [Header("References")]
    private List<Transform> targetTransforms;

    [SerializeField]
    [Header("Options")]
    private float scalingTime;
    [SerializeField]
    private float hidingDistance;

    private Transform targetTransform;

    private int currentTargetNum = -1;

    public int CurrentTargetNum { get { return currentTargetNum; } }



    public void Init()
    {
        SetNextTargetTransform();
    }

    public void SetNextTargetTransform()
    {
        currentTargetNum++;


        if (currentTargetNum >= targetTransforms.Count)
        {
            Destroy(this.gameObject);
        }
        else
        {
            targetTransform = targetTransforms[currentTargetNum];


            transform.localScale = Vector3.zero;
            transform.DOScale(Vector3.one, scalingTime);
        }


    }

    public void Hide()
    {
        // Resets to -1, the value before Init, and shrinks the arrow; Update stops following once
        // the scale reaches zero.
        currentTargetNum = -1;
        transform.DOScale(Vector3.zero, scalingTime);
    }

    private void Update()
    {
        if (targetTransform != null && transform.localScale != Vector3.zero)
        {
            // Keeps the arrow's z and places it hidingDistance below the target: a target at (3,
            // 5) with hidingDistance 1 gives (3, 4).
            transform.position = new Vector3(targetTransform.position.x, targetTransform.position.y - hidingDistance, transform.position.z);
        }
    }
}
