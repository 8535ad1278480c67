/*
 * Controls the popup that gives out daily keys. ShowKeyStore opens only after game over: it resets
 * the panel, scales it in, and offers a claim only while fewer than 2 keys have been claimed today
 * and collectedKeys is below maxCollectedKey. OnClaimReward counts the claim, saves, and flies the
 * key image to the chance button; OnKeyComplete then adds the key through GameController.
 * ClosePanel runs from the back button or Escape. While the popup is open, canMinimizeApp is false
 * and isKeySmithShown lets Update handle input.
 */
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

public class KeySmithClass : MonoBehaviour
{
    public static KeySmithClass ksc;
    public GameObject claimRewardPanel;
    public GameObject claimHolder;
    public Text menuText;
    public GameObject mainPanel;
    public GameObject keyImage;
    public GameObject chanceButton;
    public Button claimButton;
    public Button backButton;
    /// <summary>
    /// Gates both the claim-button refresh and the Escape handling in Update.
    /// </summary>
    public bool isKeySmithShown = false;

    private void OnEnable()  //At the begining
    {
        isKeySmithShown = false;
        ksc = this;
    }

    private void Update()
    {
        if(isKeySmithShown)
        {
            // The back button is disabled during a claim, so this refresh cannot re-enable the
            // claim button in the middle of the flight animation.
            if(GameMaster.collectedKeys != GameMaster.maxCollectedKey && backButton.interactable)
            {
                claimButton.interactable = true;
            }
        }

        if(Input.GetKeyDown(KeyCode.Escape) && isKeySmithShown)
        {
            ClosePanel();
        }
    }

    public void ShowKeyStore()  //Calls when player press the crate button
    {
        if(GameController.gc.gameover)
        {
            AudioLibrary.al.PlayClickSound();
            ResetPanels();
            isKeySmithShown = true;
            GameController.gc.canMinimizeApp = false;
            claimRewardPanel.SetActive(true);
            Go.to(claimHolder.transform, 0.5f, new GoTweenConfig().scale(1).setEaseType(GoEaseType.BackOut));
            // At the key cap the image is hidden; otherwise it drops from the (0, 40) offset set
            // in ResetPanels to the centre.
            if (GameMaster.collectedKeys == GameMaster.maxCollectedKey)
            {
                keyImage.SetActive(false);
            }
            else
            {
                Go.to(keyImage.transform, 0.3f, new GoTweenConfig().localPosition(Vector3.zero)
                .setDelay(.1f)
                .setEaseType(GoEaseType.BackIn));
            }

            // The daily limit is 2. For example, with todayKeys at 1 the text shows "X1". The back
            // button moves to x -88 while the claim button is shown and to x 0 when it is hidden.
            if(GameMaster.todayKeys < 2 && GameMaster.maxCollectedKey > GameMaster.collectedKeys)   //If player can earn key
            {
                menuText.text = string.Format(LanguageManager.Instance.GetTextValue("keysRemainsForToday"), ("X" + (2 - GameMaster.todayKeys).ToString()));
                backButton.gameObject.transform.localPosition = new Vector3(-88, backButton.gameObject.transform.localPosition.y, 0);
                keyImage.SetActive(true);
                claimButton.gameObject.SetActive(true); 
            }
            else
            {
                if(GameMaster.maxCollectedKey == GameMaster.collectedKeys)  //If player reached max key
                {
                    menuText.text = LanguageManager.Instance.GetTextValue("reachMaxKey");
                }
                else
                {
                    menuText.text = LanguageManager.Instance.GetTextValue("close");
                }
                keyImage.SetActive(false);
                claimButton.gameObject.SetActive(false);
                claimButton.interactable = false;
                backButton.gameObject.transform.localPosition = new Vector3(0, backButton.gameObject.transform.localPosition.y, 0);
            }
        }
    }

    void AfterKeyAdjusted(object obj)   //After add Key
    {
        claimButton.interactable = true;
    }

    public void OnClaimReward() //Calss when player pree the claim reward button
    {
        // todayKeys is incremented and saved here at once, but the key itself is added only when
        // the one-second flight completes, in OnKeyComplete.
        if (GameMaster.todayKeys < 2)
        {
            GameMaster.videoWatched++;
            claimButton.interactable = false;
            backButton.interactable = false;
            Go.to(mainPanel.transform, 0.5f, new GoTweenConfig()
                .scale(0)
                .setEaseType(GoEaseType.BackIn));
            // The image shrinks to 0.2 scale while moving to the chance button's world position.
            Go.to(keyImage.transform, 1, new GoTweenConfig().scale(0.2f)
                            .onComplete(OnKeyComplete)
                            .position(chanceButton.transform.position)
                            .setEaseType(GoEaseType.BackIn));
            GameMaster.todayKeys++; //Update today's keys
            GameMaster.gameMaster.Save();
        }
    }

    public void ClosePanel()    //Cloases the panel
    {
        isKeySmithShown = false;
        GameController.gc.canMinimizeApp = true;
        // Stops the opening tween on the holder first, so the scale-in and scale-out tweens do not
        // run at the same time.
        Go.killAllTweensWithTarget(claimHolder.transform);
        Go.to(claimHolder.transform, 0.5f, new GoTweenConfig()
            .scale(0)
            .onComplete(OnKeyClose)
            .setEaseType(GoEaseType.BackIn));
    }

    void OnKeyClose(object obj) //When the panel's gone
    {
        claimRewardPanel.SetActive(false);
        isKeySmithShown = false;
    }

    /// <summary>
    /// Hides the popup directly, without the closing tween, once the key has reached the button.
    /// </summary>
    void OnKeyComplete(object obj)  //Add a Key after animation
    {
        claimRewardPanel.SetActive(false);
        GameController.gc.GetKey(1);
        isKeySmithShown = false;
        GameController.gc.canMinimizeApp = true;
    }

    /// <summary>
    /// Undoes the changes a previous claim made (main panel scale, key image scale and position,
    /// disabled back button) and sets the holder's scale to zero so the opening tween grows it from
    /// nothing.
    /// </summary>
    void ResetPanels()
    {
        isKeySmithShown = false;
        backButton.interactable = true;
        keyImage.SetActive(true);
        keyImage.transform.localScale = Vector3.one;
        keyImage.transform.localPosition = new Vector3(0, 40, 0);
        Go.killAllTweensWithTarget(claimHolder.transform);
        claimHolder.transform.localScale = Vector3.zero;
        mainPanel.transform.localScale = Vector3.one;
    }
}
