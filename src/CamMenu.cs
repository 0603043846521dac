/*
 * Main-menu button handling on the main camera. UIBoton calls launch with a button id. press plays
 * the click sound, waits a tenth of a second, then routes the id either to GameData.interact or to
 * a CamMenuC method.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CamMenu : MonoBehaviour , ICamara
{
    public CamMenuC control;  
    AudioSource[] sonido;
    bool withSound;

    public void click(){



  }
    
    /// <summary>
    /// Runs as a coroutine because press waits before acting, so the frame is not blocked.
    /// </summary>
    public void launch(int id){
        StartCoroutine( press(id));
    }

  
    IEnumerator press(int id){
        if(withSound)
                sonido[0].Play();
        yield return new WaitForSeconds(.1f);
     // Ids 7 to 11 map to free(0) to free(4), and id 12 opens level selection in the zombie
     // variant.
     switch (id){
           
        case 0:
            new GameData().interact(4);
            break;
       
        case 1:
            new GameData().interact(5);
            break;
        case 2:
            control.settings();
            break;
        case 3:
            control.setNiveles(1);
            break;
        case 4:
            control.timeMode();
            break;
        case 5:
            control.custom();
            break;
        case 6:
            control.setBack();
            break;
        case 7:
            control.free(0);
            break;
        case 8:
            control.free(1);
            break;
        case 9:
            control.free(2);
            break;
        case 10:
            control.free(3);
            break;
        case 11:
            control.free(4);
            break;
         case 12:
            control.setNiveles(2);
            break;      
    }
    yield return null;
        
    }

    void Start(){
        if(!GameData.buy)
            new GameData().interact(2);


            // A stored 1 means muted. An unset key reads as 0, so sound is on by default.
            withSound=PlayerPrefs.GetInt("sonido")==1? false:true;
                sonido=GetComponents<AudioSource>();
                if(withSound)
                    sonido[1].Play();
    }

    public void comprado(){
        GameData.buy=true;

        control.comprado();
        
    }
 
}
