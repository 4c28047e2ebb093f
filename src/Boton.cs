using UnityEngine;
using UnityEngine.UI;


//This is the button itself. It contains the container for it's sprite and text child.
public class Boton: MonoBehaviour {
    /// <summary>
    /// Boton is created with new and its three GameObjects are made in the constructor, so
    /// CrearBoton and SetChild only arrange objects that already exist.
    /// </summary>
    public GameObject MenuOption;
    public GameObject SpriteContainer;
    public GameObject TextDisplay;
    //0 = BABY, 1 = MEH
    public int TextStatus;
    //scale x = 4.3 y = 1
    //Las escala final de cada boton, si es que se tiene que volver a dibujar de nuevo.
    public float escalaX = 4.3f;
    public float escalaY = 1f;
    // Use this for initialization
    public Boton() {
        MenuOption = new GameObject();
        //Sprite primitivo
        SpriteContainer = GameObject.CreatePrimitive(PrimitiveType.Quad);
        TextDisplay = new GameObject();

        MenuOption.name = "BotonMenu";
    }

    public void CrearBoton(float posX, float posY, float posZ, int id) {
        //posicion del parent
        MenuOption.transform.position = new Vector3(posX, posY, posZ);
        //Posicion del child
        SpriteContainer.transform.parent = MenuOption.transform;
        SpriteContainer.transform.position = new Vector3(posX, posY, posZ);
        //set de escala para el sprite.
        SpriteContainer.transform.localScale = new Vector3(escalaX, escalaY,0);
        // This needs a scene object tagged "fuente" that carries CARGACHACA; the quad takes that
        // shared material.
        SpriteContainer.GetComponent<Renderer>().material = GameObject.FindGameObjectWithTag("fuente").GetComponent<CARGACHACA>().material;



        //Contador y nombres de los botones
        VALORES.boton += 1;
        SpriteContainer.name = "Boton" + VALORES.boton;
        TextDisplay.name = "Texto " + VALORES.boton;
        //Script para detectar al el mouse sobre el boton y activar el movimiento de la camara.
        SpriteContainer.AddComponent<MouseHoverDetection>();
    }

    public void SetChild(string textinput) {
        TextDisplay.transform.parent = MenuOption.transform;
        TextDisplay.transform.localPosition = new Vector3(0f, 0.4f, 0);
        SpriteContainer.AddComponent<ChangeFontWhenHover>();

        var tm = TextDisplay.AddComponent<TextMesh>();
        // This must run after the TextMesh is added, because updateFont reads that component.
        updateFont();

        tm.text = textinput;
        tm.characterSize = 0.02f;
        tm.fontSize = 350;
        tm.anchor = TextAnchor.UpperCenter;


    }

    /// <summary>
    /// A TextStatus of 0 selects BABY and any other value selects MEH. The renderer takes the
    /// font's own material so the glyphs draw from the matching atlas.
    /// </summary>
    public void updateFont(){
        if (TextStatus == 0) {
            TextDisplay.GetComponent<TextMesh>().font = GameObject.FindGameObjectWithTag("fuente").GetComponent<CARGACHACA>().BABY;
            TextDisplay.GetComponent<Renderer>().sharedMaterial = TextDisplay.GetComponent<TextMesh>().font.material;


        } else{
            TextDisplay.GetComponent<TextMesh>().font = GameObject.FindGameObjectWithTag("fuente").GetComponent<CARGACHACA>().MEH;
            TextDisplay.GetComponent<Renderer>().sharedMaterial = TextDisplay.GetComponent<TextMesh>().font.material;
        }



    }


}
