using UnityEngine;

/// <summary>
/// Start runs once, before this component's first Update call.
/// </summary>
public class PEDestoryTimed : MonoBehaviour
{
    // Start is called before the first frame update
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
