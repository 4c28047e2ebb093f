/*
 * Switches a menu button's text to the second font while the mouse is over its quad, and back to
 * the first font on exit. The button is found by the number after "Boton" in the object name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;

public class ChangeFontWhenHover :  MonoBehaviour
{
    int buttonIndex;


    void OnMouseEnter(){

        //obtener valor del indice del boton
        Debug.Log("GOD FUCKING DAMN");
        Debug.Log(this.name);
        // For example, "Boton3" gives Substring(5) = "3", which maps to index 2 in BotonesDeMenu,
        // because the names are numbered from 1.
        buttonIndex = Convert.ToInt32(gameObject.name.Substring(5))-1;
        MenuOptions.BotonesDeMenu[buttonIndex].TextStatus = 1;
        MenuOptions.BotonesDeMenu[buttonIndex].updateFont();
    }

    void update(){
        if (MenuOptions.BotonesDeMenu[buttonIndex].TextStatus == 1) {
            
        }
    }

    void OnMouseExit(){
        MenuOptions.BotonesDeMenu[buttonIndex].TextStatus = 0;
        MenuOptions.BotonesDeMenu[buttonIndex].updateFont();
    }


}
