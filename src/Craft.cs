/*
 * Moves the player's character by setting rigidbody velocity and facing, and mirrors each state
 * into the Animator integer "x": golpea sets 2, winner 3, looser 4, Stop 0, and hitting a Zombie
 * sets 6.
 */
using UnityEngine;

public class Craft : MonoBehaviour,IMono {
	
	private Animator animator;
	private Rigidbody rig;
	private int est,ant;
	private Ijuego cam;
	 
	void Awake () {
		animator=GetComponent<Animator>();
		rig=GetComponent<Rigidbody>();
		cam=Camera.main.GetComponent<Ijuego>();
	}
	
	void Start () {
	}
	
	void OnCollisionEnter(Collision col){
		if(col.gameObject.GetComponent<Zombie>()!=null){
			anim(6);
			rig.velocity=Vector3.zero;
		}
	}
	
	private void anim(int est){
		this.est=est;
		animator.SetInteger("x",this.est);
	}
	
	public void  golpea(){
		// The state is saved only if it is not already 2, so repeated calls still let
		// RestorePreviousAnim return to the state before the first one.
		if(est!=2){
			ant=est;
		}
		anim(2);
	}
	
	public bool getZombie(){
		return false;
	}
	
	public void camina(float angulo){
		// Only state 0 switches to 1; states set by golpea, winner, looser or a Zombie collision
		// keep their animation while moving.
		if(est<1){
			anim(1);
		}
		rig.MoveRotation(Quaternion.Euler(0,angulo,0));
		rig.velocity=transform.forward*3f;
	}
	
	public void Stop(){
		anim(0);
		rig.velocity=Vector3.zero;
	}
	
	public void OnFootstep(int i){
		cam.Fx(i);
	}
	
	public void RestorePreviousAnim(){
		anim(ant);
	}
	
	public void looser(bool tipo){
		rig.velocity=Vector3.zero;
		anim(4);
	}
	
	public void winner(bool tipo){
		if(!tipo){
			transform.rotation=Quaternion.Euler(0,270,0);
		}else{
			transform.rotation=Quaternion.Euler(0,90,0);
		}
		rig.velocity=Vector3.zero;
		anim(3);
	}
	
}
