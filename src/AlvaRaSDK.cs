/*
 * Talks to the promo service on Android through JNI. Start fetches Unity's current activity and
 * calls a static init method on a Java class. It passes the activity, "0" and the receiver name
 * "AlvaraPromoManager". onInitSuccess sets initialized, and onExposure increments
 * GameMaster.promoCount and saves it. OnEnable keeps one persistent instance.
 */
using UnityEngine;

public class AlvaRaSDK : MonoBehaviour {
	public static AlvaRaSDK _Instance;
	private AndroidJavaClass ajc;
	private AndroidJavaObject ajo;



	public bool initialized;


	// Use this for initialization
	void OnEnable () {
		// The first instance survives scene loads, and a later copy destroys its own GameObject.
		if (_Instance == null) {
			DontDestroyOnLoad(gameObject);
			_Instance = this;
		}
		else if (_Instance != this) {
			Destroy(gameObject);
		}
	}
	void Start(){
		OnStart ();
	}


	public void OnStart () {
		// ajo stays null until this runs. ShowPromo and Initialization both pass ajo first, so
		// ShowPromo must be called after Start.
		ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");	
		ajo = ajc.GetStatic<AndroidJavaObject>("currentActivity");
		Initialization ();

	}

	public void ShowPromo() {
		AndroidJavaClass jclass = new AndroidJavaClass("com.example.zplayhtunitydemo.MainActivity");
		jclass.CallStatic("AlvaraPormoShow", new object[] {ajo, "AlvaraPromoManager"});
	}

	public void Initialization() {
		
		AndroidJavaClass jclass = new AndroidJavaClass("com.example.zplayhtunitydemo.MainActivity");

		jclass.CallStatic("AlvaraPormoInit", new object[] {ajo,"0", "AlvaraPromoManager"});
				
	}

	/**
	 * init success, can show promo after this callback
	 */
	public void onInitSuccess(string data) {
		
		// ShowPromo does not read this flag itself.
		initialized = true;

	}
	/**
	 * init faild
	 */
	public void onInitFail(string errorcode) {
		

	}


	/**
	 * preparead faild
	 */
	public void onPreparedFail(string errorcode) {

	}
	/**
	 * promo prepared
	 */
	public void onPrepared(string data) {
		
	}

	/**
	 * promo has been exposured
	 */
	public void onExposure(string data) {
		// Saving on every exposure stores the incremented count immediately rather than later.
		GameMaster.promoCount++;
		GameMaster.gameMaster.Save ();

	}
	/**
	 * promo has been closed
	 */
	public void onClosed(string data) {


	}
	/**
	 * promo has been cliked
	 */
	public void onClicked(string code) {
		

	}
	/**
	 * show promo faild
	 */
	public void onShowFail(string errorcode) {
		

	}

}
