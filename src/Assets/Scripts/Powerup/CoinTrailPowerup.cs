/*
 * Coin-trail powerup. After pickup, a coroutine waits until the last spawn z is at least
 * distanceBetweenCoins behind ScoreController's last z position, then lays the next coin.
 * SpawnCoin finds each coin's height with a downward raycast on the Obstacle layer. When the
 * ground drops by more than 0.2 from the previous hit, SpawnCoinJumpTrail lays coins along a
 * parabola instead, and spawningSpecial holds back SpawnCoin meanwhile. Both paths share
 * zPreviousSpawn, lastHeight and coinsLeft; at zero coins the powerup clears powerupActive and
 * destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using Alrenix.Module.Powerup;
using UnityEngine;
using Alrenix.Framework.Events;

public class CoinTrailPowerup : Powerup
{
    public float distanceBetweenCoins = 0.8f;
    public float distanceBetweenCoinsArc = 0.4f;
    /// <summary>
    /// With jSpeed and gravity at 1, the arc height term is t * (1 - t), where t = position / arc
    /// length: zero at t = 0 and t = 1, and largest at t = 0.5.
    /// </summary>
    private float jSpeed = 1.0f;
    private float gravity = 1.0f;
    private float ArcPositionOnEdge = 0.2f;
    public float arcDistance = 2.4f;
    public float arcHeigth = 1.2f;
    public float delayBetweenCoinSpawns = 0.05f;
    public float coinTrailHeigth = 0.5f;
    public int amountOfCoinParticles = 10;

    private int coinsLeft;
    private float zPreviousSpawn;
    /// <summary>
    /// -1 means no previous height, which turns off the drop check in SpawnCoin; both arc
    /// coroutines reset it.
    /// </summary>
    private float lastHeight = -1;
    private int layerMask;
    private GameObject lastObject;
    private GameObject lastCoin;

    private Vector3 lastHitPosition;
    
    /// <summary>
    /// While true, SpawnCoinTrail keeps its pacing but calls no SpawnCoin.
    /// </summary>
    private bool spawningSpecial;

    /// <summary>
    /// Coins laid by this powerup, which the arc's overlap cleanup spares.
    /// </summary>
    private List<GameObject> trailObjects;

    public ParticleSystem pickupParticles;
    public GameObject passiveParticles;

    public override void Activate()
    {
        base.Activate();


        GetComponentInChildren<MeshRenderer>().enabled = false;
        GetComponentInChildren<SphereCollider>().enabled = false;

        trailObjects = new List<GameObject>();

        coinsLeft = (int)GetValue();
        // One gap behind the pickup, so the first SpawnCoin lands at the pickup's z.
        zPreviousSpawn = transform.position.z - 1 * distanceBetweenCoins;

        StartCoroutine(SpawnCoinTrail());

        layerMask = LayerMask.GetMask("Obstacle");
        pickupParticles.Play();
        passiveParticles.SetActive(false);
    }

    public override void SetPosition(Vector3 position)
    {
        base.SetPosition(position);
        GetComponent<DG.Tweening.DOTweenAnimation>().DOPlay();
    }

    private IEnumerator SpawnCoinTrail()
    {
        while (coinsLeft > 0)
        {
            // Example: last z 10, gap 0.8. A previous spawn at 9.0 is under 9.2, so the next coin
            // goes at 9.8; at 9.4 the loop waits a frame.
            if (zPreviousSpawn < ScoreController._.GetLastZPosition - distanceBetweenCoins)
            {
                if (spawningSpecial == false)
                {
                    SpawnCoin();
                }


                if (delayBetweenCoinSpawns > 0.01)
                {
                    yield return new WaitForSeconds(delayBetweenCoinSpawns);
                }
                else
                {
                    yield return null;
                }
            }
            else
            {
                yield return null;
            }
        }
        PowerupManager.Instance.powerupActive = false;
        Destroy(this.gameObject);
    }

    private void SpawnCoin()
    {
        zPreviousSpawn += distanceBetweenCoins;
        Ray ray = new Ray(new Vector3(transform.position.x, transform.position.y, zPreviousSpawn), Vector3.down);
        RaycastHit hit;
        bool hasHit = Physics.Raycast(ray, out hit, 60, layerMask);

        float height = lastHeight - hit.point.y;

        // Example: previous hit at 1.0 and this one at 0.5, a 0.5 drop. An arc starts from the
        // previous object, and no flat coin is placed this step.
        if (lastHeight != -1 && height > 0.2f && hasHit != false)
        {
            Vector3 startPosition = WorldCreator._.getCenter(lastObject.GetComponent<BoxCollider>());

            StartCoroutine(SpawnCoinJumpTrail(startPosition));
        }
        else if(hasHit)
        {
            lastCoin = WorldCreator._.SpawnCurrency(hit.point + Vector3.up * coinTrailHeigth);
            lastCoin.GetComponent<CurrencyScript>().particles[0].maxParticles = amountOfCoinParticles;
            trailObjects.Add(lastCoin);
            coinsLeft--;
        }

        if( hasHit)
        {
            lastHeight = hit.point.y;
            lastHitPosition = hit.point;
        }
        
        if (hit.collider != null && hit.collider.gameObject != null)
        {
            lastObject = hit.collider.gameObject;
        }
    }

    /// <summary>
    /// Spawns the coins on an arc from the startposition below, ignores step ups
    /// </summary>
    private IEnumerator SpawnCoinJumpTrail(Vector3 startPosition)
    {
        // With the default 0.4 spacing, the first arc coin lands 0.2 past startPosition.z: minus
        // 0.2, then plus 0.4.
        zPreviousSpawn = startPosition.z - ArcPositionOnEdge;
        float position = 0.0f;

        spawningSpecial = true;
        bool noObstacles = true;

        while (noObstacles && coinsLeft > 0)
        {
            position += distanceBetweenCoinsArc;
            // With defaults, t = position / 2.4 and y = start.y + t(1 - t) * 6. The first coin at
            // t = 1/6 is 0.83 up and the peak at t = 0.5 is 1.5 up. Past t = 1 the coins fall
            // below start.y until an obstacle or the coin count stops the loop.
            float y = startPosition.y + (position / arcDistance * (jSpeed - gravity * (position / arcDistance))) * arcHeigth *5;
            if (Physics.CheckSphere(new Vector3(startPosition.x, y, zPreviousSpawn), 0.3235813f, layerMask))
            {
                noObstacles = false;
            }
            else
            {               
                zPreviousSpawn += distanceBetweenCoinsArc;
                lastCoin = WorldCreator._.SpawnCurrency(new Vector3(startPosition.x, y + coinTrailHeigth, zPreviousSpawn));
                lastCoin.GetComponent<CurrencyScript>().particles[0].maxParticles = amountOfCoinParticles;
                trailObjects.Add(lastCoin);
                coinsLeft--;

                lastHeight = y;

                Collider[] colliders = Physics.OverlapSphere(new Vector3(startPosition.x, y, zPreviousSpawn), 0.3235813f);

                foreach (Collider c in colliders)
                {
                    if (c.tag == "Pickup" && trailObjects.Contains(c.gameObject) == false)
                    {
                        Destroy(c.gameObject);
                    }
                }
            }
            // Delay scaled to the arc spacing: 0.05 * 0.4 / 0.8 = 0.025 s, matching the flat
            // trail's pace along z.
            yield return new WaitForSeconds(delayBetweenCoinSpawns * (distanceBetweenCoinsArc / distanceBetweenCoins));
        }
        spawningSpecial = false;
        lastHeight = -1;
        // Steps back one arc gap, so the next SpawnCoin, adding 0.8, puts its coin 0.4 past the
        // last arc coin.
        zPreviousSpawn -= distanceBetweenCoinsArc;

        yield return null;
    }

    private IEnumerator SpawnCoinJumpTrailUp(Vector3 startPosition, float targetHeigth)
    {
        float shorterArc = arcDistance * 0.6f;

        zPreviousSpawn = startPosition.z - ArcPositionOnEdge;
        float position = 0.0f;
        float y = 0;

        spawningSpecial = true;
        bool noObstacles = true;

        while (noObstacles && coinsLeft > 0 && y < targetHeigth)
        {
            position += distanceBetweenCoinsArc;
            y = startPosition.y + (position / shorterArc * (jSpeed - gravity * (position / shorterArc))) * arcHeigth * 4;
            if (Physics.CheckSphere(new Vector3(startPosition.x, y, zPreviousSpawn), 0.3235813f, layerMask))
            {
                noObstacles = false;
            }
            else
            {
                zPreviousSpawn += distanceBetweenCoinsArc;
                lastCoin = WorldCreator._.SpawnCurrency(new Vector3(startPosition.x, y + coinTrailHeigth, zPreviousSpawn));
                coinsLeft--;

                lastHeight = y;
            }
            yield return new WaitForSeconds(delayBetweenCoinSpawns * (distanceBetweenCoinsArc / distanceBetweenCoins));
        }
        spawningSpecial = false;
        lastHeight = -1;

        yield return null;
    }

}
