/*
 * Builds an endless course ahead of the player. It keeps a set number of platforms and floor
 * segments alive, each placed beyond the last, and alternates Floor and Lava stretches that last a
 * random number of platforms, recording the z where each switch happens. DisableObject destroys
 * and replaces platforms and floors as they are reported, while hearts and currency go back to
 * pools for reuse. Start must run before anything else to load prefabs, create the lists and place
 * the first platform, because every later placement measures from currentObject.
 */
using UnityEngine;
using System.Collections.Generic;
using Alrenix.Module.Powerup;
using Alrenix.Framework.Utility;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;

public class WorldCreator : MonoBehaviour
{
    /// <summary>
    /// Every prefab under Resources/Prefabs/Platforms, loaded in Start; both random pickers draw
    /// from this set.
    /// </summary>
    private GameObject[] objects;
    public enum levelState { Floor, Lava };
    /// <summary>
    /// Captured from objectDistance in Start, so the inspector value can be restored after a gap or
    /// a landing platform overrides it.
    /// </summary>
    private float defaultObjectDistance;
    /// <summary>
    /// Forward spacing between the front of the previous platform and the next one; it is rewritten
    /// before every spawn.
    /// </summary>
    public float objectDistance = 1;
    /// <summary>
    /// The most recently placed platform; the next platform, each state-switch position and the
    /// pickups are all measured from it.
    /// </summary>
    private GameObject currentObject;
    private float center;
    public float distanceToFirstPlatform;
    public float gapDistance = 2;
    public float platformStartHeigth = 1.154935f;
    List<GameObject> activeObjects;
    List<GameObject> inactiveObjects;

    public int floorRangeMin = 0;
    public int floorRangeMax;
    public int lavaRangeMin;
    public int lavaRangeMax;
    [Tooltip ("Chance in %")]
    public float floorGapsChance;
    [Tooltip ("Chance in %")]
    public float lavaGapsChance;

    public int startRange;
    /// <summary>
    /// Platforms left before the Floor/Lava state flips; counted down once per spawn.
    /// </summary>
    private int currentRange;
    public float minLengthToSpawnHearth;
    [Tooltip ("Chance in %")]
    public float spawnHearthLongObjectChance;
    [Tooltip ("Chance in %")]
    public float spawnHearthFloorChance;
    public float heartHeigth;
    public float heartFloorHeigth;
    public int minHeartDistance;
    public int maxHeartDistance;
    int distanceToNextHeart;
    [Tooltip ("Amount of platforms that are active simultaneously.")]
    public int totalActivePlatforms = 16;
    [Tooltip ("Chance in % of heart spawning, rest of chance is Currency.")]
    float heartCurrencyChance = 100;
    public float currencyHeigth;
    float currencyFloorHeigth;
    public float currencySpawnChance;
    public GameObject heartPrefab;
    public GameObject currencyPrefab;
    public GameObject boosterLandingPlatform;
    /// <summary>
    /// -1 means no landing platform is pending; a positive value counts down platforms until the
    /// boosterLandingPlatform replaces one.
    /// </summary>
    int landingPlatformCounter = -1;

    /// <summary>
    /// Index into floorPrefabs; it is kept for a whole Floor stretch and chosen again only when the
    /// state returns to Floor.
    /// </summary>
    int currentFloor;
    public List<GameObject> floorPrefabs;
    public Vector3 firstFloorPosition;
    public float floorLength;
    levelState currentState;
    List<GameObject> activeFloors;
    public float TotalActiveFloors;
    Vector3 nextFloorPosition;

    List<GameObject> activeHearts;
    List<GameObject> activeCurrency;
    List<GameObject> inactiveHearts;
    List<GameObject> inactiveCurrency;

    /// <summary>
    /// Each heart spawned permits one more gap in Lava, so lavaGapsSpawned never exceeds
    /// heartsSpawned.
    /// </summary>
    int heartsSpawned;
    int lavaGapsSpawned;

    /// <summary>
    /// Set in Awake, so other scripts can reach the instance before Start has run.
    /// </summary>
    public static WorldCreator _;

