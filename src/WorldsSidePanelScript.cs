/*
 * Slides a side panel of world buttons between open, close and play positions, and shows a
 * notification point for one world. Every move goes through ChangePosition, which sets the button
 * arrow and openState, locks panelBtn and tweens recPosition. AtLast then unlocks the button and
 * hides the button holder unless the panel ended open. The first ResetAll makes one button per
 * entry in GameMaster.worlds. Every call then refreshes each button with its index and sprite, and
 * shows or hides the notification point.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// this script manages the go buttons in the left of select panel
public class WorldsSidePanelScript : MonoBehaviour {

    public enum states { open, close, play }; // states for side panel
    public static WorldsSidePanelScript wsp;

    
    public GameObject gosHolderPanel;
    public GameObject bgSlide;
    public Vector2 openPos;
    public Vector2 closePos;
    public Vector2 playPos;
    public GameObject rawObject; // raw objects that pooling gos from this object by world count
    public Button panelBtn;
    public GameObject btnGraphic;
    public GameObject notiPoint;
    /// <summary>
    /// Only values above 0 show the notification point, so world 0 never shows it.
    /// </summary>
    public int notiIndex; // indicates the notification curve.
    public List<Sprite> worldsSprite = new List<Sprite>();

    /// <summary>
    /// ResetAll makes these once, one per world in GameMaster.worlds order, so index i matches both
    /// worlds and worldsSprite.
    /// </summary>
    List<GameObject> sideGos = new List<GameObject>();
    bool isPooled = false;
    public bool openState;

    states currentState;
    /// <summary>
    /// GoKit tweens this by its name, recPosition, in ChangePosition.
    /// </summary>
    public Vector2 recPosition
    {
        get { return gameObject.GetComponent<RectTransform>().anchoredPosition; }
        set { gameObject.GetComponent<RectTransform>().anchoredPosition = value; }
    }

    public Vector2 BgSlider
    {
        get { return bgSlide.GetComponent<RectTransform>().anchoredPosition; }
        set { bgSlide.GetComponent<RectTransform>().anchoredPosition = value;  }
    }

    private void OnEnable()
    {
        wsp = this;
    }
    void Start () {
        // firstly close panel
        ChangePosition(WorldsSidePanelScript.states.close, GoEaseType.BackOut); 
        ResetAll();
	}

    public void SetPanelPos() // when panel button clicked, use this for panel animate
    {
        if (openState)
        {
            ChangePosition(WorldsSidePanelScript.states.close, GoEaseType.BackIn);
        }
        else
        {
            if (GameController.gc.isSetting)
            {
                GameController.gc.SettingToggle();
            }
            ChangePosition(WorldsSidePanelScript.states.open, GoEaseType.BackOut);
           
        }
    }

    public void ChangePosition(states panelSt, GoEaseType goET = GoEaseType.BackOut) // change panel positions by states
    {
        Vector2 _vec2 = new Vector2();
        switch(panelSt)
        {
            case states.close:
                currentState = states.close;
                btnGraphic.transform.localEulerAngles = new Vector3(0, 0, 90);
                openState = false;
                _vec2 = closePos;
                break;
            case states.open:
                // The holder is shown before opening so it is visible while sliding in. For close
                // and play, AtLast hides it only after the slide ends.
                gosHolderPanel.SetActive(true);
                currentState = states.open;
                btnGraphic.transform.localEulerAngles = new Vector3(0, 0, 270);
                openState = true;
                _vec2 = openPos;
                break;
            case states.play:
                currentState = states.play;
                notiPoint.SetActive(false);
                btnGraphic.transform.localEulerAngles = new Vector3(0, 0, 90);
                openState = false;
                _vec2 = playPos;
                break;
            default:
                break;
        }
        // The button stays disabled until AtLast runs. Killing running tweens first lets a new
        // move replace one still in progress.
        panelBtn.interactable = false;
        Go.killAllTweensWithTarget(this);
        Go.to(this, 0.5f, new GoTweenConfig().vector2Prop("recPosition", _vec2, false).onComplete(AtLast).setEaseType(goET));
    }

    void AtLast(object obj)
    {
        if(currentState != states.open)
            gosHolderPanel.SetActive(false);

        panelBtn.interactable = true;
    }

    public void NotificationPoint(int worldInd) // this method is for show which world selected at last
    {
        // Only the first positive index after a reset is kept. Calls with 0, 3 and then 5 leave
        // notiIndex at 3: 0 keeps it at or below 0, and 5 is ignored.
        if(notiIndex <=0) // if indicator isn't set, set it
        {
            notiIndex = worldInd;           
        }
    }

    public void ResetAll() // resetting worlds and notification indicators
    {
        // Start closes the panel and then calls this, so the close tween of the first call
        // replaces the one from Start.
        if (!isPooled) // pooling must called once
        {
            for (int i = 0; i < GameMaster.worlds.Count; i++) // pooling the gos
            {
                GameObject gos = Instantiate(rawObject, gosHolderPanel.transform);
                gos.transform.localScale = Vector3.one;
                gos.name = GameMaster.worlds[i].name;
                sideGos.Add(gos);
            }
            ChangePosition(states.close, GoEaseType.BackOut);
            isPooled = true;
        }
        // notiIndex is zeroed before the refresh so a fresh value can be recorded.
        notiIndex = 0;
        for (int i = 0; i < GameMaster.worlds.Count; i++)
        {           
            // worldsSprite needs at least as many entries as GameMaster.worlds, since both are
            // read with the same index.
            sideGos[i].GetComponent<SideWorldGoScript>().SetWorld(i, worldsSprite[i]);
        }

        // The point grows from zero after a half-second delay. When no index is set and the point
        // is visible, it shrinks and DisableNoti deactivates it at the end.
        if (notiIndex > 0) // if indicator isn't set , dont show it
        {
            notiPoint.SetActive(true);
            notiPoint.transform.GetChild(0).GetComponent<Image>().sprite = worldsSprite[notiIndex];
            notiPoint.transform.localScale = Vector2.zero;
            Go.to(notiPoint.transform, 0.5f, new GoTweenConfig().scale(Vector2.one, false).setDelay(0.5f).setEaseType(GoEaseType.BackOut));
        }
        else
        {
            if(notiPoint.activeInHierarchy)
            {
                Go.to(notiPoint.transform, 0.5f, new GoTweenConfig().scale(0f, false).setEaseType(GoEaseType.BackIn).onComplete(DisableNoti));
            }
            
        }
    }

    void DisableNoti(object obj)
    {
        notiPoint.SetActive(false);
    }
}
