/*
 * Moves one zombie through the maze by following a status byte read from the camera each frame.
 * The zombie walks straight along its facing and turns while it touches something. Touching the
 * player's Craft makes it face the player and calls cam.gameOver. Every collision resets the local
 * status, so the walking velocity is applied again along the new facing.
 */
using UnityEngine;

public class Zombie : MonoBehaviour, IMono {

    private Rigidbody rig;
    private Animator anim;
    public Texture[] skin;
    private Ijuego cam;

    private Vector3 anterior;
    private float angulo;
    private float dir;
    private float speed;
    private byte status;

    private bool come;


    private void Awake() {
        rig = GetComponent<Rigidbody>();
        anim = GetComponent<Animator>();
        cam = Camera.main.GetComponent<Ijuego>();
        // One random value from 1 to 1.5 sets the animation speed and the per-step turn in degrees
        // (dir). Half of it becomes the walking speed.
        float speed = UnityEngine.Random.Range(1f, 1.5f);
        anim.speed = speed;
        dir = speed;
        this.speed = speed / 2;
        // Integer Range excludes 9, so indices run from 0 to 8 and skin needs at least nine
        // textures.
        int indice = UnityEngine.Random.Range(0, 9);
        GetComponentInChildren<SkinnedMeshRenderer>().material.SetTexture("_MainTex",skin [indice]);
    }

    private void Start() {
        iniAngulo();
    }

    private void Update() {
        // Each case acts only when the camera's value differs from the local status. 0 halts with
        // the collider off, 1 enables the collider and walk animation, 2 sets velocity once, and 3
        // freezes. Case 3 stores 0, not 3, so it repeats every frame while the camera stays at 3.
        switch (cam.getZombieStatus()) {
            case 0:
                if (status != 0) {
                    GetComponent<CapsuleCollider>().enabled = false;
                    anim.SetInteger("x",0);
                    status = 0;
                    rig.velocity = Vector3.zero;
                }
                break;
            case 1:
                if (status != 1) {
                    GetComponent<CapsuleCollider>().enabled = true;
                    anim.SetInteger("x",1);
                    status = 1;
                }
                break;
            case 2:
                if (status != 2) {
                    rig.velocity = transform.forward * speed;
                    status = 2;
                }
                break;
            case 3:
                if (status != 3) {
                    GetComponent<CapsuleCollider>().enabled = false;
                    if (!come) {
                        anim.SetInteger("x", 0);
                    } else {
                        anim.SetInteger("x", 2);
                    }
                    status = 0;
                    rig.velocity = Vector3.zero;
                }
                
                break;
        }
    }
    
    private void OnCollisionEnter(Collision collision) {
        /* Si colisiona con el pacman */
        if (collision.gameObject.GetComponent<Craft>()!=null) {
            come = true;
            Vector3 lookAt = cam.getPos() - transform.position;
            rig.rotation = Quaternion.LookRotation(lookAt);
            cam.gameOver();
        } 
        // Setting 1 makes the next Update, while the camera is in status 2, set the velocity again
        // along the current facing.
        status = 1;
        // Range(0, 5) gives 0 to 4. Values 0 and 3 flip the turn direction, a 2 in 5 chance.
        int k = UnityEngine.Random.Range(0, 5);
        dir = k == 0 || k == 3 ? dir * -1 : dir;
    }

    private void OnCollisionStay(Collision collisionInfo) {
        // While in contact, the zombie turns dir degrees per physics step and keeps status 1, so
        // Update keeps re-aiming its velocity until it is free.
        if (!come) {
            status = 1;
            angulo += dir;
            if (angulo >= 360) {
                angulo = 0;
            }
            rig.MoveRotation(Quaternion.Euler(0f, angulo, 0f));
        }
        
    }
    private void iniAngulo() {
        // Range(0, 3) yields 0, 1 or 2, so the start facing is 90, 180 or 270 degrees.
        switch (UnityEngine.Random.Range(0, 3)) {
            case 0:
                angulo = 90;
                break;
            case 1:
                angulo = 180;
                break;
            case 2:
                angulo = 270;
                break;
        }
        rig.MoveRotation(Quaternion.Euler(0f, angulo, 0f));
    }

    private float ang(Vector2 vec1, Vector2 vec2) {
        Vector2 b = vec2 - vec1;
        float c = vec2.y < vec1.y ? 1.0f : -1.0f;
        return Vector2.Angle(Vector2.right, b) * c;
    }
    
    public bool getZombie() {
        // Puerta relies on this to ignore zombies at the door.
        return true;
    }
}
