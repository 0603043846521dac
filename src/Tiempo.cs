using UnityEngine;
using UnityEngine.UI;

public class Tiempo : MonoBehaviour {
    
    private float tt;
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

    public void setTea(float objx,bool obj) {
        original = tt = objx;
        arriba = obj;
        if (arriba) {
            Destroy(transform.GetChild(0).gameObject);
        }
        
    }

    public string wtiempo() {
        int seconds = (int)tt % 60;
        int minutes = (int)tt / 60;
        return "" + string.Format("{0:00}:{1:00}",minutes,seconds);
    }

    public void setFin() {
        activa = false;
    }

    public float getTiempo () {
        if (original != 0f) {
            return  (((original*2f)-tt)/2f);
        } else {
            return tt;
        }
    }


    private void Update() {
        if (activa) {
            if (arriba) {
                tt += Time.deltaTime;
            } else {
                tt -= Time.deltaTime;
                if (tt <= 0) {
                    setFin();
                    cam.loose();
                }
            }
            text.text = wtiempo();
        }
        
    }

}
