/*
 * Settings screen on the main camera. Buttons reach press through launch, which plays a click,
 * waits a tenth of a second, then goes to "Menu", toggles sound or control side, or forwards to
 * GameData.interact. Toggles are saved to PlayerPrefs and shown in two Text labels.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class CamSet : MonoBehaviour , ICamara
{
    public Text soni; 
    public Text controles; 
    bool sound;
    bool controls;
    AudioSource[] sonido;
    bool withSound;

    public void click(){
		
		

	}

	public void launch(int id){
		StartCoroutine( press(id));
	}

	IEnumerator press(int id){
        if(withSound)
                sonido[0].Play();
        yield return new WaitForSeconds(.1f);
     switch (id){
           
        case 0:
          SceneManager.LoadScene("Menu");
            break;
       
        case 1:
           setSonido();
            break;
        case 2:
            setControl();
            break;
        case 3:
            new GameData().interact(10);
            break;
        case 4:
            new GameData().interact(11);
            break;
            
    }

        
    }


    void setControl(){

        // PlayerPrefs stores the inverse: 1 when controls is false (RIGHT) and 0 when true (LEFT),
        // matching how Awake reads it back.
        controls=!controls;
        int i;
        if(!controls)
            i=1;
        else
            i=0;
        PlayerPrefs.SetInt("control",i);
        if(controls)
            controles.text="Control LEFT";
        else
              controles.text="Control RIGHT";

    }

    void setSonido(){
        // Uses the same inverted encoding: turning sound off saves 1, and on saves 0.
        sound=!sound;
        int i;
        if(!sound)
            i=1;
        else
            i=0;
        PlayerPrefs.SetInt("sonido",i);
        if(sound)
            soni.text="Sound ON";
        else
              soni.text="Sound OFF";

    }

    void Awake(){
        // An unset key reads 0, so both settings start true, showing Sound ON and Control LEFT.
        sound=PlayerPrefs.GetInt("sonido")==1? false:true;
        controls=PlayerPrefs.GetInt("control")==1? false:true;

         if(sound)
            soni.text="Sound ON";
        else
              soni.text="Sound OFF";

         if(controls)
            controles.text="Control LEFT";
        else
              controles.text="Control RIGHT";

        sonido=GetComponents<AudioSource>();
         // withSound is read only here, so the click sound follows the setting as it was when the
         // scene loaded.
         withSound=PlayerPrefs.GetInt("sonido")==1? false:true;

    }

    void Update(){
       
    }

    public void comprado(){
        GameData.buy=true;

    }
 
}
