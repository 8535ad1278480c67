/*
 * Static C# wrappers around native functions bound through the "__Internal" import. They cover
 * initialising with an app key, secret, channel and flag, showing the promo, requesting the award
 * and the task list, and reporting a finished task. Every call returns void and passes its
 * arguments through unchanged.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class AlvaraPromoUnity {

	//	初始化
	[DllImport("__Internal")]
	private static extern void _initWithAppkey(string appkey,string appsecret,string chanelID,bool flag);

//	iPhone uses a [DllImport("__Internal")] notation to specify the methods exposed from the blob.
	[DllImport("__Internal")]
	private static extern void _showPushPlatWithShowType();

	/// <summary>
	/// "__Internal" only resolves when these symbols are linked into the player binary. On a build
	/// without them, the wrapper calls fail at run time.
	/// </summary>
	[DllImport("__Internal")]
	private static extern void _getAward();

	[DllImport("__Internal")]
	private static extern void _getTaskList();

	[DllImport("__Internal")]
	private static extern void _commitTaskWithEventID(string eventID);

	//	初始化
	public static void initWithAppkey(string appkey,string appsecret,string chanelID,bool flag)
	{
		_initWithAppkey(appkey, appsecret, chanelID, flag);
	}
	public static void showPushPlatWithShowType()
	{
		_showPushPlatWithShowType();
	}

	public static void getTaskList()
	{	
		_getTaskList();
	}

	public static void getAward()
	{
		_getAward();
	}
	public static void commitTaskWithEventID(string eventID)
	{
		_commitTaskWithEventID(eventID);
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
