/*
 * Turns the promo service's callbacks into static C# events: each public method raises its
 * matching event with the same payload. Awake stores the instance in init. It also renames the
 * GameObject to the class name, which is the name AlvaRaSDK hands to the Android side. On WP8Player
 * the component removes itself before either step.
 */
using UnityEngine;
using System;

public class AlvaraPromoManager : MonoBehaviour {
	static public AlvaraPromoManager init;

	public static event Action pushInitSuccessEvent;
	public static event Action pushShowSuccessEvent;
	public static event Action<string> getAwardSuccessEvent;
	public static event Action<string> getTaskListSuccessEvent;
	public static event Action<string> AlvaraPromoFailedEvent;

	void Awake()
	{
		if (Application.platform == RuntimePlatform.WP8Player) {
			Destroy (GetComponent<AlvaraPromoManager> ());
			return;
		}
		init = this;
		// GetType().ToString() yields "AlvaraPromoManager". This must keep matching the receiver
		// name that AlvaRaSDK passes, or the callbacks will not find this object.
		this.gameObject.name = this.GetType().ToString();

	}


	void Update () {
		}
		
	
	/**
	 * push平台初始化成功
	 */
	public void pushInitSuccess()
	{
		// With no subscribers the event is null, and invoking it would throw. The check makes an
		// unheard callback a no-op, and every method below repeats it.
		if (AlvaraPromoManager.pushInitSuccessEvent != null)
		{
			AlvaraPromoManager.pushInitSuccessEvent();
		}

	}
	/**
	 * push平台展示成功
	 */
	public void pushShowSuccess()
	{
		if (AlvaraPromoManager.pushShowSuccessEvent != null)
		{
			AlvaraPromoManager.pushShowSuccessEvent();
		}
	}
	/**
	 * 有积分添加的时候会收到回调
	 */
	public void getAwardSuccess(String data)
	{

		if (AlvaraPromoManager.getAwardSuccessEvent != null)
		{
			AlvaraPromoManager.getAwardSuccessEvent(data);
		}
	}
	/**
	 * 收到任务列表回调
	 */
	public void getTaskListSuccess(String data)
	{
		if (AlvaraPromoManager.getTaskListSuccessEvent != null)
		{
			AlvaraPromoManager.getTaskListSuccessEvent(data);
		}
	}
	public void AlvaraPromoFailed(String error)
	{
		if (AlvaraPromoManager.AlvaraPromoFailedEvent != null)
		{
			AlvaraPromoManager.AlvaraPromoFailedEvent(error);
		}
	}
}
