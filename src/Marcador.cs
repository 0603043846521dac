/*
 * Fills an end-of-level panel, either with a title and a red message or with a time shown as mm:ss
 * (e.g. 125.7 shows 02:05). The sixth child is removed in the message case, and in the time case
 * only for generated levels (TipoCarga 0).
 */
using UnityEngine.UI;
using UnityEngine;

public class Marcador : MonoBehaviour {
    private Text titulo;
    private Text text;

    private void Awake() {
        titulo = transform.GetChild(1).GetComponent<Text>();
        text = transform.GetChild(4).GetComponent<Text>();
    }

    public void setText(string titulo,string texto) {
        this.titulo.text = titulo;
        text.color = Color.red;
        text.text = texto;
        Destroy(transform.GetChild(5).gameObject);
    }

    public void setText(float f) {
        int seconds = (int)f % 60;
        int minutes = (int)f / 60;
        text.text = string.Format("{0:00}:{1:00}", minutes, seconds);
        if (GameData.TipoCarga==0) {
            Destroy(transform.GetChild(5).gameObject);
        }
    }
}
