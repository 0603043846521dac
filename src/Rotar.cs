/*
 * Spins its rigidbody about the vertical axis, starting at 90 degrees and adding 0.5 degrees times
 * direccion each frame. At start it sets the animator integer x to 5.
 */
using UnityEngine;

public class Rotar : MonoBehaviour {
    private Rigidbody rig;
    private float rota;
    public int direccion;

    private void Start() {
        rota = 90;
        rig = GetComponent<Rigidbody>();
        GetComponent<Animator>().SetInteger("x", 5);
    }

    private void Update() {
        rig.MoveRotation( Quaternion.Euler(new Vector3(0f, rota, 0f)));
        rota += 0.5f* direccion;
        if (rota >= 360) {
            rota = 360 - rota;
        }
    }
}
