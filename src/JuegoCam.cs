/*
 * Builds and runs a maze level. Awake hides one control set, puts the saved skin and stage
 * textures on the character and the prefabs, then generates or parses a maze through the draw,
 * cargaObj and creaMoneda callbacks, counting padlocks as they are placed. Update follows the
 * character, and menosCandados opens the door when the count reaches zero. winner or loose sets
 * win, so zoom shows the result panel. Buttons reach launch: ids below 10 act at once, and the
 * rest act after a delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class JuegoCam : MonoBehaviour,ICamara,Ijuego  {
	
	public GameObject pared,puerta;
	public MeshRenderer piso;
	public Transform padre;
	public GameObject moneda;
	public Craft craft;
	public GameObject UIPause,UIFin,UICanvas;
	/// <summary>
	/// A range for one maze dimension. Int Random.Range excludes max, so levelType 0 gives 9 to 11
	/// and levelType 2 gives 18 to 32.
	/// </summary>
	private struct maxMin{
		public int min,max;
	}
	
	private Vector3 offset;
	public bool tipoCam;
	private GeneraMaze maze;
	private maxMin[] mn;
	private bool final;
	public Tiempo tiempo; 
	/// <summary>
	/// win is 0 during play, 1 after winner and 2 after loose; falla counts wall spots skipped
	/// since the last padlock.
	/// </summary>
	private byte win,falla;
	private Text candados;
	private int candadosNum;
	private Animator dePuerta;
	public AudioClip[] fx;
	private Vector3[] ceros;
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
	private string tiempoFormato;
	private AudioSource[] sonido;
	/// <summary>
	/// bloqSound marks that the playing clip has index 3 or more, so lower clips must not cut it
	/// off.
	/// </summary>
	private bool bloqSound,withSound;

	void Awake () {
		mn=new maxMin[5];
		mn[0]=new maxMin(){min=9,max=12};
		mn[1]=new maxMin(){min=15,max=18};
		mn[2]=new maxMin(){min=18,max=33};
		mn[3]=new maxMin(){min=33,max=66};
		mn[4]=new maxMin(){min=66,max=90};
		ceros=new Vector3[2];
		ceros[0]=new Vector3(-1.4f,1.5f,1.5f);
		ceros[1]=new Vector3(-1.6f,1.5f,1.5f);
		withSound=PlayerPrefs.GetInt("sonido")==1 ? false:true;
		sonido=GetComponents<AudioSource>();
		// The order matters: cargaCustom gives the wall and door prefabs their material before
		// inicia copies them, and padlocks are counted in Awake so that Intro's Start can read the
		// total.
		setControles();
		cargaCustom();
		inicia();
		if(!GameData.buy){
			new GameData().interact(6);
		}
	}
	
	public void comprado(){
		GameData.buy=true;
	}
	
	public byte getZombieStatus(){
		return 0;
	}
	
	public void gameOver(){}
	
	public Vector3 getPos(){
		return default(Vector3);
	}
	private void setControles(){
		bool izquierda=PlayerPrefs.GetInt("control")==1 ? false:true;
		
		Transform canvas=UICanvas.transform.GetChild(0);
		
		// Destroy takes effect at the end of the frame, so the second index still points at the
		// original child.
		if(izquierda){
			Destroy(canvas.GetChild(1).gameObject);
			Destroy(canvas.GetChild(4).gameObject);
		}else{
			Destroy(canvas.GetChild(0).gameObject);
			Destroy(canvas.GetChild(3).gameObject);
		}
		
	}
	private void cargaCustom(){
		int n=PlayerPrefs.GetInt("p");
		if(textura[n]=="random"){
			if(GameData.TipoCarga==1){
				n=GameData.TexMono;
			}else{
				// Range excludes the upper bound, so a random pick never lands on the final
				// "random" entry. The index used is stored in GameData, so a replay with TipoCarga
				// 1 shows the same look.
				n=UnityEngine.Random.Range(0,textura.Length-1);
			}
		}
		Texture myTexture=Resources.Load<Texture>(textura[n]);
		SkinnedMeshRenderer smr=craft.transform.GetChild(0).GetComponent<SkinnedMeshRenderer>();
		smr.material.SetTexture("_MainTex",myTexture);
		GameData.TexMono=(byte)n;
		n=PlayerPrefs.GetInt("s");
		if(stage[n]=="ran"){
			if(GameData.TipoCarga==1){
				n=GameData.TexStage;
			}else{
				n=UnityEngine.Random.Range(0,stage.Length-1);
			}
		}
		Texture tex1=Resources.Load<Texture>(stage[n]+"1");
		Texture tex2=Resources.Load<Texture>(stage[n]+"2");
		// One shared material carries the stage texture plus "2" for the walls and the door's
		// second child; the floor gets texture "1".
		Material m=new Material(Shader.Find("Mobile/Diffuse"));
		m.SetTexture("_MainTex",tex2);
		pared.GetComponent<MeshRenderer>().material=m;
		puerta.transform.GetChild(1).GetComponent<MeshRenderer>().material=m;
		piso.material.SetTexture("_MainTex",tex1);
		GameData.TexStage=(byte)n;
	}
	
	private void inicia(){
		tipoCam=false;
		Maps map=null;
		if(GameData.TipoCarga==0){
			maze=new GeneraMaze(this);
			int ancho=Random.Range(mn[GameData.levelType].min,mn[GameData.levelType].max);
			int largo=Random.Range(mn[GameData.levelType].min,mn[GameData.levelType].max);
			maze.Generar(ancho,largo,true);
			map=new Maps(padre);
			tiempo.setTiempo(0,true);
		}else if(GameData.TipoCarga==1){
			map=new Maps();
			map.parse(this);
			// A nonzero id switches to TipoCarga 2, so winning uploads under that id.
			tiempo.setTiempo(map.getTiempo(),map.getTiempo()==0 ? true:false);
			if(GameData.ids!=0)GameData.TipoCarga=2;
		}else if(GameData.TipoCarga==2){
			map=new Maps(GameData.servidor+"get.aspx");
			map.parse(this);
			tiempo.setTiempo(map.getTiempo(),false);
		}
		tiempoFormato=tiempo.wtiempo();
		offset=transform.position;
	}
	
	public void Fx(int i){
		if(!withSound){
			return;
		}
		// Example: while clip 4 plays, Fx(1) is dropped; while clip 1 plays, Fx(4) cuts in.
		if(sonido[0].isPlaying && bloqSound){
			return;
		}
		bloqSound=i>=3 ? true:false;
		sonido[0].clip=fx[i];
		sonido[0].Play();
	}
	
	
	public string getTiempo(){
		return tiempoFormato;
	}
	
	private void iniciar(){
		UICanvas.transform.GetChild(0).gameObject.SetActive(true);
		Destroy(UICanvas.transform.GetChild(1).gameObject);
		candados=UICanvas.GetComponentInChildren<Text>();
		candados.text="X "+candadosNum;
	}
	
	public int getCandados(){
		return candadosNum;
	}
	
	public void menosCandados(){
		craft.golpea();
		candadosNum--;
		candados.text="X "+candadosNum;
		// At zero, the door's Animator gets "x" 1 and getFinal starts returning true.
		if(candadosNum==0){
			dePuerta.SetInteger("x",1);
			final=true;
			Fx(4);
		}
	}
	
	public void loose(){
		Fx(6);
		UICanvas.transform.GetChild(0).gameObject.SetActive(false);
		craft.looser(tipoCam);
		win=2;
	}
	
	public void winner(){
		if(!GameData.buy)new GameData().showFull();
		Fx(5);
		tiempo.setFin();
		UICanvas.transform.GetChild(0).gameObject.SetActive(false);
		craft.winner(tipoCam);
		win=1;
	}
	
	public bool getFinal(){
		return final;
	}
	
	public void camina(float angulo){
		// With tipoCam set, the camera views from the mirrored side, so the angle is turned 180
		// degrees to keep the controls matching the screen.
		angulo=tipoCam==false ? angulo:angulo-180;
		craft.camina(angulo);
	}
	
	public void alto(){
		craft.Stop();
	}
	
	private void zoom(){
		// Each frame narrows the field of view toward 34.5. Because that target is below 35, the
		// else branch is reached; it shows one panel and resets win, so it runs only once.
		if(Camera.main.fieldOfView>35){
			Camera.main.fieldOfView=Mathf.Lerp(Camera.main.fieldOfView,34.5f,Time.deltaTime*5);
		}else{
			if(win==1){
				GameObject fin=Instantiate(UIFin);
				fin.GetComponent<Marcador>().setText(tiempo.getTiempo());
				fin.transform.SetParent(UICanvas.transform,false);
				Maps map=new Maps(tiempo.getTiempo());
				// Replays of a stored map (TipoCarga 1) are not uploaded.
				if(GameData.TipoCarga!=1) StartCoroutine(sube(map));
			}else {
				GameObject fin=Instantiate(UIFin);
				fin.GetComponent<Marcador>().setText("Level Failed!","time is up!");
				fin.transform.SetParent(UICanvas.transform,false);
			}
			win=0;
		}
	}
	
	void Update () {
		// offset is the camera's starting position, kept as its displacement from the character;
		// the 0.04 factor makes the follow lag smoothly.
		transform.position=Vector3.Lerp(transform.position,craft.transform.position+offset,0.04f);
		if(win!=0){
			zoom();
		}
	}
	
	/// <summary>
	/// Reports whether a child of padre already has this position and rotation, so draw skips
	/// duplicate walls. GetComponentsInChildren includes padre itself, so a length of 1 means there
	/// are no children yet.
	/// </summary>
	private bool hay(int  tipo,float x,float z){
		Vector3 po=new Vector3(0,0,0);
		Quaternion rs;
		if(tipo==2){
			rs=Quaternion.Euler(0,90,0);
			po.x=x-3;po.z=z;
		}else{
			rs=Quaternion.Euler(0,0,0);
			po.x=x;po.z=z;
		}
		Transform[] ts=padre.GetComponentsInChildren<Transform>();
		if(ts.Length==1){
			return false;
		}
		foreach(Transform t in ts){
			if(po == t.position && rs == t.rotation)return true;
		}
		return false;
	}
	
	public void cargaObj(int tipo,Vector3 pos,Quaternion rot){
		GameObject ob;
		bool isDoor=false;
		if(tipo==0){
			ob=pared;
		}else if(tipo==1){
			ob=moneda;
			candadosNum++;
		}else{
			ob=puerta;
			isDoor=true;
		}
		GameObject g=Instantiate(ob);
		g.transform.position=pos;
		g.transform.rotation=rot;
		g.transform.SetParent(padre,true);
		if(isDoor){
			dePuerta=g.GetComponent<Animator>();
		}
	}
	private void creaMoneda(Vector3 pos){
		// falla/2 shrinks the range after misses: 0 misses give 1 in 5, 4 misses give 1 in 3, and
		// 8 misses make placement certain.
		if(UnityEngine.Random.Range(0,5-falla/2)!=0){
			falla++;
			return;
		}
		falla=0;
		// Example: a wall at x 0, z 0 gives pos x -3, so the padlock lands at (-1.4, 1.5, 1.5),
		// which matches ceros[0] and is skipped.
		bool eje=pos.x<=-3 ? true:false;
		pos.z+=1.5f;
		if(!eje){
			pos.x-=1.6f; 
		}else{
			pos.x+=1.6f;
		}
		pos.y=1.5f;
		if(pos==ceros[0] || pos==ceros[1]){
			falla++;
			return;
		}
		GameObject mon=Instantiate(moneda);
		mon.transform.position=pos;
		mon.transform.SetParent(padre,true);
		candadosNum++;
	}
	public void draw(int tipo,float x,float z,bool espuerta,int val){
		if(hay(tipo,x,z))return;
		GameObject obj=!espuerta ? Instantiate(pared):Instantiate(puerta);
		if(espuerta){
			dePuerta=obj.GetComponent<Animator>();
		}
		Vector3 po=obj.transform.position;
		if(tipo==2){
			obj.transform.Rotate(new Vector3(0,90,0));
			po.x=x-3;po.z=z;
			creaMoneda(po);
		}else{
			po.x=x;
			po.z=z;
		}
		obj.transform.position=po;
		obj.transform.SetParent(padre,true);
	}
	
	private IEnumerator setPausa(){
		yield return new WaitForSeconds(0.1f);
		// The 0.1 s wait lets the click and the pause panel start before timeScale 0 freezes
		// scaled time.
		Time.timeScale=0;
		yield return null;
	}

	public void click(){}
	
	private void getpause(int id){
		Fx(0);
		switch(id){
			case -1: 
				iniciar();
			break;
			case 1: 
				Destroy(UICanvas.transform.GetChild(1).gameObject);
				UICanvas.transform.GetChild(0).gameObject.SetActive(true);
			    Time.timeScale=1;
			break;
			case 2: 
				// timeScale is global and survives scene loads, so each exit resets it to 1.
				Time.timeScale=1;
				SceneManager.LoadScene("Menu");
			break;
			case 3: 
				// TipoCarga 1 makes inicia take its parse branch and cargaCustom reuse TexMono and
				// TexStage.
				GameData.TipoCarga=1;Time.timeScale=1;
				if(GameData.zombie==false){
					SceneManager.LoadScene("Juego");
				}else{
					SceneManager.LoadScene("zombie");
				}
			break;
			case 4: 
				// Only the timeScale reset here is unconditional. A server map (TipoCarga 2) stays
				// 2, while a replayed stored map goes back to generation.
				if(GameData.TipoCarga==1)GameData.TipoCarga=0;Time.timeScale=1;
				if(GameData.zombie==false){
					SceneManager.LoadScene("Juego");
				}else{
					SceneManager.LoadScene("zombie");
				}
			break;
		}
	}
	
	public void launch(int id){
		if(id<10){
			getpause(id);
		}else{
			StartCoroutine(press(id));
		}
	}
	
	private void mueveCam(){
		// Moves the camera to the other side of the character by negating offset.x and the yaw.
		offset.x=offset.x*-1;
		Vector3 angulos;
		if(tipoCam){
			angulos=new Vector3(43.14360f,-75.22436f,0.002298128f);	
		}else{
			angulos=new Vector3(43.14360f,75.22436f,0.002298128f);
		}
		transform.rotation=Quaternion.Euler(angulos);
	}
	
	private IEnumerator sube(Maps map){
		if(GameData.levelType!=0){
			yield return null;
			// Posts the map bytes in form field "uno", with n set to the server id for server maps
			// and 0 otherwise. levelType 0 is never uploaded, and the response is not read.
			int id=GameData.TipoCarga==2 ? GameData.ids:0;
			WWWForm form=new WWWForm();
			form.AddBinaryData("uno",map.getBytes());
			WWW w=new WWW(GameData.servidor+"set.aspx?n="+id,form);
			yield return w;
		}
	}
	
	private IEnumerator press(int id){
		yield return new WaitForSeconds(0.1f);
		Fx(0);
		switch (id) {
			case 10: 
				GameObject game=Instantiate(UIPause);
				game.transform.SetParent(UICanvas.transform,false);
				UICanvas.transform.GetChild(0).gameObject.SetActive(false);
				StartCoroutine(setPausa());
			break;
			case 11:
				tipoCam=!tipoCam;
                mueveCam();
			break;
		}
		yield return null;
	}

}
