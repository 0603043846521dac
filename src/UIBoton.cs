/*
 * Pressing enlarges the button and notifies the main camera's ICamara, and releasing restores the
 * scale and launches this button's id.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
public class UIBoton : MonoBehaviour
{
    RectTransform trans;
    public int id;
    private ICamara camara;
    Vector3 real;


    void Awake(){
        trans=GetComponent<RectTransform>();
         // The main camera must carry an ICamara component, such as CamMenu or CamSet.
         camara=Camera.main.GetComponent<ICamara>();

         

    }

    public void down()
    {
        real=trans.localScale;
        trans.localScale=new Vector3(1.1f,1.1f,1.1f);
      camara.click();
    }
    
    public void up(BaseEventData evt)
    {
        trans.localScale=real;
        // Launches only if the release lands over some EventSystem object, so dragging off the UI
        // cancels it.
        if (EventSystem.current.IsPointerOverGameObject((evt as PointerEventData).pointerId))
        {
            camara.launch(id);
        }
      
        
    }
    
}
