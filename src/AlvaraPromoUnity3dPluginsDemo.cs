/*
 * Draws five IMGUI buttons, each calling one AlvaraPromoUnity wrapper, so the native promo bridge
 * can be exercised by hand.
 */
using UnityEngine;

public class AlvaraPromoUnity3dPluginsDemo : MonoBehaviour {

	public Texture Button0;
	public Texture Button1;

	void OnGUI() {

		// The style is rebuilt and the font reloaded on every OnGUI pass. If Resources.Load finds
		// no font, font is null and the skin's default font is used.
		GUIStyle buttonStyle = new GUIStyle(GUI.skin.button);
		buttonStyle.fontSize = 30;
		//添加字体
		Font customFont = (Font)Resources.Load("Fonts/comic", typeof(Font));//字体位置
		buttonStyle.font = customFont;
		buttonStyle.normal.textColor = Color.white;
		buttonStyle.hover.textColor = Color.white;
		
		// Rects are fixed pixel positions, so the layout does not scale with screen size.
		if(GUI.Button(new Rect(40, 144, 220, 150),"device init",buttonStyle)) {
			//按钮功能
			AlvaraPromoUnity.initWithAppkey("YOUR_APP_KEY", "YOUR_APP_SECRET" ,"zy005",false);
			
		}
		if(GUI.Button(new Rect(40, 364, 220, 150),"show pushplat",buttonStyle)) {
			//按钮功能
			AlvaraPromoUnity.showPushPlatWithShowType();

		}
		if(GUI.Button(new Rect(300, 364, 220, 150),"get award",buttonStyle)) {
			//按钮功能
			AlvaraPromoUnity.getAward();
		}
		if(GUI.Button(new Rect(40, 624, 220, 150),"get TaskList",buttonStyle)) {
			//按钮功能

			AlvaraPromoUnity.getTaskList();
		}
		if(GUI.Button(new Rect(300, 624, 220, 150),"TaskList report",buttonStyle)) {

			// Reports the literal "eventID" as the finished task's identifier.
			AlvaraPromoUnity.commitTaskWithEventID ("eventID");

			
		}
	}
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
