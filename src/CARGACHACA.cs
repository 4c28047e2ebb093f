/*
 * Holds inspector references to two fonts, a GameObject and a material; other scripts fetch them
 * through the object tagged "fuente".
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class CARGACHACA : MonoBehaviour {

    public Font BABY;
    public Font MEH;
    public GameObject ACTIVATETHISSHIT;
    public Material material;


    void Start()
    {
    }

    void update(){



    }


}
