/*
 * Sets up one button in the worlds side panel and lets it switch the main view to that world.
 * SetWorld resets the badges and then picks one of three states: coming soon, locked by total
 * stars, or open with collected/max stars. An open world that has never been played, and is not
 * the current one, is flagged as new. GoToWorld hands the actual move to ChangeWorld.
 */
using UnityEngine;
using UnityEngine.UI;

public class SideWorldGoScript : MonoBehaviour {

	public int wIndex;
	public Button wButton;
	public Text wText;
	public GameObject wLock;
	public GameObject wUC;
	public Text wNew;
	public Color lockColor;

	bool isOpen;

	public void SetWorld (int worldIndex,Sprite wSprite)
	{
		wIndex = worldIndex;
		wButton.gameObject.GetComponent<Image> ().sprite = wSprite;
		wLock.SetActive (false);
		wUC.SetActive (false);
		wNew.gameObject.SetActive (false);
		wNew.GetComponent<NotificationClass> ().enabled = false;
		wNew.text = SmartLocalization.LanguageManager.Instance.GetTextValue (GameMaster.worlds [wIndex].name);
		wNew.color = BackgroundChanger.bc.skycolors [wIndex];
		wNew.GetComponent<Outline> ().effectColor = BackgroundChanger.bc.textcolors [wIndex];
		// Coming soon is checked first, so it overrides the star lock.
		if (GameMaster.worlds [wIndex].commingSoon) {
			wUC.SetActive (true);
			wNew.gameObject.SetActive (false);
			wButton.gameObject.GetComponent<Image> ().color = Color.black;
			wText.text = "";
			isOpen = false;
		} else if (GameMaster.worlds [wIndex].neededStarToOpen > GameMaster.collectedStars) {
			wLock.SetActive (true);
			wNew.gameObject.SetActive (false);
			wButton.gameObject.GetComponent<Image> ().color = lockColor;
			// Shows the stars still missing: for example, needing 30 with 18 collected gives "need
			// 12".
			wText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("need") + " " + (GameMaster.worlds[wIndex].neededStarToOpen - GameMaster.collectedStars).ToString();
			isOpen = false;
		} else {
			wButton.gameObject.GetComponent<Image> ().color = Color.white;
			wText.text = GameMaster.worlds [wIndex].collectedStar.ToString () + "/" + GameMaster.worlds [wIndex].maxStar.ToString ();
			// The first part always holds in this branch, so only the unplayed and not-current
			// checks decide the "new" badge.
			if (GameMaster.collectedStars >= GameMaster.worlds [wIndex].neededStarToOpen && GameMaster.worlds [wIndex].isPlayed == false
			    && GameMaster.worlds [wIndex].levelIndex != ChangeWorld.change.worldIndex) {
				wNew.gameObject.SetActive (true);
				WorldsSidePanelScript.wsp.NotificationPoint (wIndex);
				wNew.GetComponent<NotificationClass> ().enabled = true;
			}
			isOpen = true;
		}

		// For the world shown now, the highlight slider moves under this button, and the name
		// label appears only if the world is open.
		if (wIndex == ChangeWorld.change.worldIndex) {
			ChangeSliderPosition ();
			if (isOpen)
				wNew.gameObject.SetActive (true);
		}
	}

	public void GoToWorld ()
	{
		// Clicks are ignored while a change is running or when this world is already shown.
		if (!ChangeWorld.change.onChange && ChangeWorld.change.worldIndex != wIndex) {
			AudioLibrary.al.PlayClickSound ();
			int currentIndex = ChangeWorld.change.worldIndex;
			// The index is set to the neighbour of wIndex on the current world's side, and then
			// the matching swipe is called. For example, going from 1 to 4 sets the index to 3 and
			// calls SwipeRight.
			if (currentIndex < wIndex) {
				ChangeWorld.change.worldIndex = wIndex - 1;
				ChangeWorld.change.SwipeRight ();
			} else {
				ChangeWorld.change.worldIndex = wIndex + 1;
				ChangeWorld.change.SwipeLeft ();
			}
		}
	}

	public void ChangeSliderPosition ()
	{
		// Reparenting the slider and making it the first child draws it behind the button's other
		// UI before BgSlider is tweened to zero.
		WorldsSidePanelScript.wsp.bgSlide.transform.SetParent (this.transform);
		WorldsSidePanelScript.wsp.bgSlide.transform.SetSiblingIndex (0);

		Go.to (WorldsSidePanelScript.wsp, 0.5f, 
			new GoTweenConfig ()
			.vector2Prop ("BgSlider", Vector2.zero, false)
			.setEaseType (GoEaseType.BackInOut)
		);
	}

}
