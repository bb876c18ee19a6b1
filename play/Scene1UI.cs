using System.Collections.Generic;
using Alrenix.Framework;
using Alrenix.Framework.Interface;
using Alrenix.Module.Character;
using Alrenix.Module.Powerup;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using B = FloorIsLava.Play.Build;

namespace FloorIsLava.Play
{
	// Scene 1's UI: the canvas with the in-game texts, the revive offer and the menus, wired as the scene file holds them.
	public static class Scene1UI
	{
		public static void Build()
		{
			GameObject canvas = B.Obj("UICanvas");
			canvas.AddComponent<Canvas>();
			canvas.AddComponent<GraphicRaycaster>();
			canvas.AddComponent<UICanvas>();
			Transform c = canvas.transform;

			B.Text("Score", c).gameObject.AddComponent<UIScoreIngame>();
			B.Text("Hearts", c).gameObject.AddComponent<UIHeartsIngame>();
			Text coins = B.Text("Coins", c);
			coins.gameObject.AddComponent<NumbersUpdate>();
			coins.gameObject.AddComponent<UICurrencyIngame>();

			ReviveUI revive = B.Add<ReviveUI>("ReviveUI", c);
			GameObject reviveMenu = Hidden("ReviveMenu", revive.transform);
			Tween(reviveMenu, "in");
			B.Text("ReviveOffer", reviveMenu.transform, "Continue? Watch a video");
			revive.fillImage = B.Add<Image>("ReviveTimer", reviveMenu.transform);
			B.Button("Revive", reviveMenu.transform, revive.ReviveButton);

			MainMenu menu = B.Add<MainMenu>("MainMenu", c);
			SettingsMenu settings = Settings(c);
			CharacterSelect characters = Characters(c, menu);
			PowerupScreen powerups = Powerups(c, menu);
			UnlockMachine(c);
			ShareManager share = Share();

			Transform m = menu.transform;
			menu.ketchappSquarePosition = new Vector2(0.5f, 0.25f);
			Tween(menu.gameObject, "in");
			UIScore scores = B.Add<UIScore>("Scores", m);
			scores.lastScore = B.Text("LastScore", scores.transform);
			scores.bestScore = B.Text("BestScore", scores.transform);
			Button play = MenuButton("Play", m);
			play.onClick.AddListener(play.gameObject.AddComponent<StartPlayerRun>().ButtonPressed);
			Button charactersButton = MenuButton("Characters", m, menu.OnClose, characters.OpenMenu);
			menu.CharacterButtonAnimation = Tween(charactersButton.gameObject, "onEnoughCurrency");
			Button powerupsButton = MenuButton("Powerups", m, menu.OnClose, powerups.OpenMenu);
			menu.PowerupButtonAnimation = Tween(powerupsButton.gameObject, "onEnoughCurrency");
			PowerupNotifier notifier = powerupsButton.gameObject.AddComponent<PowerupNotifier>();
			notifier.notifier = B.Text("PowerupAffordable", powerupsButton.transform, "!").gameObject;
			notifier.notifier.SetActive(false);
			MenuButton("Settings", m, () => settings.gameObject.SetActive(true));
			MenuButton("Share", m, menu.DoShare);
			MenuButton("Leaderboard", m, menu.DoOpenLeaderboard);
			MenuButton("RemoveAds", m, menu.DoBuyIAP);

			RateMe rate = B.Add<RateMe>("RateMe");
			rate.Options = new[] { "Yes", "Later", "No" };
			rate.gameObject.SetActive(true);
			share.gameObject.SetActive(true);
			canvas.SetActive(true);
		}

