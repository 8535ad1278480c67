/*
 * Drives the purchase panel. It opens only after a game over, closes on Escape or ClosePurchase,
 * and shows the ad or no-ad panel based on GameMaster.purchased. OnBuyNoAD records the one-time
 * purchase, grants an extra life slot through LifeManager, unlocks two character achievements and
 * saves.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;

public class PurchaseHandler : MonoBehaviour
{

    public static PurchaseHandler _Instance;

    public GameObject purchasePanel, purchaseHolder;

    public Button restore1_Button, restore2_Button;
    public Button buyButton;

    public GameObject panelWithAd;
    public GameObject panelnoAd;

    public bool purchaseShown;

    void Awake()
    {
        _Instance = this;
        purchaseShown = false;
        purchasePanel.SetActive(false);

        restore1_Button.transform.gameObject.SetActive(false);
        restore2_Button.transform.gameObject.SetActive(false);

        // Centers the buy button horizontally while keeping its y and z.
        buyButton.transform.localPosition = new Vector3(0, buyButton.transform.localPosition.y, buyButton.transform.localPosition.z);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (purchaseShown)
            {
                ClosePurchase();
            }
        }
    }

    public void ShowPurchase()
    {
        if (!GameController.gc.gameover)
            return;

        ResetPanels();

        purchaseShown = true;
        // Blocks app minimizing while the panel is up; ClosePurchase allows it again.
        GameController.gc.canMinimizeApp = false;
        purchasePanel.SetActive(true);

        Go.to(purchaseHolder.transform, 0.5f, new GoTweenConfig().scale(1f, false).setEaseType(GoEaseType.BackOut));
    }

    public void ClosePurchase()
    {
        purchaseShown = false;
        GameController.gc.canMinimizeApp = true;
        Go.killAllTweensWithTarget(purchaseHolder.transform);

        // The panel object is disabled only after the shrink finishes, in OnComplete.
        Go.to(purchaseHolder.transform, 0.5f, new GoTweenConfig().scale(0f, false).onComplete(OnComplete).setEaseType(GoEaseType.BackIn));

    }

    public void OnBuyNoAD()
    {
        // A repeat purchase gets the error sound, so the life slot and achievements are granted
        // only once.
        if (!GameMaster.purchased)
        {
            panelWithAd.SetActive(false);
            panelnoAd.SetActive(true);
            GameMaster.purchased = true;

            //Give A Live For Free
            LifeManager.lm.AddLife(1, true);

            GameController.gc.ShowNewNotification(true);

            AchievementSystem.achSys.CharacterAchievement(FriendNameEnum.Friends.nana.ToString());
            AchievementSystem.achSys.CharacterAchievement(FriendNameEnum.Friends.tisa.ToString());

            GameMaster.gameMaster.Save();
        }
        else
        {
            //Show That You Already Purchased
            AudioLibrary.al.ErrorSound();
        }
    }

    void OnComplete(object obj)
    {
        purchasePanel.SetActive(false);
    }

    void ResetPanels()
    {
        WorldsSidePanelScript.wsp.ChangePosition(WorldsSidePanelScript.states.close, GoEaseType.BackIn);
        Go.killAllTweensWithTarget(purchaseHolder.transform);
        // Starts from zero scale so the pop-in in ShowPurchase always grows from nothing, even if
        // a close was under way.
        purchaseHolder.transform.localScale = Vector3.zero;

        if (GameMaster.purchased)
        {
           panelWithAd.SetActive(false);
            panelnoAd.SetActive(true);
        }
        else
        {
            panelWithAd.SetActive(true);
            panelnoAd.SetActive(false);
        }
    }
}
