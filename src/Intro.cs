/*
 * Writes the level briefing from JuegoCam's padlock count and time string; zombie mode replaces
 * the time clause.
 */
using UnityEngine;
using UnityEngine.UI;

public class Intro : MonoBehaviour {

	void Start () {
		Ijuego cam=Camera.main.GetComponent<Ijuego>();
		int ca=cam.getCandados();
		string t=cam.getTiempo();
		// "01:30" gives " mins", "00:45" gives " secs", and "00:00" means there is no limit.
		string m=int.Parse(t.Substring(0,2))>0 ? " mins":" secs";
		t=t == "00:00" ? "\nthere is <color=#F9C094FF>no time limit</color>":"in less\nthan <color=#F9C094FF>"+t+"</color>"+m;
		if(GameData.zombie){
			t="do not\nlet them <color=#F9C094FF>catch you</color>";
		}
		transform.GetChild(2).GetComponent<Text>().text="Destroys <color=#F9C094FF>"+ca+"</color> padlocks\nto open the door\nand escape, "+t;
	}

}
