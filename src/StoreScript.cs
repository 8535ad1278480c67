/*
 * Shows one chosen character in the store and unlocks characters for keys. SelectCharacter moves
 * the highlight pointer. If the character's friendName is in GameMaster.buyedCharacters, it equips
 * the character by writing GameMaster.currentCharName and moving the tick; otherwise it shows how
 * the character can be unlocked. BuyCharacter spends keys, records ownership and saves, then calls
 * SelectCharacter again so the new character is equipped at once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;
public class StoreScript : MonoBehaviour {

    public static StoreScript ss;

    public Button buyButton;
    public GameObject keySprite;
    public Text valueText;
    public Text shareAndRateText;

    public FriendsClass selectedCharacter;
    /// <summary>
    /// The character that now shows selectedTick. It starts as the first character passed to
    /// SelectCharacter and changes only when an owned one is selected.
    /// </summary>
    FriendsClass lastGameSelectedCharacter;
    public Image characterMainShow;
    public Text CharacterMainText;

    public List<GameObject> equalizer = new List<GameObject>();
    void Awake()
    {
        ss = this;
    }

    public void SelectCharacter(FriendsClass friend)
    {
        if (selectedCharacter != null)
            selectedCharacter.bgPointer.SetActive(false);

        if(lastGameSelectedCharacter ==null)
        {
            lastGameSelectedCharacter = friend;
        }

        selectedCharacter = friend;
        selectedCharacter.bgPointer.SetActive(true);

        // Only owned characters are equipped; browsing a locked one changes the preview but leaves
        // GameMaster.currentCharName alone.
        if (GameMaster.buyedCharacters.Contains(selectedCharacter.friendName))
        {
            buyButton.interactable = false;
            keySprite.SetActive(false);
            valueText.gameObject.SetActive(false);
            shareAndRateText.gameObject.SetActive(false);

            characterMainShow.sprite = selectedCharacter.friendSprite;
            CharacterMainText.text = selectedCharacter.friendName.ToString();
            GameMaster.currentCharName = selectedCharacter.friendName;

            // The tick comes off the old equipped character before it goes on the new one, so one
            // copy shows it. Reselecting the same character turns it off and then on again.
            lastGameSelectedCharacter.selectedTick.SetActive(false);
            lastGameSelectedCharacter = selectedCharacter;
            lastGameSelectedCharacter.selectedTick.SetActive(true);
            Go.to(buyButton.transform, 0.5f, new GoTweenConfig().scale(0.5f, false).setEaseType(GoEaseType.Punch));
            
        }
        else
        {
            buyButton.interactable = true;
            // The label is chosen in a fixed order: shared, then rated, then purchased, then the
            // key price. A character with several flags shows only the first.
            if (selectedCharacter.shared)
            {
                keySprite.SetActive(false);
                valueText.gameObject.SetActive(false);
                shareAndRateText.gameObject.SetActive(true);
                shareAndRateText.text = LanguageManager.Instance.GetTextValue("share");
            }
            else if (selectedCharacter.rated)
            {
                keySprite.SetActive(false);
                valueText.gameObject.SetActive(false);
                shareAndRateText.gameObject.SetActive(true);
                shareAndRateText.text = LanguageManager.Instance.GetTextValue("rate");
            }
            else if (selectedCharacter.purchased)
            {
                keySprite.SetActive(false);
                valueText.gameObject.SetActive(false);
                shareAndRateText.gameObject.SetActive(true);
                shareAndRateText.text = LanguageManager.Instance.GetTextValue("noAd");
            }
            else
            {
                // For a friendValue of 25 the label reads X25 beside the key sprite.
                valueText.text = "X" + selectedCharacter.friendValue.ToString();
                keySprite.SetActive(true);
                valueText.gameObject.SetActive(true);
                shareAndRateText.gameObject.SetActive(false);
            }
           
            characterMainShow.sprite = selectedCharacter.friendSprite;
            CharacterMainText.text = selectedCharacter.friendName.ToString();
        }
        

    }

    public void BuyCharacter()
    {
        // Characters unlocked by sharing, rating or ad removal can never be bought with keys;
        // instead the lock sprite punches and the error sound plays.
        if (selectedCharacter.rated || selectedCharacter.shared || selectedCharacter.purchased)
        {
            Go.to(selectedCharacter.lockSprite.transform, 0.5f, new GoTweenConfig().scale(1.5f, false).setEaseType(GoEaseType.Punch));
            AudioLibrary.al.ErrorSound();
            return;
        }

        // With 30 keys a character priced 25 is bought, and with 20 it is refused; an equal count
        // is enough.
        if (GameMaster.collectedKeys >= selectedCharacter.friendValue)
        {
            GameController.gc.GetKey(-selectedCharacter.friendValue);
            // The name is added to buyedCharacters before SelectCharacter runs, so that call takes
            // the owned branch and equips the character.
            GameMaster.buyedCharacters.Add(selectedCharacter.friendName);
            selectedCharacter.SetChar();
            SelectCharacter(selectedCharacter);
            GameMaster.gameMaster.Save();
            AudioLibrary.al.CreditsSound();
            for (int i = 0; i < equalizer.Count; i++)
            {
                // Each bar's tweens are killed and its height set to zero, so a repeat purchase
                // restarts the wave. Bar i waits i*0.2 seconds, so bar 3 starts 0.6 seconds after
                // bar 0.
                Go.killAllTweensWithTarget(equalizer[i].transform);
                equalizer[i].transform.localScale = new Vector3(1, 0, 1);
                Go.to(equalizer[i].transform, 3, new GoTweenConfig().scale(new Vector3(1, 1.5f, 1), false).setDelay(i*0.2f).setEaseType(GoEaseType.Punch));
            }
            AchievementSystem.achSys.CharacterAchievement(selectedCharacter.friendName.ToString());
        }
        else
        {
            Go.to(selectedCharacter.lockSprite.transform, 0.5f, new GoTweenConfig().scale(1.5f, false).setEaseType(GoEaseType.Punch));
            AudioLibrary.al.ErrorSound();
        }
    }


}
