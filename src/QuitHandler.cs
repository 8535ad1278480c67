/*
 * Shows and hides a quit confirmation panel by scaling its holder, only while
 * GameController.gc.gameover is true. The comp flag turns on when the opening config's onComplete
 * fires and turns off when the closing one fires. As a result, Escape only closes a fully opened
 * panel, and ShowQuit is ignored until the panel has fully closed.
 */
using UnityEngine;

public class QuitHandler : MonoBehaviour
{
    #region Sigleton
    public static QuitHandler _Instance;
    #endregion
    [Header("Panel")]
    public GameObject quitPanel;
    public GameObject quitHolder;
    public bool quitShown = false;
    bool comp = false;

    void Awake()
    {
        _Instance = this;
        quitShown = false;
        quitPanel.SetActive(false);
    }

    private void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape) && quitShown && comp == true)
        {
            CloseQuit();
        }
    }

    public void QuitTheGame()
    {
        Application.Quit();
    }

    public void ShowQuit()
    {
        if (!GameController.gc.gameover)
        {
            return;
        }
        if (comp == true)
        {
            return;
        }
        ResetPanels();
        quitShown = true;
        // canMinimizeApp stays false while the panel is up, and CloseQuit sets it back to true.
        GameController.gc.canMinimizeApp = false;
        quitPanel.SetActive(true);
        Go.to(quitHolder.transform, 0.5f, new GoTweenConfig().scale(1, false)
                              .onComplete(CompleteShow)
                              .setEaseType(GoEaseType.BackOut));

    }

    public void CompleteShow(object obj)
    {
        comp = true;
    }

    public void CloseQuit()
    {
        quitShown = false;
        GameController.gc.canMinimizeApp = true;
        Go.killAllTweensWithTarget(quitHolder.transform);
        Go.to(quitHolder.transform, 0.5f, new GoTweenConfig().scale(0, false)
                              .onComplete(OnComplete)
                              .setEaseType(GoEaseType.BackIn));

    }

    void OnComplete(object obj)
    {
        // Clearing comp only here, after the close finishes, blocks a new ShowQuit during the
        // shrink.
        comp = false;
        quitPanel.SetActive(false);
    }

    void ResetPanels()
    {
        AudioLibrary.al.ErrorSound();
        // Zeroing the scale makes the opening start from nothing, since the config in ShowQuit
        // targets scale 1.
        quitHolder.transform.localScale = Vector3.zero;
    }

}
