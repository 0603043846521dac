/*
 * Drives a level clock shown as mm:ss in a Text. It counts up when arriba is set and down
 * otherwise. A countdown that reaches zero stops itself and calls cam.loose once.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tiempo : MonoBehaviour {
    
    private float actual;
    private float original;

    private Text text;

    private bool activa;
    private bool arriba;
    private Ijuego cam;

    private void Awake() {
        text = GetComponent<Text>();
        cam = Camera.main.GetComponent<Ijuego>();
        activa = true;
    }

    public void setTiempo(float tiempo,bool arriba) {
        // original keeps the starting value for getTiempo. Counting up also removes the first
        // child.
        original = actual = tiempo;
        this.arriba = arriba;
        if (arriba) {
            Destroy(transform.GetChild(0).gameObject);
        }
        
    }

    public string wtiempo() {
        int seconds = (int)actual % 60;
        int minutes = (int)actual / 60;
        return string.Format("{0:00}:{1:00}",minutes,seconds);
    }

    public void setFin() {
        activa = false;
    }

    public float getTiempo () {
        if (original != 0f) {
            // Returns original minus half the remaining time. For example, original 60 and actual
            // 20 give (120 - 20) / 2 = 50. With original 0 it returns the elapsed count-up time.
            return  (((original*2f)-actual)/2f);
        } else {
            return actual;
        }
    }


    private void Update() {
        if (activa) {
            if (arriba) {
                actual += Time.deltaTime;
            } else {
                actual -= Time.deltaTime;
                if (actual <= 0) {
                    setFin();
                    cam.loose();
                }
            }
            text.text = wtiempo();
        }
        
    }

}
