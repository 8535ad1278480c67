/*
 * Shares the score after game over. Capture hides the HUD panels, shows the share panel, asks
 * NativeShare to share a screenshot with a localized caption, and restores the layout at the end
 * of the frame. The first share ever also shows a notification, plays a credits sound and saves
 * the shared flag.
 */
using UnityEngine;
using System.Collections;

public class ShareHandler : MonoBehaviour {

	public static ShareHandler _Instance;

	public GameObject worldsPanel;
	public GameObject buttonsPanel;
	public GameObject starPanel;
	public GameObject keyPanel;
	public GameObject lifePanel;
	public GameObject sharePanel;

	void Awake ()
	{
		_Instance = this;
	}

	public void StartCapture ()
	{
		// Sharing is only possible on the game-over screen.
		if (!GameController.gc.gameover)
			return;

		StartCoroutine ("Capture");
	}

	IEnumerator Capture ()
	{
		DeactiveAll ();
		GetComponent<NativeShare> ().ShareScreenshotWithText(SmartLocalization.LanguageManager.Instance.GetTextValue("beatMyScore"));
		// Restoring waits until the current frame finishes, so that frame is still drawn with the
		// HUD hidden.
		yield return new WaitForEndOfFrame ();

		RemoveScreenShot ();
	}

	void RemoveScreenShot ()
	{
		ActiveAll ();
		// The shared flag makes the reward one-time, and Save persists it.
		if (!GameMaster.shared) {
			GameController.gc.ShowNewNotification(true);
			AudioLibrary.al.CreditsSound ();
			GameMaster.shared = true;
			GameMaster.gameMaster.Save ();
		}
	}

	void DeactiveAll ()
	{
		worldsPanel.SetActive (false);
		buttonsPanel.SetActive (false);
		starPanel.SetActive (false);
		keyPanel.SetActive (false);
		lifePanel.SetActive (false);
		sharePanel.SetActive (true);
	}

	void ActiveAll ()
	{
		worldsPanel.SetActive (true);
		buttonsPanel.SetActive (true);
		starPanel.SetActive (true);
		keyPanel.SetActive (true);
		lifePanel.SetActive (true);
		sharePanel.SetActive (false);

		AchievementSystem.achSys.CharacterAchievement (FriendNameEnum.Friends.knox.ToString());
	}

}
