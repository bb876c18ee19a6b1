/*
 * Plays all game audio: one looping music track plus nine sound-effect AudioSources, each used as
 * its own channel. A new clip on a channel replaces whatever that channel was playing, but sounds
 * on different channels overlap. Music loudness goes through the mixer's exposed "MusicVolume"
 * parameter, which slides between lowMusicLevel and the level captured at Start when a game starts
 * or ends. Mute flags are saved with ES2 on destroy and restored in Start. The static `_` instance
 * is assigned in Start, so callers must not use it earlier.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Audio;

public class AudioController : MonoBehaviour
{

    public AudioSource musicSource;
	public AudioSource sfxSource1;
	public AudioSource sfxSource2;
	public AudioSource sfxSource3;
	public AudioSource sfxSource4;
	public AudioSource sfxSource5;
	public AudioSource sfxSource6;
    public AudioSource sfxSource7;
    public AudioSource sfxSource8;
	public AudioSource sfxSource9;

	public AudioMixer mixer;
	private AudioMixerGroup musicGroup;
	private float maxLevel;
	public float lowMusicLevel = -40f;
	public float musicTransitionTime = 1f;
	public float lavaTransitionTime = 0.5f;
	public float randomPitchMin = 0.9f;
	public float randomPitchMax = 1.1f;

	public AudioClip[] landingClips;
	public AudioClip deathClip;
	public AudioClip buttonClip;
	public AudioClip heartClip;
	public AudioClip currencyClip;
	public AudioClip lavaClip;
	public AudioClip lavaHitClip;
	public AudioClip lavaStartClip;
	public AudioClip[] hitClip;
	public AudioClip jumpClip;
	public AudioClip reviveClip;
	public AudioClip settingsIn;
	public AudioClip settingsOut;
    public AudioClip characterUnlockReveal;
    public AudioClip characterUnlockCelebration;
    public AudioClip currencyrewardclaim;
    public AudioClip challengeBarIncrease;
    public AudioClip challengeBarDecrease;
    public AudioClip challengeCompletedAlert;
    public AudioClip powerupPickup;
	public AudioClip purchase;
    public AudioClip Rocket;

    public bool musicMuted;
    public bool sfxMuted;

    /// <summary>
    /// Index of the previous landing clip, so Land never plays the same clip twice in a row; -1
    /// means nothing has played yet.
    /// </summary>
    private int lastLanding = -1;

	public static AudioController _;

    private static string musicMutedSaveKey = "musicMutedSaveKey";
    private static string sfxMutedSaveKey = "sfxMutedSaveKey";
	private float rocketTimer;

	// Use this for initialization
	void Start ()
	{
		// The mixer must contain a group matching "Music", or indexing the empty result throws.
		musicGroup = mixer.FindMatchingGroups ("Music") [0];
		// Reads the authored music level before lowering it. Swapping these two lines would
		// capture lowMusicLevel as the maximum.
		mixer.GetFloat("MusicVolume", out maxLevel);
		mixer.SetFloat ("MusicVolume", lowMusicLevel);
		AudioController._ = this;

        // Restoring saved mute flags applies them straight to the sources through MuteMusic and
        // MuteSFX.
        LoadData();
	}

    void LoadData()
    {
        if (ES2.Exists(musicMutedSaveKey))
        {
            musicMuted = ES2.Load<bool>(musicMutedSaveKey);
            MuteMusic(musicMuted);
        }
        if (ES2.Exists(sfxMutedSaveKey))
        {
            sfxMuted = ES2.Load<bool>(sfxMutedSaveKey);
            MuteSFX(sfxMuted);
        }
    }

    void OnDestroy()
    {
        Save();
    }

    void Save()
    {
        ES2.Save(musicMuted, musicMutedSaveKey);
        ES2.Save(sfxMuted, sfxMutedSaveKey);
    }

	private void Loop ()
	{
        // Restarts 1.084 seconds into the clip rather than at 0, so every repeat skips the clip's
        // opening.
        musicSource.time = 1.084f;
		musicSource.Play ();
	}

	void Update ()
	{
		// Catches both reaching the clip's end and any stop, so music keeps looping.
		if (musicSource.time >= musicSource.clip.length || !musicSource.isPlaying)
        {
            Loop();
        }
	}

	public void StartGame ()
	{
		StartCoroutine (SlideVolume(lowMusicLevel, maxLevel));
	}

	public void EndGame ()
	{
		StartCoroutine (SlideVolume(maxLevel, lowMusicLevel));
	}

	public void Land ()
	{
		// With only one clip the retry below could never pick a different index, so it needs at
		// least two.
		if (landingClips.Length <= 1) {
			Debug.LogError ("Warning landing clips should contain more than 1 clip.");
			return;
		}
		// The integer Range excludes its maximum, so the index is always valid. For example, with
		// 3 clips and lastLanding 1, a roll of 1 recurses until it gets 0 or 2.
		int index = UnityEngine.Random.Range (0, landingClips.Length);
		if (index != this.lastLanding) {
			PlayClipGroup1(landingClips[index]);
            // The pitch is set after Play, so it takes effect on the clip just started.
            sfxSource1.pitch = UnityEngine.Random.Range(this.randomPitchMin, this.randomPitchMax);
			this.lastLanding = index;
		} else {
			this.Land ();
		}
	}

    public void MuteMusic(bool mute)
    {
        musicMuted = mute;
        musicSource.mute = mute;
    }

    public void MuteSFX(bool mute)
    {
        sfxMuted = mute;
		sfxSource1.mute = mute;
		sfxSource2.mute = mute;
        sfxSource3.mute = mute;
        sfxSource4.mute = mute;
		sfxSource5.mute = mute;
		sfxSource6.mute = mute;
        sfxSource7.mute = mute;
		sfxSource8.mute = mute;
		sfxSource9.mute = mute;
    }

    public bool MusicIsMute()
    {
        return this.musicMuted;
    }

    public bool SFXIsMute()
    {
        return this.sfxMuted;
    }

    public void SettingsIn()
    {
		sfxSource1.pitch = 1;
		PlayClipGroup1(settingsIn);
    }

	public void SettingsOut()
	{
		sfxSource3.pitch = 1;
		PlayClipGroup3(settingsOut);
    }

    public void CharacterUnlockReveal()
    {
		sfxSource1.pitch = 1;
		PlayClipGroup1(characterUnlockReveal);
    }

	public void CurrencyReward()
	{
		sfxSource1.pitch = 1;
		PlayClipGroup1(currencyrewardclaim);
	}

    public void CharacterUnlockCelebration()
    {
		sfxSource3.pitch = 1;
		PlayClipGroup3(characterUnlockCelebration);
    }

	public void Death()
	{
		sfxSource7.pitch = 1f;
		PlayClipGroup7(deathClip);
	}

	public void ButtonPress()
	{
		sfxSource6.pitch = 1;
		PlayClipGroup6(buttonClip);
	}

	public void HeartPickup()
	{
		PlayClipGroup5(heartClip);
	}

	public void CurrencyPickup()
	{
		PlayClipGroup5(currencyClip);
	}

	public void LavaHit()
	{
		PlayClipGroup6(lavaHitClip);
	}

	public void Hurt()
	{
		sfxSource3.pitch = UnityEngine.Random.Range(randomPitchMin, randomPitchMax);
		// hitClip must hold at least one clip, or Range(0, 0) gives index 0 into an empty array.
		PlayClipGroup3(hitClip[UnityEngine.Random.Range(0, hitClip.Length)]);
	}

	public void Jump()
	{
		sfxSource1.pitch = UnityEngine.Random.Range(randomPitchMin, randomPitchMax);
		PlayClipGroup1(jumpClip);
	}

	public void Revive()
	{
		PlayClipGroup5(reviveClip);
	}

	public void StopRevive()
	{
		sfxSource5.Stop();
	}

	public void StartLava()
	{
		PlayClipGroup2(lavaClip);
		PlayClipGroup4(lavaStartClip);
		// Fades sfxSource2 (the lava loop) in from 0.1 to full volume over lavaTransitionTime.
		StartCoroutine(SlideVolumeLava(0.1f, 1f));
	}

	public void StopLava()
	{
		StartCoroutine(SlideVolumeLava(1f, 0f));
	}

	private IEnumerator SlideVolumeLava (float from, float to)
	{
		float transitionTimer = 0;
		sfxSource2.volume = from;
		// Linear fade. With from 0.1, to 1 and lavaTransitionTime 0.5, after 0.25 seconds the
		// volume is 0.1 + 0.9 × 0.5 = 0.55.
		while (transitionTimer < lavaTransitionTime) {
			transitionTimer += Time.deltaTime;

			sfxSource2.volume = from + ((to - from) * (transitionTimer / lavaTransitionTime));
			yield return null;
		}
		// The last frame can overshoot the transition time, so the exact target is set afterwards.
		sfxSource2.volume = to;
	}

    public void ChallengeBarIncrease(float delay)
    {
        // Schedules the clip by method name after delay seconds instead of playing it now.
        this.Invoke("ChallengeBarIncrease", delay);
    }

    public void ChallengeBarIncrease()
    {
        PlayClipGroup8(challengeBarIncrease);
    }

    public void ChallengeBarDecrease(float delay)
    {
        this.Invoke("ChallengeBarDecrease", delay);
    }

    public void ChallengeBarDecrease()
    {
        PlayClipGroup8(challengeBarDecrease);
    }

    public void ChallengeCompleteAlert()
    {
        PlayClipGroup8(challengeCompletedAlert);
    }

    public void PowerupPickup()
    {
        PlayClipGroup8(powerupPickup);
    }

	public void StartRocket()
	{
		// Cancels a fade still in progress, so it cannot lower or stop the rocket sound that is
		// starting now.
		if (rocketFade != null)
			StopCoroutine(rocketFade);
		sfxSource9.volume = 1;
		PlayClipGroup9(Rocket);
	}

	Coroutine rocketFade;

	public void StopRocket()
	{
		rocketFade = StartCoroutine(stopRocket());
	}

	private IEnumerator stopRocket ()
	{
		// Fades sfxSource9 linearly from 1 to 0 over 0.5 seconds (volume 0.5 after 0.25 seconds),
		// then stops it.
		rocketTimer = 0.5f;
		while(rocketTimer > 0f)
		{
			sfxSource9.volume = rocketTimer/0.5f;
			rocketTimer -= Time.deltaTime;
			yield return null;
		}
		sfxSource9.Stop();
	}

	public void Purchase()
	{
		PlayClipGroup5(purchase);
	}

	private void PlayClipGroup1 (AudioClip clip)
	{
		sfxSource1.clip = clip;
		sfxSource1.Play();
	}

	private void PlayClipGroup2 (AudioClip clip)
	{
		sfxSource2.clip = clip;
		sfxSource2.Play();
	}

	private void PlayClipGroup3 (AudioClip clip)
	{
		sfxSource3.clip = clip;
		sfxSource3.Play();
	}

	private void PlayClipGroup4 (AudioClip clip)
	{
		sfxSource4.clip = clip;
		sfxSource4.Play();
	}

	private void PlayClipGroup5 (AudioClip clip)
	{
		sfxSource5.clip = clip;
		sfxSource5.Play();
	}

	private void PlayClipGroup6 (AudioClip clip)
	{
		sfxSource6.clip = clip;
		sfxSource6.Play();
	}

	private void PlayClipGroup7 (AudioClip clip)
	{
		sfxSource7.clip = clip;
		sfxSource7.Play();
	}

	private void PlayClipGroup8 (AudioClip clip)
	{
		sfxSource8.clip = clip;
		sfxSource8.Play();
	}

	private void PlayClipGroup9 (AudioClip clip)
	{
		sfxSource9.clip = clip;
		sfxSource9.Play();
	}

	private IEnumerator SlideVolume (float from, float to)
	{
		float transitionTimer = 0;
		while (transitionTimer < musicTransitionTime) {
			transitionTimer += Time.deltaTime;
			// Mixer values are in decibels. With lowMusicLevel -40, a max of 0 and
			// musicTransitionTime 1, the level halfway through is -20 dB.
			mixer.SetFloat("MusicVolume", from + ((to-from) * (transitionTimer/musicTransitionTime)));
			yield return null;
		}

		mixer.SetFloat("MusicVolume", to);
	}
}
