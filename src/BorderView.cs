using UnityEngine;

/// <summary>
/// One of the four walls around the play area. The wall is turned a quarter more for each index
/// and stands borderDistance from its container's centre, so indexes 0 to 3 close the square.
/// </summary>
public class BorderView : MonoBehaviour
{
    [Header("Border Options")]
    [SerializeField] private float borderDistance;

    private Mesh borderMesh;

    public void Generate(Mesh mesh, int index)
    {
        borderMesh = mesh;

        transform.localRotation = Quaternion.Euler(0f, 90f * index, 0f);
        transform.localPosition = transform.localRotation * (Vector3.forward * borderDistance);
    }
}
