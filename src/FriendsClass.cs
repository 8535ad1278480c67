/*
 * Drives one character tile in the store. SetChar labels the tile with its enum name and unlocks
 * it if its rated, shared or purchased flag matches the GameMaster flag. It then shows or hides
 * the lock based on GameMaster.buyedCharacters and clears the tick. CharSelect plays a click,
 * passes this tile to StoreScript and punches its scale.
 */
using UnityEngine;
using UnityEngine.UI;

public class FriendsClass : MonoBehaviour
{
    public FriendNameEnum.Friends friendName;
    public Sprite friendSprite;
    public Image spriteToShow;
    public int friendValue;
    public Color primaryColor;
    public Color secondaryColor;
    public GameObject bgPointer;
    public GameObject lockSprite;
    public Text name;
    public GameObject selectedTick;
    public bool shared;
    public bool rated;
    public bool purchased;

    public void SetChar()
    {
        name.text = friendName.ToString();
        if (shared || rated || purchased)
        {
            CheckRateAndShare();
        }

        if (GameMaster.buyedCharacters.Contains(friendName))
        {
            lockSprite.SetActive(false); 
        }
        else
        {
            lockSprite.SetActive(true);
        }
        selectedTick.SetActive(false);
        spriteToShow.GetComponent<Image>().sprite = friendSprite;
    }

    private void CheckRateAndShare()
    {
        if (!GameMaster.buyedCharacters.Contains(friendName))
        {
            // Flags are checked in the order rated, shared, purchased, and only the first one set
            // on this tile is tested. A tile marked both rated and shared therefore unlocks only
            // when GameMaster.rated is true.
            if(rated) {   
                if(GameMaster.rated) {
                    GameMaster.buyedCharacters.Add(friendName);
                }
            }
            else if(shared) {
                if(GameMaster.shared) {
                    GameMaster.buyedCharacters.Add(friendName);
                }
            }
            else if(purchased) {
                if(GameMaster.purchased) {
                    GameMaster.buyedCharacters.Add(friendName);
                }
            }
        }
    }

    public void CharSelect()
    {
        AudioLibrary.al.PlayClickSound();
        StoreScript.ss.SelectCharacter(this);
        Go.to(transform, 0.4f, new GoTweenConfig().scale(0.8f, false).setEaseType(GoEaseType.Punch));
    }
}
