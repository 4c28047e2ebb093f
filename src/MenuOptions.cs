using UnityEngine;

//Contiene la definicion del arreglo de Botones, y pone las cosas en su lugar
public class MenuOptions : MonoBehaviour {
    public int Size;
    public static Boton[] BotonesDeMenu;


    //Posiciones en las que spawnean los botones
    public float xpos;
    public float ypos;
    public float zpos;


    //Lista de Strings para los menus
    [SerializeField] 
    string[] Strings;
	// Use this for initialization
	void Start () {
        
        //Crear el arreglo de memoria
        BotonesDeMenu = new Boton[Size];
        
        //crear los botones en memoria
        for (int i = 0; i < Size; i++){
            
            BotonesDeMenu[i]= new Boton();
        }

        //Ponerlos en su sitio que corresponde
        for (int i = 0; i < Size; i++){
            BotonesDeMenu[i].CrearBoton(xpos, ypos, zpos, i+1);
            // Strings needs at least Size entries.
            BotonesDeMenu[i].SetChild(Strings[i]);
            // Each next button sits 2 units below the previous one.
            ypos -= 2;
        }


	}

}
