/*
 * Caches the Puerta on the first grandchild at Start and forwards activa to it.
 */
using UnityEngine;

public class Door : MonoBehaviour {
	private Puerta puerta;
	
	void Start () {
		puerta=transform.GetChild(0).GetChild(0).GetComponent<Puerta>();
	}
	
	void activa(){
		puerta.activa();
	}
}
