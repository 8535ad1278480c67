/*
 * Animates a panel and its row of arrows with Go tweens. On enable, the panel scales in and the
 * arrows shrink to zero. During game over, every 2.5 seconds the arrows pop in with a small
 * stagger, and when the last one finishes they shrink out again. PanelAnimatedOut flattens the
 * panel and deactivates it, and OnDisable zeroes the scale so the next enable grows it from
 * nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class SlideToNextWorld : MonoBehaviour {

	public List<GameObject> gos;

	float tempTimer ;
	float timer =2.5f;

	void OnEnable ()
	{
		PanelAnimatedIn ();
		AfterArrowIn ();
		// Starting at 2 makes the first pop-in come 0.5 s into game over.
		tempTimer = 2f;
	}

	void OnDisable ()
	{
		transform.localScale = new Vector3 (0f, 0f, 0f);
	}

	void Update ()
	{
		if (GameController.gc.gameover) {
			tempTimer += Time.deltaTime;
		}

		if (tempTimer >= timer) {
			ArrowAnimateNameIn ();
			tempTimer = 0f;
		}
	}

	public void ArrowAnimateNameIn ()
	{
		for (int i = 0; i < gos.Count; i++) {
			// Only the last arrow's tween calls AfterArrowIn, so shrinking starts once the whole
			// row has grown. Existing tweens are killed first so they don't fight.
			if (i < gos.Count - 1) {
				Go.killAllTweensWithTarget (gos [i].transform);
				Go.to (gos[i].transform, 0.5f,
					new GoTweenConfig ().scale (1f, false).setEaseType(GoEaseType.BackInOut).setDelay(i * 0.01f)
				);
			} else {
				Go.killAllTweensWithTarget (gos [i].transform);
				Go.to (gos[i].transform, 0.5f,
					new GoTweenConfig ().scale  (1, false).onComplete(AfterArrowIn).setEaseType(GoEaseType.BackInOut).setDelay(i * 0.01f));
			}
		}
	}

	public void AfterArrowIn (object obj = null)
	{
		for (int i = 0; i < gos.Count; i++) {
			Go.killAllTweensWithTarget (gos [i].transform);
			Go.to (gos[i].transform, 0.5f,
				new GoTweenConfig ().scale(0f, false).setEaseType(GoEaseType.BackIn).setDelay(i*0.01f));
		
		}
	}

	public void PanelAnimatedIn ()
	{
		Go.to (transform, 0.5f,
			new GoTweenConfig ()
			.scale (1, false)
			.setDelay(0.1f).setEaseType(GoEaseType.BackInOut)
		);
	}

	public void PanelAnimatedOut ()
	{
		Go.to (transform, 0.5f,
			new GoTweenConfig ()
			.scale (new Vector3 (0f, 1f, 0f), false).onComplete(AfterOut).setEaseType(GoEaseType.BackIn)
		);
	}

	void AfterOut (object obj)
	{
		gameObject.SetActive (false);
	}
}