    /// <summary>
    /// When true, floors spawned from then on lower their walls at once.
    /// </summary>
    public bool wallState;

	[HideInInspector] public List<float> stateSwitchTriggerPositions;

    List<GameObject> longPlatforms;

    void Awake()
    {
        _ = this;
    }

	// Use this for initialization
	void Start()
    {
        objects = Resources.LoadAll<GameObject>("Prefabs/Platforms");
        activeObjects = new List<GameObject>();
        activeFloors = new List<GameObject>();
        inactiveObjects = new List<GameObject>();
        activeHearts = new List<GameObject>();
        inactiveHearts = new List<GameObject>();
        activeCurrency = new List<GameObject>();
        inactiveCurrency = new List<GameObject>();
        stateSwitchTriggerPositions = new List<float>();
		currentRange = startRange;
        defaultObjectDistance = objectDistance;
        currentFloor = Random.Range(0, floorPrefabs.Count);
        GetLongPlatforms();
        SpawnFirstRandomObject();
        Init();
    }

    /// <summary>
    /// An object can match several checks; platforms are replaced only while below
    /// totalActivePlatforms, floors are always replaced, and hearts and currency are deactivated
    /// and pooled instead of destroyed. An object tagged Powerup also gets its Powerup disabled
    /// even if it is in no list.
    /// </summary>
    public void DisableObject(GameObject go)
    {
        if (activeObjects.Contains(go))
        {
            activeObjects.Remove(go);
            Destroy(go);
            if (activeObjects.Count < totalActivePlatforms)
                SpawnNextObject();
        }

        if (activeFloors.Contains(go))
        {
            activeFloors.Remove(go);
            Destroy(go);
            SpawnNextFloor();
        }

        if(activeHearts.Contains(go))
        {
            activeHearts.Remove(go);
            go.SetActive(false);
            inactiveHearts.Add(go);
        }

        if(activeCurrency.Contains(go))
        {
            activeCurrency.Remove(go);
            go.SetActive(false);
            inactiveCurrency.Add(go);
        }

        if(go.tag == "Powerup")
        {
            go.GetComponent<Powerup>().Disable();
        }
    }

    /// <summary>
    /// Platforms are filled before floors, and nextFloorPosition is reset to firstFloorPosition so
    /// floors start at a fixed place regardless of where platforms went.
    /// </summary>
    void Init()
    {
        Singleton<PowerupManager>.Instance.StartIfNeeded();
        while(activeObjects.Count < totalActivePlatforms)
        {
            SpawnNextObject();
        }

        nextFloorPosition = firstFloorPosition;
        while(activeFloors.Count < TotalActiveFloors)
        {
            SpawnNextFloor();
        }
    }

    /// <summary>
    /// The tutorial shows only while ScoreController reports a first run; the flag is then cleared
    /// so later runs skip it.
    /// </summary>
    public void StartRun()
    {
        if (ScoreController._.firstRun)
            Tutorial._.ShowTutorial();
        ScoreController._.firstRun = false;
    }

    void OnApplicationPause(bool value)
    {
    }

    /// <summary>
    /// Floors form a straight line along z: with firstFloorPosition z = 0 and floorLength = 10,
    /// successive floors land at z = 0, 10, 20.
    /// </summary>
    void SpawnNextFloor()
    {
        GameObject newFloor = Instantiate<GameObject>(floorPrefabs[currentFloor], nextFloorPosition, floorPrefabs[currentFloor].transform.rotation);
        activeFloors.Add(newFloor);

        if(wallState)
        {
            newFloor.GetComponent<FloorScript>().WallsDownInstant();
        }

        nextFloorPosition += Vector3.forward * floorLength;
    }

