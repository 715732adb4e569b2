using DG.Tweening;
using TMPro;
using UnityEngine;

/// <summary>
/// A short-lived text in the world, e.g. the XP just gained over the hero's head: it faces the
/// camera, rises, shrinks away and destroys itself.
/// </summary>
public class FloatingText : MonoBehaviour
{
    [Header("References")]
    [SerializeField] private TextMeshPro text;

    [Header("Animation Options")]
    [SerializeField] private float risingHeight;
    [SerializeField] private float risingTime;
    [SerializeField] private float hidingTime;

    public void Init(string value, Camera viewCamera)
    {
        text.text = value;
        // Turned as the camera is, so the text reads straight on the screen.
        transform.rotation = viewCamera.transform.rotation;

        DOTween.Sequence()
            .Append(transform.DOMove(transform.position + Vector3.up * risingHeight, risingTime))
            .Append(transform.DOScale(0f, hidingTime))
            .OnComplete(() => Destroy(gameObject));
    }
}
