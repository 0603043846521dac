/*
 * Turns a padlock into a one-time pickup: a non-zombie IMono entering its trigger lowers the
 * padlock count on the Ijuego camera, plays the particles, then hides and destroys the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Coins : MonoBehaviour{
	private ParticleSystem ps;
	private MeshRenderer mr;
	private BoxCollider bx;
	private Ijuego cam;
	
	void Awake(){
		ps=transform.GetChild(0).GetComponent<ParticleSystem>();
		mr=GetComponent<MeshRenderer>();
		bx=GetComponent<BoxCollider>();
		GetComponent<Animator>().speed=Random.Range(0.2f,1f);
		cam=Camera.main.GetComponent<Ijuego>();
	}
	
	void OnTriggerEnter(Collider other){
		IMono cr=other.GetComponent<IMono>();
		if(cr==null)return;
		if(cr.getZombie())return;
		StartCoroutine(destruye());
		// Disabling the collider at once stops a second trigger from counting the same padlock
		// twice.
		bx.enabled=false;
		ps.Play();
		cam.menosCandados();
	}
	
	private IEnumerator destruye(){
		yield return new WaitForSeconds(0.2f);
		cam.Fx(3);
		Destroy(gameObject,ps.duration);
		mr.enabled=false;
		yield return null;
	}
	
}
