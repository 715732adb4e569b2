using UnityEngine;

/// <summary>
/// A store of pieces on a grid tile. Each take removes one piece; once none is left a take fails.
/// </summary>
public class PantryView : MonoBehaviour, ITakeable
{
    [Header("Pantry Options")]
    [SerializeField] private int piecesCount;

    public bool TryTake()
    {
        if (piecesCount <= 0)
            return false;

        piecesCount--;
        return true;
    }
}
