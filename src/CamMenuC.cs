/*
 * Switches the menu panels under this object's second child and starts games. Before loading a
 * scene it writes GameData fields such as load type, level and the zombie flag. It swaps the
 * backdrop texture between t and z, and its public methods are called from CamMenu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class CamMenuC : MonoBehaviour
{
    public MeshRenderer m;
    public Texture t;
    public Texture z;
    int tipo;

    void Awake(){
        // Resets GameData.ids every time this menu object wakes.
        GameData.ids=0;
        Application.targetFrameRate=60;
    }

    void Start(){
        setColor();
    }

    public void comprado(){
    
        transform.GetChild(1).GetChild(0).GetChild(2).GetComponent<Text>().color=Color.white;
        transform.GetChild(1).GetChild(0).GetChild(1).GetComponent<Text>().color=Color.white;


    }
void setColor(){

    }

    /// <summary>
    /// n becomes GameData.levelType, child 1 is hidden and child 2 is shown while the scene loads
    /// asynchronously. The zombie flag left by setNiveles chooses "zombie" over "Juego".
    /// </summary>
    public void free(int n){
        GameData.TipoCarga=0;
        GameData.levelType=n;
        transform.GetChild(1).gameObject.SetActive(false);
        transform.GetChild(2).gameObject.SetActive(true);
       
        if(!GameData.zombie)
            SceneManager.LoadSceneAsync("Juego");
        else
            SceneManager.LoadSceneAsync("zombie");
    }

    void colorPlay(){
    }
    void colorZombie(){
    }


    public void setNiveles(int t){
        if(t==1){
            
            Transform p=transform.GetChild(1);
            p.GetChild(0).gameObject.SetActive(false);
            p.GetChild(1).gameObject.SetActive(true);
            p.GetChild(2).gameObject.SetActive(true);
            colorPlay();
            GameData.zombie=false;
        }
        else{
            // Reuses the normal panel switch first, which sets zombie to false, so the texture
            // swap and zombie=true must come after it.
            setNiveles(1);
            m.material.SetTexture("_MainTex",z);
            colorZombie();
            GameData.zombie=true;
        }
         

    }

    public void settings(){
       
        SceneManager.LoadScene("Settings");
    }

    public void setBack(){
        Transform p=transform.GetChild(1);
            p.GetChild(0).gameObject.SetActive(true);
            p.GetChild(1).gameObject.SetActive(false);
            p.GetChild(2).gameObject.SetActive(false);
             m.material.SetTexture("_MainTex",t);

    }

    /// <summary>
    /// TipoCarga 2 selects time mode, and clearing the zombie flag makes it load "Juego" even after
    /// zombie selection.
    /// </summary>
    public void timeMode(){
        GameData.TipoCarga=2;
        transform.GetChild(1).gameObject.SetActive(false);
        transform.GetChild(2).gameObject.SetActive(true);
        GameData.zombie=false;
        SceneManager.LoadSceneAsync("Juego");
    }

    public void custom(){

     SceneManager.LoadSceneAsync("Custom");

    }
    
}