    /// <summary>
    /// Chooses the gap, places one platform through SpawnRandomObject, then counts down the state
    /// range. Random.Range(0, 100) returns an int from 0 to 99, so a chance of 30 matches 0 through
    /// 29, or 30 values out of 100.
    /// </summary>
    void SpawnNextObject()
    {
        if (currentState == levelState.Floor)
        {
            if (Random.Range(0, 100) < floorGapsChance)
            {
                objectDistance = gapDistance;
            }
            else
            {
                objectDistance = defaultObjectDistance;
            }
        }
        else if (currentState == levelState.Lava)
        {
            if (Random.Range(0, 100) < lavaGapsChance)
            {
                // A Lava gap is allowed only while fewer gaps than hearts have been spawned;
                // otherwise the normal distance is used even after the roll succeeds.
                if (lavaGapsSpawned < heartsSpawned)
                {
                    objectDistance = gapDistance;
                    lavaGapsSpawned++;
                }
                else
                {
                    objectDistance = defaultObjectDistance;
                }
            }
            else
            {
                objectDistance = defaultObjectDistance;
            }
        }

        //Spawn Pickups.
        SpawnRandomObject();


        // Integer Random.Range excludes its max, so lavaRangeMin 3 and lavaRangeMax 6 give a
        // stretch of 3, 4 or 5 platforms. A result of 0 flips the state again on the next spawn.
        currentRange--;
        if (currentRange <= 0)
        {
            if (currentState == levelState.Floor)
            {
                currentState = levelState.Lava;
                currentRange = Random.Range(lavaRangeMin, lavaRangeMax);
            }
            else
            {
                currentFloor = Random.Range(0, floorPrefabs.Count);
                currentState = levelState.Floor;
                currentRange = Random.Range(floorRangeMin, floorRangeMax);
            }
            // Runs after SpawnRandomObject has moved currentObject, so the recorded z is that of
            // the platform just placed.
            AddStateSwitchTrigger();
        }
    }

    void AddStateSwitchTrigger()
    {
        stateSwitchTriggerPositions.Add(currentObject.transform.position.z);
    }

    GameObject GetRandomObject()
    {
        return Instantiate<GameObject>(objects[Random.Range(0, objects.Length)]);
    }

    GameObject GetRandomLongObject()
    {
        return Instantiate<GameObject>(longPlatforms[Random.Range(0, longPlatforms.Count)]);
    }

    int objectCounter = 0;
    public int GetIncremental()
    {
        return objectCounter++;
    }

    /// <summary>
    /// The countdown lives on ScoreController. -1 means unset: the first call only picks an
    /// interval and returns false. With an interval of 3, the next calls decrement it to 2, 1 and
    /// 0, and the third returns true and picks a new interval.
    /// </summary>
    bool CheckShouldHeartSpawn()
    {
        if(ScoreController._.SpawnHeartInterval == -1)
        {
            ScoreController._.SpawnHeartInterval = Random.Range(minHeartDistance, maxHeartDistance);
        }
        else
        {
            ScoreController._.SpawnHeartInterval--;
            if(ScoreController._.SpawnHeartInterval <= 0)
            {
                ScoreController._.SpawnHeartInterval = Random.Range(minHeartDistance, maxHeartDistance);
                return true;
            }
        }

        return false;
    }

    public void SetBoosterLandingCounter(int value)
    {
        landingPlatformCounter = value;
    }