		static SettingsMenu Settings(Transform c)
		{
			SettingsMenu settings = B.Add<SettingsMenu>("SettingsMenu", c);
			Transform s = settings.transform;
			settings.gameObject.SetActive(false);
			Tween(settings.gameObject, "in");
			settings.audioToggle = B.Toggle("Sound", s, settings.OnSoundPressed);
			settings.musicToggle = B.Toggle("Music", s, settings.OnMusicPressed);
			MenuButton("Rate", s, settings.OnRatePressed);
			MenuButton("Like", s, settings.OnLikePressed);
			MenuButton("Follow", s, settings.OnFollowPressed);
			MenuButton("SettingsRemoveAds", s, settings.OnRemoveAdsPressed);
			MenuButton("Restore", s, settings.OnRestorePurchasesPressed);
			MenuButton("CloseSettings", s, settings.OnCloseButton);
			return settings;
		}

		static CharacterSelect Characters(Transform c, MainMenu menu)
		{
			CharacterSelect select = B.Add<CharacterSelect>("CharacterSelect", c);
			GameObject cm = Hidden("CharacterMenu", select.transform);
			Transform t = cm.transform;
			Tween(cm, "in");

			CharacterSelectPanel panel = B.Add<CharacterSelectPanel>("CharacterPanel", t);
			GameObject bar = B.Obj("CharacterScroll", panel.transform);
			bar.AddComponent<RectTransform>();
			CharacterSelectScroll scroll = bar.AddComponent<CharacterSelectScroll>();
			scroll.SnapPoints = new List<float>();
			panel.scrollBar = bar;
			panel.characterPrefab = CharacterItemPrefab();
			panel.dividerPrefab = B.Prefab("Divider");
			panel.dividerPrefab.AddComponent<Image>();
			panel.unlockRateText = B.Text("UnlockedCount", panel.transform);
			panel.characterTag = B.Text("CharacterCategory", panel.transform);
			panel.selectionIndicator = B.Add<Image>("SelectionIndicator", panel.transform);
			select.panel = panel;
			select.scroll = scroll;

			// The swipe across the character strip, through the strip's drag handlers.
			MenuButton("NextCharacter", t, () => Swipe(scroll, -400));
			MenuButton("PreviousCharacter", t, () => Swipe(scroll, 400));

			Button buy = MenuButton("BuyCharacter", t, select.UnlockCharacterForCurrency);
			select.CharacterBuyButton = buy.gameObject;
			select.CharacterBuyAnimation = Tween(buy.gameObject, "attention");
			select.CharacterBuyText = B.Text("CharacterPrice", buy.transform);

			Button video = MenuButton("CharacterVideo", t, select.RewardVideoForMoney);
			select.RewardButton = video.gameObject;
			select.CharacterRewardAnimation = Tween(video.gameObject, "attention");
			select.RewardSubButton = B.Text("CharacterVideoOffer", video.transform, "Watch a video for 25 coins").gameObject;
			select.RewardClaimButton = Hidden("CharacterVideoClaim", video.transform, "Claim 25 coins");
			select.CharacterClaimAnimation = Tween(select.RewardClaimButton, "claim");
			select.RewardParticles = B.Add<ParticleSystem>("CharacterRewardParticles", t).gameObject;

			CharacterWidget widget = B.Add<CharacterWidget>("CharacterWidget", t);
			widget.CurrencyValue = B.Text("CoinsToNextCharacter", widget.transform);

			MenuButton("CloseCharacters", t, select.CloseMenu, menu.OpenMenu);
			return select;
		}

		static GameObject CharacterItemPrefab()
		{
			GameObject prefab = B.Prefab("CharacterItem");
			CharacterPanelItem item = prefab.AddComponent<CharacterPanelItem>();
			item.Name = B.Text("Character", prefab.transform);
			item.Image = B.Add<Image>("Preview", prefab.transform);
			item.Lock = B.Obj("Lock", prefab.transform);
			item.Lock.AddComponent<Image>();
			item.LikePanel = B.Obj("LikeToUnlock", prefab.transform);
			item.description = B.Text("UnlockValue", prefab.transform);
			return prefab;
		}

