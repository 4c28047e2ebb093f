using UnityEngine;
using UnityEngine.SceneManagement;
using System;

public class ChangeFontWhenHover :  MonoBehaviour
{
    int asd;


    void OnMouseEnter(){

        //obtener valor del indice del boton
        Debug.Log("GOD FUCKING DAMN");
        Debug.Log(this.name);
        // Substring(5) strips "Boton", so "Boton3" becomes 3, then index 2 in BotonesDeMenu.
        asd = Convert.ToInt32(gameObject.name.Substring(5))-1;
        MenuOptions.BotonesDeMenu[asd].TextStatus = 1;
        MenuOptions.BotonesDeMenu[asd].updateFont();
    }

    void update(){
        if (MenuOptions.BotonesDeMenu[asd].TextStatus == 1) {
            
        }
    }

    /// <summary>
    /// Leaving the button resets it to the BABY font.
    /// </summary>
    void OnMouseExit(){
        MenuOptions.BotonesDeMenu[asd].TextStatus = 0;
        MenuOptions.BotonesDeMenu[asd].updateFont();
    }


}