    /// <summary>
    /// A long platform is chosen whenever a heart or a ready powerup must be placed on it. The
    /// interval check runs on every spawn, so a heart turn that coincides with a powerup is used up
    /// without a heart.
    /// </summary>
    void SpawnRandomObject()
    {
        GameObject powerup = Singleton<PowerupManager>.Instance.GetReadyPowerup();
        bool spawnHeart = CheckShouldHeartSpawn();

        BoxCollider col = currentObject.GetComponent<BoxCollider>();
        Vector3 endOfPlat = getCenter(col);

        GameObject objectToSpawn;

        if(spawnHeart || powerup != null)
        {
            objectToSpawn = GetRandomLongObject();
        }
        else
        {
            objectToSpawn = GetRandomObject();
        }

        // After SetBoosterLandingCounter(3), the third platform spawned from then on is swapped
        // for the landing platform. Its gap is reset to the default, and the counter goes back to
        // -1.
        if(landingPlatformCounter > 0 && landingPlatformCounter != -1)
        {
            landingPlatformCounter--;
            if(landingPlatformCounter == 0)
            {
                landingPlatformCounter = -1;
                Destroy(objectToSpawn);
                objectToSpawn = Instantiate<GameObject>(boosterLandingPlatform);
                objectDistance = defaultObjectDistance;
            }
        }
        spawnedPlatforms++;


        BoxCollider boxCollider = objectToSpawn.GetComponent<BoxCollider>();
        // Height of the collider top above the pivot, scaled; subtracting it below puts the new
        // platform's top at the previous front point's height.
        float distanceToGround = (boxCollider.center.y + (boxCollider.size.y) / 2) * objectToSpawn.transform.localScale.y;
        float distToEdgeOfBC = 0;
        float distToEdgeFromPivot = 0;
        // When the prefab is turned about 90 or 270 degrees around y, its local x axis runs along
        // world z, so the x extent gives its length along the course.
        if (((objectToSpawn.transform.eulerAngles.y > 45 && objectToSpawn.transform.eulerAngles.y < 135) || (objectToSpawn.transform.eulerAngles.y < -45 && objectToSpawn.transform.eulerAngles.y > -135)) || (objectToSpawn.transform.eulerAngles.y > 225 && objectToSpawn.transform.eulerAngles.y < 315))
        {
            distToEdgeFromPivot = boxCollider.size.x / 2 + boxCollider.center.x;
            distToEdgeFromPivot *= boxCollider.transform.localScale.x;
            distToEdgeOfBC = boxCollider.center.z / 2;
            distToEdgeOfBC *= boxCollider.transform.localScale.x;
        }
        else
        {
            distToEdgeFromPivot = boxCollider.size.z / 2  + boxCollider.center.z;
            distToEdgeFromPivot *= boxCollider.transform.localScale.z;
            distToEdgeOfBC = boxCollider.center.x / 2;
            distToEdgeOfBC *= boxCollider.transform.localScale.z;

        }
        // Puts the pivot half a length plus the gap beyond the previous front. With the previous
        // front at z = 20, size.z 8, center.z 0, scale 1 and objectDistance 2, the pivot lands at
        // z = 26 and the new front at 30.
        objectToSpawn.transform.position = endOfPlat - Vector3.up * distanceToGround - Vector3.right * distToEdgeOfBC + Vector3.forward * (distToEdgeFromPivot + objectDistance);
        // Front point of the new platform; used as the far end for pickup placement and as the
        // position reported to ScoreController.
        Vector3 centerOfPlat = getCenter(boxCollider);
        if(powerup != null)
        {
            // Halfway between where the new platform begins and its front point, raised by
            // heartHeigth; a powerup takes this spot ahead of a heart.
            Vector3 heartPosition = Vector3.Lerp(endOfPlat + objectDistance * Vector3.forward, centerOfPlat, 0.5f) + Vector3.up * heartHeigth;
            powerup.GetComponent<Powerup>().SetPosition(heartPosition);
        }
        else
        {
            if (spawnHeart)
            {
                Vector3 heartPosition = Vector3.Lerp(endOfPlat + objectDistance * Vector3.forward, centerOfPlat, 0.5f) + Vector3.up * heartHeigth;
                SpawnPickup(heartPosition);
            }
            else
            {
                TrySpawnCurrency(endOfPlat, centerOfPlat);
            }
        }


        ScoreController._.AddPosition(centerOfPlat.z);
        currentObject = objectToSpawn;
        activeObjects.Add(currentObject);

        // Reported on every spawn, including ones where a powerup was placed.
        Singleton<PowerupManager>.Instance.AddPowerupSpawnPlatformCount();
    }

