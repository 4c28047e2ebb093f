/*
 * Spins the object 3 degrees a frame about y and returns to the Bus scene once every Monument in
 * parts has been destroyed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMonument : MonoBehaviour
{
    public Monument[] parts;

    void Update()
    {
        gameObject.transform.Rotate(Vector3.up*3);
        if(CheckForChilds() == false)
        {
            SceneManager.LoadScene("Scenes/Bus");
        }
    }

    private bool CheckForChilds()
    {
        Debug.Log(parts.Length);
        for (int i = 0; i < parts.Length; i++)
        {
            // Destroyed Unity objects test as false, so a single surviving part keeps the scene
            // running.
            if(parts[i])
            {
                return true;
            }
        }
        return false;
    }
}