		static void Swipe(CharacterSelectScroll scroll, float dx)
		{
			PointerEventData end = new PointerEventData { position = new Vector2(dx, 0) };
			scroll.OnBeginDrag(new PointerEventData());
			scroll.OnDrag(end);
			scroll.OnEndDrag(end);
		}

		static void UnlockMachine(Transform c)
		{
			CharacterUnlockMachine machine = B.Add<CharacterUnlockMachine>("CharacterUnlockMachine", c);
			GameObject um = Hidden("UnlockMenu", machine.transform);
			Transform t = um.transform;
			machine.CirclePrefab = B.Prefab("SpinSlice");
			machine.CirclePrefab.AddComponent<Image>();
			machine.CircleFillTransform = B.Obj("Wheel", t).transform;
			machine.CirclePinTransform = B.Obj("Pin", t).transform;
			machine.CharacterImage = B.Add<Image>("UnlockedPreview", t).gameObject;
			machine.CharacterImage.SetActive(false);
			machine.categoryText = B.Text("UnlockedCategory", t);
			machine.characterText = B.Text("UnlockedCharacter", t);
			machine.PresentTransform = Hidden("Present", t, "?").transform;
			Tween(machine.PresentTransform.gameObject, "open");
			machine.PlayerHolder = B.Obj("PlayerHolder", t).transform;
			Tween(machine.PlayerHolder.gameObject, "reveal");
			GameObject confetti = B.Prefab("Confetti");
			confetti.AddComponent<ParticleSystem>();
			machine.PresentParticles = new[] { confetti };
		}

		static PowerupScreen Powerups(Transform c, MainMenu menu)
		{
			PowerupScreen screen = B.Add<PowerupScreen>("PowerupScreen", c);
			GameObject pm = Hidden("PowerupMenu", screen.transform);
			Transform t = pm.transform;
			screen.animations = new[] { PopIn(pm) };
			screen.powerupPanelFrame = B.Obj("PowerupPanels", t).AddComponent<RectTransform>();
			screen.powerupPanelPrefab = PowerupPanelPrefab();
			screen.AlternatingColors = new[] { Color.white, new Color(0.85f, 0.85f, 0.85f, 1) };

			Button video = MenuButton("PowerupVideo", t, screen.RewardVideoForMoney);
			screen.RewardButton = video.gameObject;
			screen.RewardSubButton = B.Text("PowerupVideoOffer", video.transform, "Watch a video for 25 coins").gameObject;
			screen.RewardClaimButton = Hidden("PowerupVideoClaim", video.transform, "Claim 25 coins");
			screen.ClaimAnimation = Tween(screen.RewardClaimButton, "claim");
			screen.RewardParticles = B.Add<ParticleSystem>("PowerupRewardParticles", t);

			MenuButton("ClosePowerups", t, screen.CloseMenu, menu.OpenMenu);
			return screen;
		}

		static GameObject PowerupPanelPrefab()
		{
			GameObject prefab = B.Prefab("PowerupPanel");
			Transform t = prefab.transform;
			prefab.AddComponent<Image>();
			PanelPowerup panel = prefab.AddComponent<PanelPowerup>();
			panel.animators = new[] { PopIn(prefab) };
			panel.powerupIcon = B.Add<Image>("Icon", t);
			panel.powerupTitle = B.Text("Title", t);
			panel.powerupDescription = B.Text("Description", t);
			panel.cost = B.Text("Cost", t);

			panel.buyButton = B.Button("Buy", t, panel.BuyButtonPressed);
			AlrenixAnimator press = panel.buyButton.gameObject.AddComponent<AlrenixAnimator>();
			press.animationWrapper = new AlrenixAnimationWrapper { objectToLerp = panel.buyButton.gameObject, animationType = AnimationType.Scale,
				scale = Vector3.one * 1.1f, duration = 0.1f, amountOfLoops = 2, loopType = LoopType.Yoyo };
			panel.buyButton.gameObject.AddComponent<LoadAnimationRuntimeEventTrigger>().buttonAnimation = press;
			panel.buyButtonText = B.Text("Price", panel.buyButton.transform);
			panel.buyButtonCheckmark = Hidden("Maxed", t, "✓");
			PopIn(panel.buyButtonCheckmark);

			panel.indicatorListParent = B.Obj("Tiers", t);
			panel.indicatorPrefab = B.Prefab("TierIndicator");
			PanelIndicator indicator = panel.indicatorPrefab.AddComponent<PanelIndicator>();
			indicator.IndicatorEmpty = B.Text("Tier", panel.indicatorPrefab.transform, "□").gameObject;
			indicator.IndicatorFull = B.Text("Tier", panel.indicatorPrefab.transform, "■").gameObject;
			prefab.AddComponent<PanelNames>();
			return prefab;
		}

