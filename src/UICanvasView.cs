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
    /// Only the play screen is hidden; the menu comes back once the win popup closes.
    /// </summary>
    public void ProcessLevelWin()
    {
        playScreen.SetActive(false);
    }
    public void ProcessLose()
    {
        playScreen.SetActive(false);
    }

    /// <summary>
    /// The menu is shown anew, so it reads the stage it now starts.
    /// </summary>
    public void ProcessMenuShow()
    {
        playScreen.SetActive(false);
        menuScreen.SetActive(false);
        menuScreen.SetActive(true);
    }

    public void ProcessLevelStart()
    {
        menuScreen.SetActive(false);
        playScreen.SetActive(true);
    }
}
