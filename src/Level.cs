/*
 * Component placed on track checkpoints; BusTrack uses only its transform.
 */
using UnityEngine;

public class Level : MonoBehaviour {
    public int levelNumber_;
}
