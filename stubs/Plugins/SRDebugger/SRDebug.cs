// Stand-in for SRDebugger (Stompy Robot): the debug service, holding the panel's visibility and the objects whose
// options the panel lists.
using System.Collections.Generic;
using UnityEngine;

public class SRDebug
{
    public static SRDebug Instance { get; } = new SRDebug();

    private readonly List<object> optionContainers = new List<object>();

    public bool IsDebugPanelVisible { get; private set; }

    public void ShowDebugPanel()
    {
        IsDebugPanelVisible = true;
        Debug.Log("SRDebugger: debug panel shown");
    }

    public void HideDebugPanel()
    {
        IsDebugPanelVisible = false;
        Debug.Log("SRDebugger: debug panel hidden");
    }

    public void AddOptionContainer(object container)
    {
        if (!optionContainers.Contains(container))
        {
            optionContainers.Add(container);
        }
    }

    public void RemoveOptionContainer(object container)
    {
        optionContainers.Remove(container);
    }
}
