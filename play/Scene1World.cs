using System.Collections.Generic;
using DG.Tweening;
using DynamicFogAndMist;
using UnityEngine;
using UnityEngine.Audio;
using Make = FloorIsLava.Play.Build;

namespace FloorIsLava.Play
{
	// Scene 1 ("Game"), the world half: player, world creator and its prefabs, lava, cameras, audio, tutorial.
	// Platform tops stand at y = 1.15 on a floor whose top is y = 0; the run goes along +z.
	public static class Scene1World
	{
		const int ObstacleLayer = 8;
		const float PlatformTop = 1.15f, FloorLength = 10f;

		// Assets, made once (again after Host.Reset destroyed them), as a project's prefabs are.
		static GameObject heart, coin, landing, booster, balloon, coinTrail;
		static List<GameObject> floors;

		public static void Build()
		{
			if (!heart)
				MakeAssets();
			Host.RegisterLayer("Obstacle", ObstacleLayer);
			Data.Booster.PickupPrefab = booster;
			Data.Balloon.PickupPrefab = balloon;
			Data.CoinTrail.PickupPrefab = coinTrail;
			RenderSettings.fogColor = new Color(0.55f, 0.75f, 0.95f);

			// The main camera (fog, screen shake) behind and above the player, and the UI camera.
			GameObject cameraGo = Make.Obj("MainCamera");
			cameraGo.transform.position = new Vector3(0, 6, -7);
			Camera mainCamera = cameraGo.AddComponent<Camera>();
			mainCamera.backgroundColor = RenderSettings.fogColor;
			DynamicFog fog = cameraGo.AddComponent<DynamicFog>();
			cameraGo.AddComponent<ScreenShake>().screenshakeAnimation = Tween(cameraGo, "screenshake", 0.3f);
			GameObject uiCamera = Make.Obj("UICamera");
			uiCamera.AddComponent<Camera>();

			PlayerController player = MakePlayer(cameraGo.transform);
			GameObject setup = Make.Obj("PlayerSetupManager");
			setup.AddComponent<PlayerSetupManager>();

			WorldCreator world = Make.Add<WorldCreator>("WorldCreator");
			world.platformStartHeigth = PlatformTop;
			world.distanceToFirstPlatform = 1;
			world.objectDistance = 1;
			world.gapDistance = 2.2f;
			world.startRange = 8;
			world.floorRangeMin = 6;
			world.floorRangeMax = 12;
			world.lavaRangeMin = 4;
			world.lavaRangeMax = 9;
			world.floorGapsChance = 25;
			world.lavaGapsChance = 40;
			world.minLengthToSpawnHearth = 1.5f;
			world.heartHeigth = 0.5f;
			world.minHeartDistance = 6;
			world.maxHeartDistance = 12;
			world.currencyHeigth = PlatformTop + 0.5f;
			world.currencySpawnChance = 25;
			world.totalActivePlatforms = 16;
			world.heartPrefab = heart;
			world.currencyPrefab = coin;
			world.boosterLandingPlatform = landing;
			world.floorPrefabs = floors;
			world.firstFloorPosition = new Vector3(0, 0, -20);
			world.floorLength = FloorLength;
			world.TotalActiveFloors = 10;

			// Removes what falls behind the player: a wall of trigger following the player's shadow, which stays with
			// the player when PlayerSetupManager swaps in the selected character, and stands still once the player dies.
			GameObject garbage = Make.Obj("GarbageCollector");
			garbage.transform.position = new Vector3(0, 5, -13);
			Box(garbage, Vector3.zero, new Vector3(30, 40, 0.5f), true);
			garbage.AddComponent<GarbageCollector>().worldCreator = world;
			garbage.AddComponent<FollowObject>().objectToFollow = player.shadowProjector.transform;

			GameObject lavaGo = Make.Obj("LavaFloorController");
			LavaFloorController lava = lavaGo.AddComponent<LavaFloorController>();
			lava.lavaFloorAnimation = Tween(Make.Obj("Lava", lavaGo.transform), "lava", 1f);
			lava.floorIsLavaTextAnimation = Make.Obj("FloorIsLavaText", lavaGo.transform);
			Tween(lava.floorIsLavaTextAnimation, "ShowWarningText", 1f);
			lava.fogColor = new Color(0.9f, 0.35f, 0.1f);
			lava.fogChangeTime = 1f;
			lava.fogScript = fog;
			lava.mainCamera = mainCamera;

			GameObject audio = MakeAudio();

			GameObject tutorialGo = Make.Obj("Tutorial");
			Tutorial tutorial = tutorialGo.AddComponent<Tutorial>();
			GameObject hint = Make.Text("TutorialHint", tutorialGo.transform, "Tap to jump from platform to platform").gameObject;
			hint.SetActive(false);
			tutorial.inoutAnimation = Tween(hint, "tutorial", 0.5f);
			tutorial.showTime = 2;

			foreach (GameObject root in new[] { cameraGo, uiCamera, player.gameObject, setup, world.gameObject, garbage, lavaGo, audio, tutorialGo })
				root.SetActive(true);
		}

