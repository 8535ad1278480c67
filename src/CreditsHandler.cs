/*
 * Shows and hides the credits panel and opens the web and social pages from its buttons. While the
 * panel is shown, creditShown blocks world swiping in ChangeWorld and canMinimizeApp is held false
 * on GameController; Escape or CloseCredits undoes both.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreditsHandler : MonoBehaviour {

    public static CreditsHandler ch;

    public GameObject creditsPanel;
    public GameObject creditHolder;
    public Button creditsButton;

    public bool creditShown;

    public enum URLs
    {
        website,
        instagram,
        facebook
    }
    public URLs urls;

    void Awake ()
    {
        ch = this;
        creditShown = false;
        creditsPanel.SetActive(false);
	}

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape) && creditShown)
        {
            CloseCredits();
        }
    }

    public void ShowCredits()
    {
        // Credits open only from the menu, when the game is over.
        if (!GameController.gc.gameover)
        {
            return;
        }

        // Closes the side panel and zeroes the holder scale so the grow-in tween starts from
        // nothing.
        ResetPanels();

        creditShown = true;
        GameController.gc.canMinimizeApp = false;
        creditsPanel.SetActive(true);
        Go.to(creditHolder.transform, 0.5f, new GoTweenConfig().scale(1).setEaseType(GoEaseType.BackOut));
    }

    public void CloseCredits()
    {
        creditShown = false;
        GameController.gc.canMinimizeApp = true;
        Go.killAllTweensWithTarget(creditHolder.transform);
        // The panel is deactivated only after the shrink finishes, in OnComplete.
        Go.to(creditHolder.transform, 0.5f, new GoTweenConfig().scale(0).onComplete(OnComplete).setEaseType(GoEaseType.BackIn));
    }

    void OnComplete(object obj)
    {
        creditsPanel.SetActive(false);
    }

    void ResetPanels()
    {
        WorldsSidePanelScript.wsp.ChangePosition(WorldsSidePanelScript.states.close, GoEaseType.BackIn);
        Go.killAllTweensWithTarget(creditHolder.transform);
        creditHolder.transform.localScale = Vector3.zero;
    }

    /// <summary>
    /// ChangeWorld turns this off at the start of a swipe and back on when the spin ends.
    /// </summary>
    public void Interactable(bool isInteractable)
    {
        creditsButton.interactable = isInteractable;
    }

    public void OpenFacebookSite()
    {
        OpenSite(URLs.facebook);
    }

    public void OpenWebSite()
    {
        OpenSite(URLs.website);
    }

    public void OpenInstagramSite()
    {
        OpenSite(URLs.instagram);
    }

    public void OpenSite(URLs ur)
    {
        string url = string.Empty;
        // Each enum value maps to a fixed address passed to Application.OpenURL; the default case
        // opens nothing.
        switch (ur)
        {
            case URLs.website:
                url = "http://www.velvofen.example";
                Application.OpenURL(url);
                break;
            case URLs.instagram:
                url = "https://www.instagram.com/velvofen";
                Application.OpenURL(url);
                break;
            case URLs.facebook:
                url = "https://www.facebook.com/velvofen";
                Application.OpenURL(url);
                break;
            default:
                break;
        }

    }
}
