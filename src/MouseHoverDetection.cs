/*
 * Handles clicks on a menu button quad. The number in the button's name chooses quit, next level
 * or credits, and the camera then moves forward along z by 0.15 units per frame. Once the camera's
 * z reaches VALORES.Limit, the chosen action runs: quitting, loading scene 1, or waiting for
 * Escape while the credits show.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MouseHoverDetection : MonoBehaviour {
    /// <summary>
    /// Each button quad has its own instance, so these flags only record what was clicked on this
    /// button.
    /// </summary>
    bool Quit = false;
    bool ActivateMovement = false;
    bool credits = false;
    bool nextLvl = false;
    int lvl = 0;


    Camera SceneCamera;

    void Start(){
        SceneCamera = Camera.main;
    }

    //detectar cuando uno da click en el boton
    void OnMouseOver(){
        
        if (Input.GetButtonDown("Fire1")){
            ActivateMovement = true;

            //buscar el id del boton:
            // The id comes from the "BotonN" name: 1 starts the level, 2 shows credits, 3 quits.
            int result = Convert.ToInt32(gameObject.name.Substring(5));
 
            //Comparar resultado
            switch (result){
                case 1:
                nextLvl = true;
                    lvl = 1;
                    break;
                case 2:
                    // Shows the credits object and turns on LerpCamera, which scrolls the main
                    // camera down.
                    GameObject.FindGameObjectWithTag("fuente").GetComponent<CARGACHACA>().ACTIVATETHISSHIT.SetActive(true);
                    Camera.main.gameObject.GetComponent<LerpCamera>().enabled = true;
                    credits = true;
                    break;
                case 3:
                    Quit = true;
                    break;
            }

        }
    }

    void Update(){



        // Forward movement stops at the limit before any action runs; the credits branch is
        // checked every frame, so Escape works at any later time.
        if (SceneCamera.transform.position.z >= VALORES.Limit){
            ActivateMovement = false;
            if (Quit == true){
                Application.Quit();
            }
            else if (nextLvl == true){
                Debug.Log("CAMBIO DE NIVEL");
                SceneManager.LoadScene(1);
            }     
            else if (credits == true){
                if(Input.GetKeyDown(KeyCode.Escape)){
                    Camera.main.gameObject.GetComponent<LerpCamera>().enabled = false;
                    foreach (var obj in GameObject.FindObjectsOfType<GameObject>()){
                        GameObject.Destroy(obj);
                    }
                    Application.Quit();
                }
                 }
        }else if (ActivateMovement == true){
            // The step is per frame, not scaled by deltaTime.
            SceneCamera.transform.position = new Vector3(SceneCamera.transform.position.x, SceneCamera.transform.position.y, SceneCamera.transform.position.z + 0.15f);
        }
        }
}
