/*
 * Opens and closes a watch-later popup using scale tweens. ShowWatchLater closes the worlds side
 * panel, grows the holder from zero, and clears GameController.gc.canMinimizeApp. CloseWatchLater,
 * or Escape while watchLaterShown is set, shrinks the holder back and sets the flag again. The
 * panel is hidden only when the shrink finishes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class WatchLaterHandler : MonoBehaviour 
{

	public static WatchLaterHandler _Instance;

	public GameObject watchPanel;
	public GameObject watchHolder;

	public bool watchLaterShown;


	void Awake () 
	{
		_Instance = this;
		watchLaterShown = false;
		watchPanel.SetActive (false);

	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Input.GetKeyDown (KeyCode.Escape) && watchLaterShown) 
		{
			CloseWatchLater ();

		}

	}

	public void ShowWatchLater()
	{
		ResetPanels ();
		watchLaterShown = true;
		GameController.gc.canMinimizeApp = false;
		watchPanel.SetActive (true);

		Go.to (watchHolder.transform, 0.5f, new GoTweenConfig ().scale (1f, false).setEaseType (GoEaseType.BackOut));		

	}

	public void CloseWatchLater()
	{
		watchLaterShown = false;
		GameController.gc.canMinimizeApp = true;
		// This stops an open tween that is still running, so it cannot fight the close tween over
		// the scale.
		Go.killAllTweensWithTarget (watchHolder.transform);
		Go.to (watchHolder.transform, 0.5f, new GoTweenConfig ().scale (0.0f, false).onComplete (OnComplete).setEaseType (GoEaseType.BackIn));

	}

	void OnComplete(AbstractGoTween obj)
	{
		watchPanel.SetActive (false);
	}

	void ResetPanels()
	{
		WorldsSidePanelScript.wsp.ChangePosition (WorldsSidePanelScript.states.close, GoEaseType.BackIn);

		// Starting from zero scale lets the 0.5 s BackOut tween grow the popup to full size each
		// time it opens; a close tween still running is stopped first, so it cannot hide the panel.
		Go.killAllTweensWithTarget (watchHolder.transform);
		watchHolder.transform.localScale = Vector3.zero;

	}
}
