/*
 * Static fields carry level settings across scene loads; the instance methods call into the
 * Android activity.
 */
using UnityEngine;

public class GameData{
	
	public static int levelType,ids;
	public static byte TipoCarga;
	public static byte TexMono,TexStage;
	public static bool buy,zombie;
	private System.DateTime splash;
	
	public void interact(int t){
		AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
    	AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
    	obj_Activity.Call("runOnUiThread", new AndroidJavaRunnable( () => {
    		obj_Activity.Call("interact",t);
    	}));
	}
	
	public void showFull(){
		// On one instance, a call goes through only once splash has passed, and splash then moves
		// a minute ahead; a new instance's first call always passes.
		if(System.DateTime.Now.CompareTo(splash)>=0){
			splash=System.DateTime.Now.Add(System.TimeSpan.FromMinutes(1));
			interact(3);
		}
	}
}
