using UnityEngine;

public class UICanvasView : BaseView
{
    [SerializeField]
    [Header("References")]
    private GameObject menuScreen;
    [SerializeField]
    private GameObject playScreen;

    /// <summary>
    /// The canvas opens on the menu; the play screen shows when the level starts.
    /// </summary>
    protected override void Start()
    {
        base.Start();
    }

    /// <summary>
    /// Only the play screen is hidden; the menu screen is left as it is.
    /// </summary>
    public void ProcessLevelWin()
    {
        playScreen.SetActive(false);
    }
    public void ProcessLose()
    {
        playScreen.SetActive(false);
    }

    public void ProcessLevelStart()
    {
        menuScreen.SetActive(false);
        playScreen.SetActive(true);
    }
}
