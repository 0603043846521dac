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
	// The maps server's base address; get.aspx and set.aspx are read from under it.
	public static string servidor="http://203.0.113.10/maze/";
	private static System.DateTime splash;
	
	public void interact(int t){
		AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
    	AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
    	obj_Activity.Call("runOnUiThread", new AndroidJavaRunnable( () => {
    		obj_Activity.Call("interact",t);
    	}));
	}
	
	public void showFull(){
		// splash is shared by every instance: a call goes through only once splash has passed, and
		// splash then moves a minute ahead, so the ad shows at most once a minute.
		if(System.DateTime.Now.CompareTo(splash)>=0){
			splash=System.DateTime.Now.Add(System.TimeSpan.FromMinutes(1));
			interact(3);
		}
	}
}