		// The share card, drawn by its own camera: inactive until ShareScreenshot takes the picture.
		static ShareManager Share()
		{
			ShareManager manager = B.Add<ShareManager>("ShareManager");
			GameObject card = B.Obj("ShareCamera");
			card.AddComponent<Camera>();
			ShareScreenshot shot = card.AddComponent<ShareScreenshot>();
			manager.ShareScreenshot = shot;
			manager.BackgroundImages = new[] { new Texture2D(4, 4), new Texture2D(4, 4) };
			manager.CanvasImage = B.Add<Image>("ShareBackground", card.transform);
			manager.CanvasImage.material = new Material(Shader.Find("UI/Default"));
			shot.score = B.Text("ShareScore", card.transform);
			shot.screenshotSlot = B.Add<RawImage>("ScreenshotSlot", card.transform);
			shot.widgetImage = B.Add<RawImage>("WidgetImage", card.transform);
			shot.topBar = B.Obj("TopBar", card.transform);
			shot.bottomBar = B.Obj("BottomBar", card.transform);
			return manager;
		}

		// A menu button: its click calls the listeners; pressing it plays its "buttonPress" tween (MenuButton).
		static Button MenuButton(string name, Transform parent, params UnityAction[] onClick)
		{
			Button button = B.Button(name, parent, null);
			foreach (UnityAction action in onClick)
				button.onClick.AddListener(action);
			button.gameObject.AddComponent<MenuButton>();
			Tween(button.gameObject, "buttonPress");
			return button;
		}

		static DOTweenAnimation Tween(GameObject go, string id)
		{
			DOTweenAnimation tween = go.AddComponent<DOTweenAnimation>();
			tween.id = id;
			tween.duration = 0.3f;
			return tween;
		}

		// Scales the object in from nothing (backwards: out).
		static AlrenixAnimator PopIn(GameObject go)
		{
			AlrenixAnimator animator = go.AddComponent<AlrenixAnimator>();
			animator.animationWrapper = new AlrenixAnimationWrapper { objectToLerp = go, animationType = AnimationType.Scale,
				animationToOrFrom = ToOrFrom.FROM, scale = Vector3.zero, duration = 0.25f };
			return animator;
		}

		// An inactive child; with text, a Text object.
		static GameObject Hidden(string name, Transform parent, string text = null)
		{
			GameObject go = text == null ? B.Obj(name, parent) : B.Text(name, parent, text).gameObject;
			go.SetActive(false);
			return go;
		}

		// Host glue, not game: names a powerup panel's objects after its powerup ("BoosterBuy", "BoosterPrice"),
		// so that `click` and `screen` tell the panels apart.
		public class PanelNames : MonoBehaviour
		{
			void Start()
			{
				string key = GetComponent<PanelPowerup>().powerupData.powerupName.Replace(" ", "");
				foreach (Transform t in GetComponentsInChildren<Transform>(true))
					if (t != transform)
						t.name = key + t.name;
			}
		}
	}
}