    /// <summary>
    /// Uses the same midpoint rule as hearts, but the height is then replaced by currencyHeigth.
    /// Pooled coins are taken from the front of the inactive list, and new ones are given this
    /// creator.
    /// </summary>
    void TrySpawnCurrency(Vector3 startPos, Vector3 endpos)
    {
        if (Random.Range(0, 100) < currencySpawnChance)
        {
            Vector3 currencyPos = Vector3.Lerp(startPos + objectDistance * Vector3.forward, endpos, 0.5f) + Vector3.up * heartHeigth;
            currencyPos.y = currencyHeigth;
            if (inactiveCurrency.Count > 0)
            {
                GameObject obj = inactiveCurrency[0];
                inactiveCurrency.Remove(obj);
                activeCurrency.Add(obj);
                obj.SetActive(true);
                obj.GetComponent<Pickup>().Reset();
                obj.transform.position = currencyPos;
            }
            else
            {
                GameObject curObj = Instantiate(currencyPrefab, currencyPos, new Quaternion());
                curObj.GetComponent<CurrencyScript>().SetCreator(this);

                activeCurrency.Add(curObj);
            }
        }
    }

    /// <summary>
    /// Places a coin at a given position with the same pooling as TrySpawnCurrency, returning it so
    /// the caller can keep a reference.
    /// </summary>
    public GameObject SpawnCurrency(Vector3 position)
    {
        if(inactiveCurrency.Count > 0)
        {
            GameObject obj = inactiveCurrency[0];
            inactiveCurrency.Remove(obj);
            activeCurrency.Add(obj);
            obj.SetActive(true);
            obj.GetComponent<Pickup>().Reset();
            obj.transform.position = position;
            return obj;
        }
        else
        {
            GameObject curObj = Instantiate(currencyPrefab, position, new Quaternion());
            curObj.GetComponent<CurrencyScript>().SetCreator(this);

            activeCurrency.Add(curObj);
            return curObj;
        }
    }


    /// <summary>
    /// Starts from the fixed point (0, platformStartHeigth, distanceToFirstPlatform) instead of a
    /// previous platform. It does not go through SpawnNextObject, so no pickup, gap roll or state
    /// countdown applies here, and the lengths use collider sizes without the scale factor.
    /// </summary>
    void SpawnFirstRandomObject()
    {
        Vector3 endOfPrevPlat = new Vector3(0, platformStartHeigth, distanceToFirstPlatform);
        GameObject objectToSpawn = GetRandomObject();

        BoxCollider boxCollider = objectToSpawn.GetComponent<BoxCollider>();
        float distanceToGround = (boxCollider.center.y + (boxCollider.size.y) / 2) * objectToSpawn.transform.localScale.y;
        float distToEdgeOfBC =0;
        float distToEdgeFromPivot = 0;
        spawnedPlatforms++;
        if( (objectToSpawn.transform.eulerAngles.y > 45 && objectToSpawn.transform.eulerAngles.y < 135) || (objectToSpawn.transform.eulerAngles.y < -45 && objectToSpawn.transform.eulerAngles.y > -135) || (objectToSpawn.transform.eulerAngles.y > 225 && objectToSpawn.transform.eulerAngles.y < 315))
        {
            distToEdgeFromPivot = boxCollider.size.x / 2 + boxCollider.center.x;
            distToEdgeOfBC = boxCollider.center.z / 2;
        }
        else
        {
            distToEdgeFromPivot = boxCollider.size.z / 2 + boxCollider.center.z;
            distToEdgeOfBC = boxCollider.center.x / 2;
        }
        objectToSpawn.transform.position = endOfPrevPlat - Vector3.up * distanceToGround - Vector3.right * distToEdgeOfBC + Vector3.forward * (distToEdgeFromPivot + objectDistance);

        currentObject = objectToSpawn;

        Vector3 centerOfPlat = getCenter(boxCollider);
        ScoreController._.AddPosition(centerOfPlat.z);
        activeObjects.Add(currentObject);
    }

    /// <summary>
    /// Reuses a pooled heart when one exists. Each call raises heartsSpawned, which allows one more
    /// Lava gap.
    /// </summary>
    void SpawnPickup(Vector3 position)
    {
        if(inactiveHearts.Count > 0)
        {
            GameObject heart = inactiveHearts[0];
            inactiveHearts.Remove(heart);
            activeHearts.Add(heart);
            heart.SetActive(true);
            heart.GetComponent<Pickup>().Reset();
            heart.transform.position = position;
        }
        else
        {
            GameObject curObj = Instantiate(heartPrefab, position, new Quaternion());
            curObj.GetComponent<heartScript>().SetCreator(this);

            activeHearts.Add(curObj);
        }
        heartsSpawned++;
    }

