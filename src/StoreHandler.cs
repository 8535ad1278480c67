/*
 * Opens and closes the character store with a scale tween, and only after game over. The first
 * opening makes one copy of every character prefab under lcd and keeps the copies in
 * madeCharacters. Later openings only refresh those copies. Each opening finds the copy whose
 * friendName matches GameMaster.currentCharName, hides the background pointer on the others and
 * passes the match to StoreScript.ss.SelectCharacter. Closing clears storeShown and shrinks the
 * holder, and it deactivates the panel only when the shrink tween ends.
 */
using System.Collections.Generic;
using UnityEngine;
public class StoreHandler : MonoBehaviour {

    public static StoreHandler sh;

    public GameObject storePanel;
    public GameObject storeHolder;
    public GameObject lcd;
    /// <summary>
    /// PoolCharacters fills this once, in the order of CharacterCustomControl.ccc.characters, so
    /// index i here matches index i there.
    /// </summary>
    List<GameObject> madeCharacters = new List<GameObject>();
    public bool storeShown;
    public FriendsClass selectedCharacter;
    bool firstTime = true;

    public List<GameObject> equalizer = new List<GameObject>();

    void Awake()
    {
        sh = this;
        storeShown = false;
    }

    void Update()
    {
        // Escape only closes the store; it never opens it.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (storeShown)
            {
                CloseStore();
            }
        }
    }

    void PoolCharacters()
    {
        for (int i = 0; i < CharacterCustomControl.ccc.characters.Count; i++)
        {
            GameObject gos = Instantiate(CharacterCustomControl.ccc.characters[i], lcd.transform.position, lcd.transform.rotation, lcd.transform);
            gos.name = CharacterCustomControl.ccc.characters[i].GetComponent<FriendsClass>().friendName.ToString();
            gos.GetComponent<FriendsClass>().SetChar();
            madeCharacters.Add(gos);
        }
        firstTime = false;
    }

    void SetCharacters()
    {
        for (int i = 0; i < CharacterCustomControl.ccc.characters.Count; i++)
        {
            madeCharacters[i].GetComponent<FriendsClass>().SetChar();
        }
    }

    public void ShowStore()
    {
        // Outside game over the call does nothing, so the store can't open during a run.
        if (!GameController.gc.gameover)
            return;

        // Starting from zero scale lets the BackOut tween below grow the holder from nothing.
        ResetPanels();
        storeShown = true;
        GameController.gc.canMinimizeApp = false;
        storePanel.SetActive(true);

        if (firstTime)
        {
            PoolCharacters();
        }
        else
        {
            SetCharacters();
        }

        for (int i = 0; i < madeCharacters.Count; i++)
        {
            // If no copy matches, selectedCharacter keeps the value it had at the previous
            // opening.
            if (GameMaster.currentCharName == madeCharacters[i].GetComponent<FriendsClass>().friendName)
            {
                selectedCharacter = madeCharacters[i].GetComponent<FriendsClass>();
            }
            else
            {
                madeCharacters[i].GetComponent<FriendsClass>().bgPointer.SetActive(false);
            }
        }
        StoreScript.ss.SelectCharacter(selectedCharacter);

        Go.to(storeHolder.transform, 0.5f, new GoTweenConfig().scale(1f, false).setEaseType(GoEaseType.BackOut));
        GameController.gc.ShowNewNotification(false);
    }

    public void CloseStore()
    {
        storeShown = false;
        GameController.gc.canMinimizeApp = true;
        // Killing an unfinished opening tween first keeps the two scale tweens from fighting over
        // the holder.
        Go.killAllTweensWithTarget(storeHolder.transform);
        Go.to(storeHolder.transform, 0.5f, new GoTweenConfig().scale(0f, false).onComplete(OnComplete).setEaseType(GoEaseType.BackIn));
    }

    void OnComplete(object obj)
    {
        storePanel.SetActive(false);
    }

    void ResetPanels()
    {
        Go.killAllTweensWithTarget(storeHolder.transform);
        storeHolder.transform.localScale = Vector3.zero;

    }
}
