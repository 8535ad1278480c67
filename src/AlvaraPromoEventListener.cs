/*
 * Logs the promo service's init, show and failure notifications. It subscribes to
 * AlvaraPromoManager's static events while enabled and unsubscribes when disabled. On the WP8Player
 * platform it removes itself in Awake instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlvaraPromoEventListener : MonoBehaviour {
	void Awake()
	{
		if (Application.platform == RuntimePlatform.WP8Player) {
			Destroy (GetComponent<AlvaraPromoEventListener> ());
			return;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnEnable () {
		AlvaraPromoManager.pushInitSuccessEvent += pushInitSuccessEvent;
		AlvaraPromoManager.pushShowSuccessEvent += pushShowSuccessEvent;
		AlvaraPromoManager.AlvaraPromoFailedEvent += AlvaraPromoFailedEvent;
	}
	/// <summary>
	/// Because the events are static, leaving the handlers attached would keep calling this
	/// component after it is disabled or destroyed. Each removal here must therefore match an
	/// addition in OnEnable.
	/// </summary>
	void OnDisable() {
		AlvaraPromoManager.pushInitSuccessEvent -= pushInitSuccessEvent;
		AlvaraPromoManager.pushShowSuccessEvent -= pushShowSuccessEvent;
		AlvaraPromoManager.AlvaraPromoFailedEvent -= AlvaraPromoFailedEvent;
	}
	
	public void pushInitSuccessEvent() {
		Debug.Log("push plat init success");
	}
	public void pushShowSuccessEvent() {
		Debug.Log("push plat show success");
	}
	public void getAwardSuccessEvent(string data) {
		
		Debug.Log("get award success");
		
	}

	public void getTaskListSuccessEvent(string data) {
		Debug.Log("push plat TaskList success");
	}

	public void getTaskFinishReportSuccessEvent(string data) {
		Debug.Log("TaskList report success");
	}
	/// <summary>
	/// Logs a fixed marker first, then the error text the manager passed in.
	/// </summary>
	public void AlvaraPromoFailedEvent(string error) {
		Debug.Log("alvara failed");
		Debug.Log(error);
	}
}