		static PlayerController MakePlayer(Transform cameraTransform)
		{
			GameObject go = Make.Obj("Player");
			Box(go, new Vector3(0, 0.5f, 0), new Vector3(0.6f, 1, 0.6f), false);
			Rigidbody body = go.AddComponent<Rigidbody>();
			body.isKinematic = true;
			body.useGravity = false;
			PlayerController player = go.AddComponent<PlayerController>();
			player.cameraTransform = cameraTransform;
			player.animator = go.AddComponent<Animator>();
			player.meshRenderer = Make.Add<MeshRenderer>("Model", go.transform);

			GameObject rocket = Make.Obj("Rocket", go.transform);
			RocketScript rocketScript = rocket.AddComponent<RocketScript>();
			rocketScript.rocketAnimation = Tween(rocket, "rocket", 0.5f);
			rocketScript.rocketParticleSystems = new[] { Make.Add<ParticleSystem>("RocketFlame", rocket.transform) };
			player.rocketObject = rocket;

			GameObject balloonGo = Make.Obj("Balloon", go.transform);
			BalloonScript balloonScript = balloonGo.AddComponent<BalloonScript>();
			balloonScript.inflateAnimation = Tween(balloonGo, "inflate", 0.5f);
			balloonScript.mesh = balloonGo.AddComponent<MeshRenderer>();
			balloonScript.mesh.enabled = false;
			balloonScript.shatterParticles = Make.Add<ParticleSystem>("Shatter", balloonGo.transform);
			balloonScript.shatterParticles.gameObject.SetActive(false);
			player.balloonObject = balloonGo;

			player.jumpOnFireParticles = Make.Add<ParticleSystem>("FireParticles", go.transform);
			player.reviveParticles = Make.Add<ParticleSystem>("ReviveParticles", go.transform);
			player.shadowProjector = Make.Add<Projector>("Shadow", go.transform);
			return player;
		}

		static GameObject MakeAudio()
		{
			GameObject go = Make.Obj("AudioController");
			AudioController audio = go.AddComponent<AudioController>();
			audio.mixer = new AudioMixer("Master", "Master/Music");
			audio.musicSource = Make.Add<AudioSource>("Music", go.transform);
			audio.musicSource.clip = Clip("Music", 90);
			AudioSource[] sfx = new AudioSource[9];
			for (int i = 0; i < sfx.Length; i++)
				sfx[i] = Make.Add<AudioSource>("Sfx" + (i + 1), go.transform);
			audio.sfxSource1 = sfx[0];
			audio.sfxSource2 = sfx[1];
			audio.sfxSource3 = sfx[2];
			audio.sfxSource4 = sfx[3];
			audio.sfxSource5 = sfx[4];
			audio.sfxSource6 = sfx[5];
			audio.sfxSource7 = sfx[6];
			audio.sfxSource8 = sfx[7];
			audio.sfxSource9 = sfx[8];
			audio.landingClips = new[] { Clip("Land1", 0.3f), Clip("Land2", 0.3f), Clip("Land3", 0.3f) };
			audio.hitClip = new[] { Clip("Hit1", 0.4f), Clip("Hit2", 0.4f) };
			audio.deathClip = Clip("Death", 1.5f);
			audio.buttonClip = Clip("Button", 0.2f);
			audio.heartClip = Clip("Heart", 0.6f);
			audio.currencyClip = Clip("Coin", 0.4f);
			audio.lavaClip = Clip("Lava", 8);
			audio.lavaHitClip = Clip("LavaHit", 0.8f);
			audio.lavaStartClip = Clip("LavaStart", 1.2f);
			audio.jumpClip = Clip("Jump", 0.3f);
			audio.reviveClip = Clip("Revive", 5);
			audio.settingsIn = Clip("SettingsIn", 0.3f);
			audio.settingsOut = Clip("SettingsOut", 0.3f);
			audio.characterUnlockReveal = Clip("UnlockReveal", 1);
			audio.characterUnlockCelebration = Clip("UnlockCelebration", 2);
			audio.currencyrewardclaim = Clip("RewardClaim", 1);
			audio.challengeBarIncrease = Clip("BarIncrease", 0.5f);
			audio.challengeBarDecrease = Clip("BarDecrease", 0.5f);
			audio.challengeCompletedAlert = Clip("ChallengeCompleted", 1.5f);
			audio.powerupPickup = Clip("PowerupPickup", 0.8f);
			audio.purchase = Clip("Purchase", 0.8f);
			audio.Rocket = Clip("Rocket", 3);
			return go;
		}

