using System.Collections;
using DG.Tweening;
using UnityEngine;

public static class TransformExtensions
{
    /// <summary>
    /// Shrinks the transform to zero and tweens it back to its present scale over duration.
    /// </summary>
    public static Tweener FromZero(this Transform transform, float duration)
    {
        Vector3 scale = transform.localScale;
        transform.localScale = Vector3.zero;

        return transform.DOScale(scale, duration);
    }

    /// <summary>
    /// A coroutine that fades every renderer under the transform, inactive ones included, from its
    /// present alpha to alpha over duration.
    /// </summary>
    public static IEnumerator FadeGameObject(this Transform transform, float alpha, float duration = 0.5f)
    {
        Renderer[] renderers = transform.GetComponentsInChildren<Renderer>(true);
        float[] startAlphas = new float[renderers.Length];

        for (int i = 0; i < renderers.Length; i++)
        {
            startAlphas[i] = renderers[i].material.color.a;
        }

        for (float time = 0; time < duration; time += Time.deltaTime)
        {
            SetAlpha(renderers, startAlphas, alpha, time / duration);
            yield return null;
        }

        SetAlpha(renderers, startAlphas, alpha, 1f);
    }

    private static void SetAlpha(Renderer[] renderers, float[] startAlphas, float alpha, float progress)
    {
        for (int i = 0; i < renderers.Length; i++)
        {
            if (renderers[i] == null) continue;

            Color color = renderers[i].material.color;
            color.a = Mathf.Lerp(startAlphas[i], alpha, progress);
            renderers[i].material.color = color;
        }
    }
}
