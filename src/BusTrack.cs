/*
 * Moves the object along an inspector-set array of Level checkpoints, one leg per key press, and
 * loads the scene for the current level when Space is pressed while the object is stopped. OnGUI
 * passes left and right key events to Inputs, which picks a direction and sets advance_. Each
 * Update then lerps between the current checkpoint and its neighbour by busSpeed per frame. When
 * the fraction reaches 1, the checkpoint and level counters move by one and advance_ clears. Both
 * counters start at zero and move together, so the level number always equals the checkpoint
 * index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BusTrack : MonoBehaviour
{
    private enum Direction
    {
        FRONT,
        BACK
    }

    /*Position that bus will follow and conditions of levels*/
    public Level[] pathPositions;

    /*Bus speed*/
    public float busSpeed;
    /// <summary>
    /// Index into pathPositions of the checkpoint the bus leaves from; it stays within 0..Length-1
    /// because Inputs only starts a move when a neighbour exists on that side.
    /// </summary>
    private int actualCheckPoint;
    /// <summary>
    /// Lerp fraction for the current leg; busSpeed is added once per frame, so a busSpeed of 0.02
    /// takes 50 frames per leg.
    /// </summary>
    private float pathPercentage;

    private int actualLevel_;

    private bool advance_;
    Direction direction_;

    private void Start()
    {
        advance_ = false;
        actualCheckPoint = 0;
        actualLevel_ = 0;
        pathPercentage = 0;
        // Needs at least one Level in pathPositions, since index 0 is read here.
        gameObject.transform.position = pathPositions[0].transform.position;
    }

    void Update()
    {
        EnterLevel();
        KeepMoving();
    }

    private void KeepMoving()
    {
        if (advance_)
        {
            AdvanceToNextCheckPoint(direction_);
        }        
    }

    private void EnterLevel()
    {
        // Space is ignored while a move is in progress, so a level only loads while the bus is
        // parked on a checkpoint.
        if (advance_ == false)
        {
            if (Input.GetKeyDown(KeyCode.Space))
            {
                // For example, after two FRONT moves actualLevel_ is 2 and this loads
                // "Scenes/Level2".
                SceneManager.LoadScene("Scenes/Level"+actualLevel_);
            }
        }
    }

    private void Stop()
    {
        advance_ = false;
    }

    private void Advance()
    {
        advance_ = true;
    }

    private void AdvanceToNextCheckPoint(Direction d)
    {
        //Busan la posicion siguiente a la actual y van lerpeando en el camino, cuando lleguen pausan el juego.
        switch (d)
        {
            case Direction.FRONT:
                if (actualCheckPoint + 1 < pathPositions.Length)
                {
                    pathPercentage += busSpeed;
                    // Vector2.Lerp clamps its fraction to 1, so an overshoot on the last frame
                    // still lands exactly on the next checkpoint; assigning the Vector2 sets the
                    // position's z to 0.
                    gameObject.transform.position = Vector2.Lerp(pathPositions[actualCheckPoint].gameObject.transform.position, pathPositions[actualCheckPoint + 1].gameObject.transform.position, pathPercentage);
                    if (pathPercentage >= 1)
                    {
                        pathPercentage = 0;
                        actualLevel_ += 1;
                        actualCheckPoint += 1;
                        //Se cae de la lamina, no se debe de permitir que se pueda mover esa fraccion del camino xd, o no saldria moneda
                        if (actualCheckPoint == pathPositions.Length)
                        {
                            actualCheckPoint = pathPositions.Length - 1;
                        }
                        else if (actualCheckPoint < 0)
                        {
                            actualCheckPoint = 0;
                        }
                        // Clearing advance_ ends this leg, so another arrow key press is needed to
                        // go on.
                        Stop();
                    }
                }

                break;
            case Direction.BACK:
                if (actualCheckPoint > 0)
                {
                    pathPercentage += busSpeed;
                    // Same lerp as FRONT but toward the previous checkpoint; z again becomes 0.
                    gameObject.transform.position = Vector2.Lerp(pathPositions[actualCheckPoint].gameObject.transform.position, pathPositions[actualCheckPoint - 1].gameObject.transform.position, pathPercentage);
                    if (pathPercentage >= 1)
                    {
                        pathPercentage = 0;
                        actualLevel_ -= 1;
                        actualCheckPoint -= 1;
                        Stop();
                    }
                }               
                break;
        }
        
    }

    /// <summary>
    /// Keys are read from GUI KeyDown events here. KeepMoving only carries on a move
    /// that has already started.
    /// </summary>
    void OnGUI()
    {
        Event e = Event.current;
        if (e.type == EventType.KeyDown)
        {
            Inputs(e.keyCode);
        }
    }

    void Inputs(KeyCode key)
    {
        // Keys pressed mid-move are dropped rather than queued.
        if(advance_ == false)
        {
            if (key == KeyCode.LeftArrow || key == KeyCode.A)
            {
                if (actualCheckPoint > 0)
                {
                    direction_ = Direction.BACK;
                    Advance();
                }
                
            }
            else if (key == KeyCode.RightArrow || key == KeyCode.D)
            {
                if (actualCheckPoint < pathPositions.Length - 1)
                {
                    direction_ = Direction.FRONT;
                    Advance();
                }
            }
        }
    }
}
