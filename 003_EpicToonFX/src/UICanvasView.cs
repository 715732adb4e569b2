using UnityEngine;

public class UICanvasView : BaseView
{
    [SerializeField]
    [Header("References")]
    private GameObject menuScreen;
    [SerializeField]
    private GameObject playScreen;

    /// <summary>
    /// The play screen is shown from Start so the canvas opens in play mode without waiting for a
    /// signal.
    /// </summary>
    protected override void Start()
    {
        base.Start();
        ProcessLevelStart();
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
