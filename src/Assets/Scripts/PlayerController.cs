using UnityEngine;
using UnityEngine.SceneManagement;
using Alrenix.Framework.Events;
using Alrenix.Framework.Saving;
using Alrenix.Framework.Stats;
using Alrenix.Framework.Utility;
using Alrenix.Module.Powerup;

public class PlayerController : MonoBehaviour
{
	public static PlayerController _;

	public int startHearts = 0;
	public float jumpTime = 0.4f;
	public float jumpHeight = 1f;
	[Tooltip ("Farthest a jump reaches, from where the player stands to the next platform's near edge.")]
	public float jumpReach = 3f;
	public float cameraFollowSpeed = 5f;
	public int rateMeEveryRuns = 10;
	public int interstitialEveryRuns = 3;
	public float endRunDelay = 1f;

	public Transform player;
	public Transform cameraTransform;
	public Animator animator;
	public GameObject rocketObject;
	public GameObject balloonObject;
	public ParticleSystem jumpOnFireParticles;
	public ParticleSystem reviveParticles;
	public Projector shadowProjector;
	public Renderer meshRenderer;

	[HideInInspector] public int hearts;
	[HideInInspector] public bool dead;
	[HideInInspector] public bool BoosterActive;
	[HideInInspector] public Vector3 targetCameraPosition;
	[HideInInspector] public LavaFloorController floorController;

	bool jumping;
	bool onFloor = true;
	float edge;					// far end (z) of what the player stands on
	float jumpTimer;
	Vector3 jumpStart;
	Vector3 jumpEnd;

	void Awake()
	{
		_ = this;
		player = transform;
	}

	void Start()
	{
		targetCameraPosition = cameraTransform.position;
	}

	public void SetfloorController(LavaFloorController controller)
	{
		floorController = controller;
	}

	public void StartRun()
	{
		hearts = startHearts;
		dead = false;
		edge = player.position.z;
		ScoreController._.isInGame = true;
		ScoreController._.SetPlayer(gameObject);
		Singleton<StatManager>.Instance.GetStatFromName("Score").CallEvent(this, new GameEventArgs(0, Stat.ResetCode));
		SingletonClass<GameEventManager>.Instance.Notify("OnGameStart", new GameEventArgs());
		AudioController._.StartGame();
		WorldCreator._.StartRun();
		MainMenu._.OnClose();
	}

	void Update()
	{
		if (!ScoreController._.isInGame || dead)
			return;

		var triggers = WorldCreator._.stateSwitchTriggerPositions;
		if (triggers.Count > 0 && player.position.z > triggers[0])
		{
			triggers.RemoveAt(0);
			floorController.SwitchStates();
		}

		if (BoosterActive)
		{
			jumping = false;	// the powerup moves the player
			return;
		}

		if (jumping)
		{
			jumpTimer += Time.deltaTime;
			float t = Mathf.Min(jumpTimer / jumpTime, 1f);
			MoveTo(Vector3.Lerp(jumpStart, jumpEnd, t) + Vector3.up * jumpHeight * 4f * t * (1f - t));
			if (t < 1f)
				return;
			jumping = false;
			if (!onFloor)
				AudioController._.Land();
		}

		if (onFloor && floorController.CurrentState == WorldCreator.levelState.Lava)
		{
			if (hearts > 0)
			{
				hearts--;
				AudioController._.LavaHit();
				jumpOnFireParticles.Play();
				JumpTo(NextPlatform(player.position.z));
			}
			else
			{
				Die();
			}
		}
		else if (Input.GetMouseButtonDown(0))
		{
			AudioController._.Jump();
			BoxCollider next = NextPlatform(edge);
			float near = End(next, -1).z;
			if (onFloor || near - player.position.z <= jumpReach)
			{
				JumpTo(next);
			}
			else
			{
				float z = (edge + near) / 2f;
				Jump(new Vector3(player.position.x, FloorHeight(z), z), z, true);
			}
		}
	}

	void LateUpdate()
	{
		cameraTransform.position = Vector3.Lerp(cameraTransform.position, targetCameraPosition, cameraFollowSpeed * Time.deltaTime);
	}

	void OnTriggerEnter(Collider other)
	{
		Powerup powerup = other.GetComponent<Powerup>();
		if (powerup != null)
			powerup.Activate();
	}

	public void AddHearths(int amount)
	{
		hearts += amount;
	}

	// Ends a booster flight: down onto the platform below, or the next one when over a gap.
	public void ResetJumpSpeed()
	{
		BoxCollider platform = NextPlatform(player.position.z);
		Vector3 far = End(platform, 1);
		if (End(platform, -1).z <= player.position.z)
			Jump(new Vector3(player.position.x, far.y, player.position.z), far.z, false);
		else
			JumpTo(platform);
	}

	public void DoRevive()
	{
		dead = false;
		reviveParticles.Play();
		JumpTo(NextPlatform(player.position.z));
	}

	void Die()
	{
		dead = true;
		AudioController._.Death();
		SingletonClass<GameEventManager>.Instance.Notify("OnDeath", new GameEventArgs());
		if (Revive._.IsReviveReady())
			Revive._.OpenReviveMenu();
		else
			EndRun();
	}

	public void EndRun()
	{
		ScoreController score = ScoreController._;
		score.isInGame = false;
		SingletonClass<GameEventManager>.Instance.Notify("OnGameEnd", new GameEventArgs(score.score));
		AudioController._.EndGame();

		score.runCounter++;
		score.persistentRunCounter++;
		SaveManager.Save(score.persistentRunCounter, "RateRunCounter");
		if (score.persistentRunCounter % rateMeEveryRuns == 0)
			RateMe._.DoCallRateMe();
		else if (score.runCounter % interstitialEveryRuns == 0)
			Ads._.PlayInterstitialAd();

		Invoke("ReloadGame", endRunDelay);
	}

	void ReloadGame()
	{
		ScoreController._.ResetObjects();
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}

	// The first platform (in WorldCreator's order) that ends beyond z.
	BoxCollider NextPlatform(float z)
	{
		for (int i = 0; ; i++)
		{
			BoxCollider platform = WorldCreator._.GetObject(i).GetComponent<BoxCollider>();
			if (End(platform, 1).z > z)
				return platform;
		}
	}

	float FloorHeight(float z)
	{
		foreach (GameObject floor in WorldCreator._.ActiveFloors)
		{
			Collider collider = floor.GetComponent<Collider>();
			Vector3 far = End(collider, 1);
			if (End(collider, -1).z <= z && z <= far.z)
				return far.y;
		}
		return player.position.y;
	}

	void JumpTo(BoxCollider platform)
	{
		Vector3 far = End(platform, 1);
		Jump(new Vector3(player.position.x, far.y, (End(platform, -1).z + far.z) / 2f), far.z, false);
	}

	// The top of a collider's bounds at its near (side -1) or far (side 1) end.
	static Vector3 End(Collider collider, float side)
	{
		return collider.ClosestPointOnBounds(collider.transform.position + new Vector3(0, 1000, 1000 * side));
	}

	void Jump(Vector3 end, float newEdge, bool toFloor)
	{
		jumpStart = player.position;
		jumpEnd = end;
		jumpTimer = 0;
		jumping = true;
		edge = newEdge;
		onFloor = toFloor;
	}

	void MoveTo(Vector3 position)
	{
		targetCameraPosition.z += position.z - player.position.z;
		player.position = position;
	}
}