    /// <summary>
    /// Returns a heart to the pool; Remove does nothing if the heart is already inactive, but Add
    /// would list it twice.
    /// </summary>
    public void DeactivateHeart(GameObject go)
    {
        activeHearts.Remove(go);
        go.SetActive(false);
        inactiveHearts.Add(go);
    }

    public void DeactivateCurrency(GameObject go)
    {
        activeCurrency.Remove(go);
        go.SetActive(false);
        inactiveCurrency.Add(go);
    }

    public List<GameObject> ActiveFloors
    {
        get{
            return activeFloors;
        }
    }

    /// <summary>
    /// Distance from pivot to the front edge along the course, in unscaled collider units, using
    /// the same rotation test as placement.
    /// </summary>
    public float GetLengthOnCourse(BoxCollider objectToSpawn)
    {
        float result = 0;
        if ((objectToSpawn.transform.eulerAngles.y > 45 && objectToSpawn.transform.eulerAngles.y < 135) || (objectToSpawn.transform.eulerAngles.y < -45 && objectToSpawn.transform.eulerAngles.y > -135) || (objectToSpawn.transform.eulerAngles.y > 225 && objectToSpawn.transform.eulerAngles.y < 315))
        {
            result = objectToSpawn.size.x / 2 + objectToSpawn.center.x;
        }
        else
        {
            result = objectToSpawn.size.z / 2 + objectToSpawn.center.z;
        }

        return result;
    }

    /// <summary>
    /// Needs objects loaded first. Keeps prefabs whose pivot-to-front distance exceeds
    /// minLengthToSpawnHearth, and heart or powerup spawns rely on at least one prefab passing.
    /// </summary>
    private void GetLongPlatforms()
    {
        longPlatforms = new List<GameObject>();
        foreach (var obj in objects)
        {
            var box = obj.GetComponent<BoxCollider>();
            float distToEdgeFromPivot = 0;
            if ((obj.transform.eulerAngles.y > 45 && obj.transform.eulerAngles.y < 135) || (obj.transform.eulerAngles.y < -45 && obj.transform.eulerAngles.y > -135) || (obj.transform.eulerAngles.y > 225 && obj.transform.eulerAngles.y < 315))
            {
                distToEdgeFromPivot = box.size.x / 2 + box.center.x;
            }
            else
            {
                distToEdgeFromPivot = box.size.z / 2 + box.center.z;
            }
            if (distToEdgeFromPivot > minLengthToSpawnHearth)
            {
                longPlatforms.Add(obj);
            }
        }
    }

    /// <summary>
    /// Indexes activeObjects in spawn order, counting only platforms that have not yet been
    /// disabled.
    /// </summary>
    public GameObject GetObject(int number)
    {
        return activeObjects[number];
    }

    /// <summary>
    /// Asks for the collider point nearest to a spot 100 units ahead, at x = center and height
    /// platformStartHeigth; that yields a point on the platform's front face.
    /// </summary>
    public Vector3 getCenter(BoxCollider BoxColliderObject)
    {
        Vector3 testPos = BoxColliderObject.transform.position + Vector3.forward * 100;
        testPos = new Vector3(center, platformStartHeigth, testPos.z);
        return BoxColliderObject.ClosestPointOnBounds(testPos);

    }

	// Update is called once per frame
	void Update ()
    {
        // Holding Space spawns one platform per frame, and pressing R reloads the active scene.
        if (Input.GetKey(KeyCode.Space))
            SpawnNextObject();
        if(Input.GetKeyDown(KeyCode.R))
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
	}

    /// <summary>
    /// Counts every platform placed, including the first one and landing platforms.
    /// </summary>
    [HideInInspector]
    public int spawnedPlatforms;
}
