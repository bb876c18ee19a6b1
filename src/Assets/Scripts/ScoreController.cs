/*
 * Scores points by tracking the z positions of spawned objects in a list used as a queue.
 * AddPosition appends a position, and ResetObjects clears the list. In LateUpdate, when the
 * player's z passes the first position, that entry is removed, score goes up by one and
 * OnScoreIncrease is sent with 1.
 */
using System.Collections.Generic;
using Alrenix.Framework.Events;
using Alrenix.Framework.Saving;
using Alrenix.Framework.Utility;
using UnityEngine;

public class ScoreController : MonoBehaviour
{
    public static ScoreController _;

    public GameObject player;

    public int score = 0;

    public int runCounter = 0;
    public int persistentRunCounter = 0;

    public bool isInGame;

    /// <summary>
    /// Only index 0 is compared, so positions must be added in increasing z order for the scoring
    /// to follow the player.
    /// </summary>
    List<float> objectPositions = new List<float>();

    /// <summary>
    /// Throws when the list is empty.
    /// </summary>
    public float GetLastZPosition { get { return objectPositions[objectPositions.Count - 1]; } }

    public bool firstRun = true;

    public int SpawnHeartInterval;

    private void Awake()
    {
        if (_ == null)
        {
            _ = this;
        }
        else
        {
            // Destroy(this) removes only the duplicate component, not its GameObject.
            Destroy(this);
        }
        // This runs on every instance, including a duplicate that is being destroyed.
        SpawnHeartInterval = -1;
    }

    private void Start()
    {
        if(SaveManager.Exists("RateRunCounter"))
        {
            // Loaded from the RateRunCounter key, with 0 used when the key is missing.
            persistentRunCounter = SaveManager.Load<int>("RateRunCounter");
        }else
        {
            persistentRunCounter = 0;
        }
    }

    public void SetPlayer(GameObject player)
    {
        this.player = player;
        score = 0;
    }

    public void ResetObjects()
    {
        objectPositions = new List<float>();
    }

    public void AddPosition(float zPosition)
    {
        objectPositions.Add(zPosition);
    }

    private void LateUpdate()
    {
        if(player == null)
        {
            player = PlayerController._.gameObject;
        }
        if (objectPositions != null && objectPositions.Count > 0)
        {
            // At most one object is counted per frame. A player who passes two positions at once
            // scores them over two frames.
            if (player.transform.position.z > objectPositions[0])
            {
                objectPositions.RemoveAt(0);
                score++;
                SingletonClass<GameEventManager>.Instance.Notify("OnScoreIncrease", new GameEventArgs(1));
            }
        }
    }


}
