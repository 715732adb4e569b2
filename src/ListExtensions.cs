using System.Collections.Generic;
using UnityEngine;

public static class ListExtensions
{
    /// <summary>
    /// Any element with equal chance; the list must not be empty.
    /// </summary>
    public static T GetRandomElement<T>(this List<T> list)
    {
        return list[Random.Range(0, list.Count)];
    }

    /// <summary>
    /// Any element not in excluded, with equal chance; default when there is none.
    /// </summary>
    public static T GetRandomItemInList<T>(this List<T> list, List<T> excluded)
    {
        List<T> candidates = list.FindAll(item => excluded == null || !excluded.Contains(item));

        return candidates.Count > 0 ? candidates.GetRandomElement() : default;
    }
}
