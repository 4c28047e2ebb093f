/*
 * Pans the camera through cameraPos_ in order, lerping between consecutive points by cameraSpeed_
 * per frame, and loads the Bus scene once the last point is reached.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CameraComic : MonoBehaviour
{
    public Transform[] cameraPos_;
    private int actualCheckPoint_;
    private float pathPercentage_;
    public float cameraSpeed_;

    // Start is called before the first frame update
    void Start()
    {
        pathPercentage_ = 0;
        actualCheckPoint_ = 0;
    }

    // Update is called once per frame
    void Update()
    {
        AdvanceToNextCheckPoint();
        // Checked after each step, so the Bus scene loads on the frame the last index is reached;
        // with fewer than two points it loads on the first frame.
        if(actualCheckPoint_ >= cameraPos_.Length - 1)
        {
            SceneManager.LoadScene("Scenes/Bus");
        }
    }

    private void AdvanceToNextCheckPoint()
    {
        if (actualCheckPoint_ < cameraPos_.Length - 1)
        {
            Debug.Log(actualCheckPoint_);
            gameObject.transform.position = Vector2.Lerp(cameraPos_[actualCheckPoint_].position, cameraPos_[actualCheckPoint_+1].position, pathPercentage_);
            // Vector2.Lerp drops z, so z is put back to -10 to keep the camera in front of the
            // scene.
            gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, -10);
            pathPercentage_ += cameraSpeed_;
            if (pathPercentage_ >= 1)
            {
                pathPercentage_ = 0;
                actualCheckPoint_ += 1;
            }
        }
    }
}
