/*
 * Runs the selection screen for character skins and stages. launch starts press, which plays a
 * click, waits 0.1 s, then steps one of two wrapping indices, rebuilds the preview object and
 * saves the index under PlayerPrefs "p" or "s". Start restores both saved indices, so the screen
 * opens on the last choice.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CustomCam : MonoBehaviour,ICamara{
	
	public GameObject craft;
	public GameObject mundo;
	 
	private GameObject model,barda;
	private int i,mx,i2,mx2;
	/// <summary>
	/// The order must match the textura array in JuegoCam, because both read the same saved index
	/// "p"; the same holds for stage and "s".
	/// </summary>
	string[] textura=new string[]{"baseball","zombie",
		"moltres","girl","vegeta","karate",
		"pika","poke","goku","rosa","lavigne",
		"venom","capitan","nina","verza",
		"splatoon","tortuga","joker","policia",
		"trump","rayas","bikini","mesi",
		"jeff","pig","lego", "mercury",
		"chuky", "spider","ads","random"
	};
	string[] stage=new string[]{"u","a","d","s","r","t","z","ran"};
	
	private AudioSource[] sonido;
	private bool withSound;
	
	void Start(){
		// A stored "sonido" of 1 turns sound off; the default 0 leaves it on.
		withSound=PlayerPrefs.GetInt("sonido")==1 ? false:true;
		sonido=GetComponents<AudioSource>();
		mx=textura.Length;
		mx2=stage.Length;
		i2=PlayerPrefs.GetInt("s");
		i=PlayerPrefs.GetInt("p");
		viste(i,1);
		getStage(i2);
	}
	
	void Update () {
	}
	
	public void click(){}
	
	public void launch(int id){
		StartCoroutine(press(id));
	}
	
	private void viste(int n,int dir){
		if(model!=null){
			Destroy(model);
		}
		model=Instantiate(craft);
		// direccion is 1 at start and when stepping back, and -1 when stepping forward.
		model.GetComponent<Rotar>().direccion=dir;
		Texture myTexture=Resources.Load<Texture>(textura[n]);
		SkinnedMeshRenderer smr=model.transform.GetChild(0).GetComponent<SkinnedMeshRenderer>();
		smr.material.SetTexture("_MainTex",myTexture);
	}
	
	
	private void getStage(int n){
		if(barda!=null){
			Destroy(barda);
		}
		barda=Instantiate(mundo);
		// The stage preview uses the stage code plus "2", the same texture JuegoCam puts on walls.
		Texture myTexture=Resources.Load<Texture>(stage[n]+"2");
		MeshRenderer mr=barda.GetComponent<MeshRenderer>();
		mr.material.SetTexture("_MainTex",myTexture);
	}
	
	private void siguiente(){
		i++;
		if(i==mx)i=0;
		viste(i,-1);
		personaje(i);
	}
	
	private void siguiente2(){
		i2++;
		if(i2==mx2)i2=0;
		getStage(i2);
		setStage(i2);
	}
	
	private void anterior2(){
		if(i2==0){
			i2=mx2-1;
		}else{
			i2--;
		}
		getStage(i2);
		setStage(i2);
	}
	
	private void anterior(){
		if(i==0){
			i=mx-1;
		}else{
			i--;
		}
		viste(i,1);
		personaje(i);
	}

	private void personaje(int obj){
		PlayerPrefs.SetInt("p",obj);
		PlayerPrefs.Save();
	}
	private void setStage(int obj){
		PlayerPrefs.SetInt("s",obj);
		PlayerPrefs.Save();
	}
	
	private IEnumerator press(int id){
		if(withSound){
			sonido[0].Play();
		}
		yield return new WaitForSeconds(0.1f);
		switch (id) {
			case 0: SceneManager.LoadScene("Menu");  break;
			case 1: siguiente(); break;
			case 2: anterior(); break;
			case 3: siguiente2(); break;
			case 4: anterior2(); break;
		}
		yield return null;
	}
	
}
