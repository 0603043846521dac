/*
 * Handles the exit door. activa switches on its first two box colliders. A collision calls
 * cam.winner only when the other object is not a zombie and cam.getFinal is true.
 */
using UnityEngine;

public class Puerta : MonoBehaviour {
    private BoxCollider [] b;
    private Ijuego cam;
    private void Awake() {
        b = GetComponents<BoxCollider>();
        cam = Camera.main.GetComponent<Ijuego>();
    }

    public void activa() {
        b[0].enabled = true;
        b[1].enabled = true;
    }

 
    private void OnCollisionEnter(Collision collision) {
        IMono g = collision.gameObject.GetComponent<IMono>();
        if (g.getZombie()) {
            return;
        }
        if (!cam.getFinal()) {
            return;
        }
        cam.winner();
        
    }
}
