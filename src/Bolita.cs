/*
 * Acts as an on-screen joystick knob. Dragging keeps it inside a circle around its start point and
 * turns the offset into an angle that goes to cam.camina. regresa snaps it back and calls
 * cam.alto.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Bolita : MonoBehaviour {

    private Vector3 ini;
    private float mg;
    private Ijuego cam;

    private void Awake() {
        cam = Camera.main.GetComponent<Ijuego>();
        float ratio = (float)Screen.width / Screen.height;
        // The drag radius in pixels scales with the aspect ratio. For 1920x1080 the ratio is about
        // 1.78, which gives a radius near 44.
        mg = 25 * ratio;
    }

    private void Start() {
        ini = transform.position;
    }

    public void arrastra(BaseEventData evt) {
        Vector3 actual = (evt as PointerEventData).position;
        transform.position = Vector3.ClampMagnitude(actual - ini,mg) + ini;
        Vector3 fin = transform.position;
        /* recupera el angulo*/
        float ang = this.ang(fin,ini);
        cam.camina(ang);
    }
    
    /* recupera el angulo*/
   private float ang (Vector2 vec1, Vector2 vec2) {
        Vector2 b = vec2 - vec1;
        float c = (vec2.y < vec1.y) ? 1.0f : -1.0f;
        return Vector2.Angle(Vector2.right, b) * c;
    }

    public void regresa() {
        transform.localPosition = Vector3.zero;
        cam.alto();
    }
}
