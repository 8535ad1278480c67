/*
 * Shows and hides the rate-us panel by scaling its holder, gated on GameController.gc.gameover,
 * and turns GameController.gc.canMinimizeApp off while the panel is shown. There is no completion
 * flag, so Escape closes the panel whenever rateUsShown is true, even while it is still opening.
 */
using UnityEngine;

public class RateUsHandler : MonoBehaviour
{
    #region Sigleton
    public static RateUsHandler _Instance;
    #endregion
    [Header("Panel")]
    public GameObject rateUsPanel;
    public GameObject rateUsHolder;
    public bool rateUsShown = false;

    void Awake()
    {
        _Instance = this;
        rateUsShown = false;
        rateUsPanel.SetActive(false);
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && rateUsShown)
        {
            CloseRatePopUp();
        }
    }

    public void ShowRatePopUp()
    {
        if (!GameController.gc.gameover)
        {
            return;
        }
        ResetPanels();
        rateUsShown = true;
        GameController.gc.canMinimizeApp = false;
        rateUsPanel.SetActive(true);
        Go.to(rateUsHolder.transform, 0.5f, new GoTweenConfig().scale(1, false)
                              .setEaseType(GoEaseType.BackOut));

    }

    public void CloseRatePopUp()
    {
        rateUsShown = false;
        GameController.gc.canMinimizeApp = true;
        Go.killAllTweensWithTarget(rateUsHolder.transform);
        Go.to(rateUsHolder.transform, 0.5f, new GoTweenConfig().scale(0, false)
                              .onComplete(OnComplete)
                              .setEaseType(GoEaseType.BackIn));

    }

    void OnComplete(object obj)
    {
        // The panel stays active while the holder shrinks and is deactivated only when the close
        // config's onComplete fires.
        rateUsPanel.SetActive(false);
    }

    void ResetPanels()
    {
        Go.killAllTweensWithTarget(rateUsHolder.transform);
        // Because the scale is reset to zero, a repeated ShowRatePopUp while the panel is open
        // restarts the opening from zero.
        rateUsHolder.transform.localScale = Vector3.zero;
    }

}