		static void MakeAssets()
		{
			// Platforms standing on the floor, tops at PlatformTop; the two longest carry hearts and powerups.
			foreach (float length in new[] { 1.5f, 2.5f, 3.5f, 5f })
				Host.RegisterResource("Prefabs/Platforms", Platform("Platform" + length, length));
			landing = Platform("BoosterLandingPlatform", 5f);

			floors = new List<GameObject>();
			foreach (string name in new[] { "FloorWood", "FloorTiles" })
			{
				GameObject floor = Make.Prefab(name);
				Box(floor, new Vector3(0, -0.5f, FloorLength / 2), new Vector3(12, 1, FloorLength), false);
				FloorScript script = floor.AddComponent<FloorScript>();
				script.UpAnimations = new[] { Tween(Make.Obj("WallLeftUp", floor.transform), "wallUp", 2), Tween(Make.Obj("WallRightUp", floor.transform), "wallUp", 2) };
				script.DownAnimations = new[] { Tween(Make.Obj("WallLeftDown", floor.transform), "wallDown", 2), Tween(Make.Obj("WallRightDown", floor.transform), "wallDown", 2) };
				script.curve = AnimationCurve.Linear(0, 0, 1, 1);
				floors.Add(floor);
			}

			heart = PickupPrefab("Heart");
			heart.AddComponent<heartScript>().particles = new[] { Make.Add<ParticleSystem>("HeartBurst", heart.transform) };
			coin = PickupPrefab("Coin");
			coin.AddComponent<CurrencyScript>().particles = new[] { Make.Add<ParticleSystem>("CoinBurst", coin.transform) };

			BoosterPowerup b = PowerupPrefab<BoosterPowerup>("BoosterPowerup");
			b.pickupParticles = Make.Add<ParticleSystem>("PickupParticles", b.transform);
			b.passiveParticles = Make.Obj("PassiveParticles", b.transform);
			booster = b.gameObject;
			BalloonPowerup l = PowerupPrefab<BalloonPowerup>("BalloonPowerup");
			l.pickupParticles = Make.Add<ParticleSystem>("PickupParticles", l.transform);
			l.passiveParticles = Make.Obj("PassiveParticles", l.transform);
			balloon = l.gameObject;
			CoinTrailPowerup c = PowerupPrefab<CoinTrailPowerup>("CoinTrailPowerup");
			c.pickupParticles = Make.Add<ParticleSystem>("PickupParticles", c.transform);
			c.passiveParticles = Make.Obj("PassiveParticles", c.transform);
			coinTrail = c.gameObject;
		}

		static GameObject Platform(string name, float length)
		{
			GameObject go = Make.Prefab(name);
			go.layer = ObstacleLayer;
			Box(go, Vector3.zero, new Vector3(1.5f, PlatformTop, length), false);
			Make.Add<MeshRenderer>("Mesh", go.transform);
			return go;
		}

		// A heart or a coin: trigger sphere, mesh; the pickup script is added by the caller.
		static GameObject PickupPrefab(string name)
		{
			GameObject go = Make.Prefab(name);
			go.tag = "Pickup";
			SphereCollider sphere = go.AddComponent<SphereCollider>();
			sphere.isTrigger = true;
			sphere.radius = 0.4f;
			Make.Add<MeshRenderer>("Mesh", go.transform);
			return go;
		}

		// Spawned far below the world until WorldCreator places it on a long platform.
		static T PowerupPrefab<T>(string name) where T : Component
		{
			GameObject go = Make.Prefab(name);
			go.tag = "Powerup";
			go.transform.position = new Vector3(0, -100, 0);
			T powerup = go.AddComponent<T>();
			SphereCollider sphere = go.AddComponent<SphereCollider>();
			sphere.isTrigger = true;
			sphere.radius = 0.5f;
			Tween(go, "float", 1f);
			Make.Add<MeshRenderer>("Mesh", go.transform);
			return powerup;
		}

		static void Box(GameObject go, Vector3 center, Vector3 size, bool trigger)
		{
			BoxCollider box = go.AddComponent<BoxCollider>();
			box.center = center;
			box.size = size;
			box.isTrigger = trigger;
		}

		static DOTweenAnimation Tween(GameObject go, string id, float duration)
		{
			DOTweenAnimation tween = go.AddComponent<DOTweenAnimation>();
			tween.id = id;
			tween.duration = duration;
			return tween;
		}

		static AudioClip Clip(string name, float seconds)
		{
			return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
		}
	}
}
