/*
 * Runs a zombie maze level from the main camera. It applies player and stage textures, builds the
 * level by generating, reloading or downloading a maze, follows the player, and relays joystick
 * input to the Craft. zombieStatus tells every Zombie to stand, start, walk or freeze. Collecting
 * coins counts candadosNum down, and at zero the door opens and final lets Puerta call winner.
 * winner, loose and gameOver set win, which makes Update zoom in and then show one result panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ZombieCam : MonoBehaviour, ICamara, Ijuego {
    public GameObject pared;
    public GameObject puerta;
    public MeshRenderer piso;
    public Transform padre;
    public GameObject moneda;
    public Craft craft;
    public GameObject Zombie;
    public GameObject UIPause;
    public GameObject UIFin;
    public GameObject UICanvas;

    /* varAux*/
    private Vector3 offset;
    public bool tipoCam;

   
    /* Relojes */
    public Tiempo tiempo;

    /* efectos de sonido */
    public AudioClip[] fx;

    private GeneraMaze maze;

    private string[] textura = { "baseball", "zombie", "moltres", "girl", "vegeta", "karate", "pika", "poke", "goku", "rosa", "lavigne", "venom", "capitan", "nina", "verza", "splatoon", "tortuga", "joker", "policia", "trump", "rayas","bikini","mesi","jeff","pig","lego","mercury","chuky","spider","ads", "random" };
    private string[] stage = { "u", "a", "d", "s", "r", "t", "z","ran" };

    /* campos para max-min */
    struct maxMin {
        public int min;
        public int max;
    }

    /// <summary>
    /// Maze size range per GameData.levelType. Integer Range excludes max, so level 0 gives 9 to 11
    /// on each axis.
    /// </summary>
    private maxMin[] mn;

    private bool final;
    private byte win;
    private byte falla;
    private byte falla2;
    


    private Vector3 ultimos;
    private Text candados;
    private int candadosNum;
    private int zombiesNum;


    private Animator dePuerta;
    private Vector3[] ceros;
    private string tiempoFormato;

    private AudioSource[] sonido;
    private bool bloqSound;
    private bool withSound;

    private byte zombieStatus;

    private void Awake() {
        mn = new maxMin[5];

        mn[0] = new maxMin() { min = 9, max = 12 };
        mn[1] = new maxMin() { min = 15, max = 18 };
        mn[2] = new maxMin() { min = 18, max = 33 };
        mn[3] = new maxMin() { min = 33, max = 66 };
        mn[4] = new maxMin() { min = 66, max = 90 };
        ceros = new Vector3[2];
        // Two coin positions that creaMoneda rejects; see the example there.
        ceros[0] = new Vector3(-1.4f, 1.5f, 1.5f);
        ceros[1] = new Vector3(-1.6f, 1.5f, 1.5f);

        // A stored sonido of 1 mutes effects. Any other value, including an unset key, leaves
        // sound on.
        withSound = (PlayerPrefs.GetInt("sonido") == 1) ? false : true;

        sonido = GetComponents<AudioSource>();
        setControles();
        cargaCustom();
        inicia();
        if (!GameData.buy) {
            new GameData().interact(6);
        }
    }

    public byte getZombieStatus() {
        return zombieStatus;
    }

    private void setControles() {
        // A control value of 1 keeps children 0 and 3 of the control panel; otherwise children 1
        // and 4 are kept.
        bool izquierda = (PlayerPrefs.GetInt("control") == 1) ? false : true ;
        Transform t = UICanvas.transform.GetChild(0);
        if (izquierda) {//Nueva forma
            Destroy(t.GetChild(1).gameObject);
            Destroy(t.GetChild(4).gameObject);
        } else {
            Destroy(t.GetChild(0).gameObject);
            Destroy(t.GetChild(3).gameObject);
        }
            
    }

    private void cargaCustom() {
        
        int a = PlayerPrefs.GetInt("p");
        // The random entry is last, so Range(0, Length - 1) never returns it. Replays (TipoCarga
        // 1) reuse the index saved in GameData, so the look stays the same.
        if (textura[a] == "random") {
            if (GameData.TipoCarga == 1) {
                a = GameData.TexMono;
            } else {
                a = UnityEngine.Random.Range(0, textura.Length - 1);
            }
        }
        Texture t = (Texture)Resources.Load(textura[a]);
        SkinnedMeshRenderer r = craft.transform.GetChild(0).GetComponent<SkinnedMeshRenderer>();
        r.material.SetTexture("_MainTex",t);
        GameData.TexMono = (byte)a;
        a = PlayerPrefs.GetInt("s");
        if (stage[a] == "ran") {
            if (GameData.TipoCarga == 1) {
                a = GameData.TexStage;
            } else {
                a = UnityEngine.Random.Range(0, stage.Length - 1);
            }
        }
        // Each stage prefix names two resources: suffix 1 for the floor, suffix 2 for the walls
        // and the door.
        Texture a1 = (Texture)Resources.Load(stage[a] + "1");
        Texture a2 = (Texture)Resources.Load(stage[a] + "2");

        Material mat = new Material(Shader.Find("Mobile/Diffuse"));
        mat.SetTexture("_MainTex", a2);
        
        // Assigned to the prefabs themselves, so every later instance shares this material.
        pared.GetComponent<MeshRenderer>().material = mat;
        puerta.transform.GetChild(1).GetComponent<MeshRenderer>().material = mat;

        piso.material.SetTexture("_MainTex", a1);
        GameData.TexStage = (byte)a;
    }

    private void inicia() {
        tipoCam = false;
        Maps map = null;
        if (GameData.TipoCarga == 0) {
            maze = new GeneraMaze(this);
            int max = UnityEngine.Random.Range(mn[GameData.levelType].min, mn[GameData.levelType].max);
            int maxZ = UnityEngine.Random.Range(mn[GameData.levelType].min, mn[GameData.levelType].max);
            maze.Generar(max, maxZ, true);
            //Me aseguro que haya un zombie
            if (zombiesNum == 0 && GameData.TipoCarga != 1) {
                // ultimos holds the last piece placed by draw. putZombies subtracts 1.5, so this
                // zombie lands 1.5 lower in x and 1.5 higher in z than that piece.
                putZombies(new Vector3(ultimos.x, 0, ultimos.z + 3));
            }
            // Snapshots the freshly built children into actual.xml with time 0, and the clock
            // counts up.
            map = new Maps(padre);
            tiempo.setTiempo(0f,true);
        } else if (GameData.TipoCarga == 1) {
            map = new Maps();
            map.parse(this);
            // A replayed map counts up if no time was stored, otherwise it counts down from that
            // time. A nonzero ids switches to TipoCarga 2, so the new-map button downloads again
            // instead of generating.
            tiempo.setTiempo(map.getTiempo(), map.getTiempo() == 0f ? true : false);
            if (GameData.ids != 0) {
                GameData.TipoCarga = 2;
            }
        } else if (GameData.TipoCarga == 2) {
            // Downloads into actual.xml. On failure Maps loads the menu and parse does nothing.
            map = new Maps(GameData.servidor + "get.aspx");
            map.parse(this);
            tiempo.setTiempo(map.getTiempo(),false);
        }
        // Formatted once here, so getTiempo returns the starting time, not the live clock.
        tiempoFormato = tiempo.wtiempo();

        offset = transform.position;
    }
    /* Objetos */

    public void Fx(int i) {
        if (!withSound) {
            return;
        }
        // Clips 3 and above block: while one plays, later calls are dropped. Lower clips replace
        // whatever is playing. For example, a click (0) during the door sound (4) is ignored.
        if (sonido[0].isPlaying && bloqSound) {
            return;
        }
        bloqSound = (i >= 3) ? true : false ;
        sonido[0].clip = fx[i];
        sonido[0].Play();
    }

    public string getTiempo() {
        return tiempoFormato;  
    }

    private void iniciar() {
        /* destruye el select y le pone los candados */
        UICanvas.transform.GetChild(0).gameObject.SetActive(true);
        // Removes the start panel and shows the controls. The first Text found under the canvas
        // becomes the coin counter.
        Destroy(UICanvas.transform.GetChild(1).gameObject);
       
        candados = UICanvas.GetComponentInChildren<Text>();
        candados.text = "X " + candadosNum;

        // Zombies enable their colliders and walking animation first, then get their velocity 0.1
        // s later through caminantes.
        zombieStatus = 1;
        StartCoroutine(caminantes());
       
    }

    private IEnumerator caminantes () {
        yield return new WaitForSeconds(0.1f);
        zombieStatus = 2;
    }
    

    public int getCandados() {
        return candadosNum;
    }

    public void menosCandados() {
        craft.golpea();
        candadosNum--;
        candados.text = "X " + candadosNum;
        // dePuerta must have been set when draw or cargaObj created the door. final then lets
        // Puerta accept the player.
        if (candadosNum == 0) {
            dePuerta.SetInteger("x", 1);
            final = true;
            Fx(4);
        }
    }

    public void loose() {
        Fx(6); 
        UICanvas.transform.GetChild(0).gameObject.SetActive(false);
        craft.looser(tipoCam);
        win = 2;
    }

    public void winner() {
        if (!GameData.buy) {
            new GameData().showFull();
        }

        Fx(5);
        tiempo.setFin();
        UICanvas.transform.GetChild(0).gameObject.SetActive(false);
        craft.winner(tipoCam);
        win = 1;
        zombieStatus = 0;
    }

    public void gameOver()
    {
        if (!GameData.buy) {
            new GameData().showFull();
        }
        Fx(7);
        //termina el juego
        tiempo.setFin();
        UICanvas.transform.GetChild(0).gameObject.SetActive(false);
        win = 3;
        // Status 3 freezes every zombie; the one that caught the player plays its own animation.
        zombieStatus = 3;
    }

    public Vector3 getPos() {
        return craft.transform.position;
    }

    public bool getFinal() {
        return final;
    }

    /* movmientos externos*/
    public void camina(float angulo) {
        // When tipoCam is set, the joystick angle is shifted by 180 degrees before it reaches the
        // Craft.
        angulo = (!tipoCam) ? angulo : angulo - 180f;
        craft.camina(angulo);
    }

    public void alto() {
        craft.Stop();
    }

    private void zoom() {
        if (Camera.main.fieldOfView > 35f) {
            // Eases the field of view toward 34.5. Once it is at or below 35, the result panel is
            // built and win is reset to 0, so the panel appears only once.
            Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, 34.5f, Time.deltaTime * 5);
        } else {
            //lanza un pop
            if (win == 1) {
                GameObject g = Instantiate(UIFin);
                g.GetComponent<Marcador>().setText(tiempo.getTiempo());
                g.transform.SetParent(UICanvas.transform, false);
                Maps map = new Maps(tiempo.getTiempo());
            }else if (win == 2) {
                zombieStatus = 3;
                GameObject g = Instantiate(UIFin);
                g.GetComponent<Marcador>().setText("Level Failed!","time is up!");
                g.transform.SetParent(UICanvas.transform, false);
            } else {
                GameObject g = Instantiate(UIFin);
                g.GetComponent<Marcador>().setText("Game Over","Caught by Zombies!");
                g.transform.SetParent(UICanvas.transform, false);
            }
            win = 0;
        }
    }

    private void Update() {
        // Follows the player at a rate of 5 times the frame time, keeping the starting offset.
        // This keeps running after the level ends.
        transform.position = Vector3.Lerp(transform.position,craft.transform.position + offset,Time.deltaTime * 5f);
        if (win != 0) {
            zoom();
        }
    }

    /* funciones extras */
    private bool hay(int tipo, float x, float z) {
        Quaternion r;
        Vector3 pos = new Vector3(0, 0, 0);
        // Computes where draw would place this piece (tipo 2 is rotated 90 degrees and moved 3
        // down in x). It reports whether any transform under padre already has that exact position
        // and rotation.
        if (tipo == 2) {
            r = Quaternion.Euler(0, 90, 0);
            pos.x = x - 3;
            pos.z = z;
        } else {
            r = Quaternion.Euler(0,0, 0);
            pos.x = x;
            pos.z = z;
        }
        Transform[] t = padre.GetComponentsInChildren<Transform>();
        // The array includes padre itself, so a length of 1 means no pieces exist yet.
        if (t.Length == 1) {
            return false;
        }
        foreach (Transform n in t) {
            if (pos == n.transform.position && r == n.transform.rotation) {
                return true;
            }
        }
        return false;
    }



    public void cargaObj(int tipo, Vector3 pos, Quaternion rot) {
        GameObject l;
        bool espuerta = false;
        // Codes mirror Maps.creaString: 0 wall, 1 coin (counted), 2 door (animator kept), anything
        // else a zombie.
        if (tipo == 0) {
            l = pared;
        } else if (tipo == 1) {
            l = moneda;
            candadosNum++;
        } else if (tipo == 2) {
            l = puerta;
            espuerta = true;
        } else {
            l = Zombie;
        }
        GameObject g = Instantiate(l);
        g.transform.position = pos;
        g.transform.rotation = rot;
        g.transform.SetParent(padre,true);
        if (espuerta) {
            dePuerta = g.GetComponent<Animator>();
        }
    }

    private void putZombies(Vector3 pos) {
        GameObject z = Instantiate(Zombie);
        z.transform.position = new Vector3(pos.x - 1.5f,0.92f,pos.z- 1.5f);
        z.transform.SetParent(padre, true);
    }

    private void creaZombies(Vector3 pos) {
        // No zombies on pieces at x 0 or with z of 3 or less.
        if (pos.x == 0 || pos.z <= 3) {
            return;
        }
        // The chance rises with consecutive misses. falla2 of 0 gives 1 in 5, 4 gives 1 in 3, and
        // 8 gives Range(0, 1), so the ninth eligible call always spawns.
        if (UnityEngine.Random.Range(0, 5 - (falla2/ 2)) != 0) {
            falla2++;//falla2 falla de zombieManager
            return;
        }
        falla2 = 0;
        zombiesNum++;
        putZombies(pos);
    }

    
    

    private void creaMoneda (Vector3 pos) {
        // Same rising-chance rule as creaZombies, using falla. Positions rejected below also count
        // as misses.
        if (UnityEngine.Random.Range(0, 5 - (falla/ 2)) != 0) {
            falla++; //falla de monedaManager
            return;
        }
        falla = 0;

        // Walls at x -3 or less push the coin 1.6 toward +x, others 1.6 toward -x. The coin also
        // moves 1.5 along z and sits at height 1.5.
        bool k = (pos.x <= -3) ? true : false;
        pos.z += 1.5f;
        if (!k) {//hacia adentro
            pos.x -= 1.6f;
        } else {
            pos.x += 1.6f;
        }
        pos.y = 1.5f;
        // For example, draw(2, 0, 0) gives pos x -3, z 0, so the coin lands at (-1.4, 1.5, 1.5),
        // equals ceros[0] and is skipped. draw(2, 3, 0) lands on ceros[1].
        if (pos == ceros[0] || pos == ceros[1]) {
            falla++;
            return;
        }
        GameObject g = Instantiate(moneda);
        g.transform.position = pos;
        g.transform.SetParent(padre, true);
        candadosNum++;
    }

    

    /* Dibuja */
    public void draw(int tipo, float x, float z,bool espuerta,int val) {
        if (hay(tipo,x,z)) {
            return;
        }
        GameObject p;
        // Unless val is 3, Range(0, 2) yields 0 or 1, so about half the pieces are left out. A
        // skipped tipo 1 piece may still get a zombie.
        if (val != 3) {
            int k = UnityEngine.Random.Range(0, 2);
            if (k == 1 || k == 2) {
                if (tipo == 1) {
                    creaZombies(new Vector3 (x,0f,z));
                }
                return;
            }
        }
        p = (!espuerta) ? Instantiate(pared) : Instantiate(puerta);
        if (espuerta) {
            //Acceso a la puerta
            dePuerta = p.GetComponent<Animator>();
        }

        Vector3 pos = p.transform.position;
        if (tipo == 2) {
            p.transform.Rotate(new Vector3(0f,90f,0f));
            pos.x = x - 3;
            pos.z = z;
            creaMoneda(pos);
        } else {
            pos.x = x;
            pos.z = z;
            creaZombies(pos);
        }
        ultimos = pos;
        p.transform.position = pos;
        p.transform.SetParent(padre,true);
    }

    /* botones */
    private IEnumerator setPausa () {
        yield return new WaitForSeconds(0.1f);
        Time.timeScale = 0;
        yield return null;
    }

    public void click() {

    }

    private void getpause(int id) {
        Fx(0);
        switch (id) {
            // -1 starts play, 1 resumes, 2 returns to the menu, 3 retries the same map from
            // actual.xml, and 4 builds a new one. Each exit restores timeScale so the next scene
            // is not frozen.
            case -1:
                iniciar();
                break;
            case 1:
                Destroy(UICanvas.transform.GetChild(1).gameObject);
                UICanvas.transform.GetChild(0).gameObject.SetActive(true);
                Time.timeScale = 1;
                break;
            case 2:
                Time.timeScale = 1;
                SceneManager.LoadScene("Menu");
                break;
            case 3:
                GameData.TipoCarga = 1;
                Time.timeScale = 1;
                if (!GameData.zombie) {
                    SceneManager.LoadScene("Juego");
                } else {
                    SceneManager.LoadScene("zombie");
                }
                break;
            case 4:
                if (GameData.TipoCarga == 1) {
                    // Only a replay falls back to generation; a downloaded map (TipoCarga 2) is
                    // downloaded again.
                    GameData.TipoCarga = 0;
                }
                Time.timeScale = 1;
                if (!GameData.zombie) {
                    SceneManager.LoadScene("Juego");
                } else {
                    SceneManager.LoadScene("zombie");
                }
                break;
        }
    }

    public void launch(int id) {
        // Ids below 10 act at once; 10 and up go through press after a 0.1 s delay.
        if (id < 10) {
            getpause(id);
        } else {
            StartCoroutine(press(id));
        }
        
    }

    private void mueveCam() {
        // Mirrors the follow offset in x and the sign of the yaw, viewing the player from the
        // other side.
        offset.x = offset.x * -1; 
        Vector3 angulos;
        if (tipoCam) {
            angulos = new Vector3(43.1436f,-75.22436f,0.002298128f);
        } else {
            angulos = new Vector3(43.1436f, 75.22436f, 0.002298128f);
        }
        transform.rotation = Quaternion.Euler(angulos);
    }

    private IEnumerator sube(Maps map) {
        if (GameData.levelType != 0) {
            yield return null;
            // Skipped for levelType 0. Otherwise posts actual.xml as field uno, with n set to ids
            // for a downloaded map and 0 otherwise.
            int n = (GameData.TipoCarga == 2) ? GameData.ids : 0 ;
            WWWForm form = new WWWForm();
            form.AddBinaryData("uno", map.getBytes());
            WWW w = new WWW(GameData.servidor + "set.aspx?n=" + n, form);
            yield return w;
        }
    }

    private IEnumerator press (int id) {
        yield return new WaitForSeconds(0.1f);
        Fx(0);
        switch(id) {
            case 10:
                // 10 opens the pause panel, hides the controls and then stops time; 11 toggles the
                // camera side.
                GameObject g = Instantiate(UIPause);
                g.transform.SetParent(UICanvas.transform, false);
                UICanvas.transform.GetChild(0).gameObject.SetActive(false);
                StartCoroutine(setPausa());
            break;
            case 11:
                tipoCam = !tipoCam;
                mueveCam();
                break;
        }
        yield return null;
    }
}
