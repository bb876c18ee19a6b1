/*
 * On Start, stores an increasing id from WorldCreator and the spawn time as a string in public
 * fields, so they show in the inspector.
 */
using UnityEngine;

public class SpawnDebugger : MonoBehaviour {

    public int id;
    public string time;
    void Start()
    {
        id = WorldCreator._.GetIncremental();
        time = Time.time.ToString();
    }
}
