/*
 * Unity component whose Awake also runs in the editor, via ExecuteInEditMode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class FixMobileDepth : MonoBehaviour
{
    private void Awake()
    {
    }
}
