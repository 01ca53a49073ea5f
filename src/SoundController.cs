/*
 * Plays a car's engine, skid, crash and pickup sounds plus race background music, each through its
 * own AudioSource added at runtime. Setup must run first: it creates the engine, skid, crash and
 * tool sources, while the background source is created on the first PlayBackgroundMusic. Update
 * ties engine volume and pitch to throttle and speed, and callers set skid volume through Skid.
 * GameSettings.SoundSwitch and MusicSwitch gate effects and music separately, and the pause and
 * resume methods act on the four effect sources together.
 */
using System.Collections;
using System.Runtime.CompilerServices;
using UnityEngine;

public class SoundController : MonoBehaviour
{
	[HideInInspector]
	public WMCar car;

	public AudioClip engineSound;

	public float engineVolume = 1f;

	public AudioClip crashSound;

	public float crashVolume = 1f;

	/// <summary>
	/// Replaced by the crash clip's length in Setup; each Crash coroutine holds its slot this long.
	/// </summary>
	private float crashSoundTime = 0.2f;

	public AudioClip skidSound;

	public AudioClip[] toolSounds;

	private AudioClip backgroundSound;

	private AudioSource engineAudio;

	private AudioSource skidAudio;

	private AudioSource crashAudio;

	private AudioSource backgroundAudio;

	private AudioSource toolAudio;

	/// <summary>
	/// Crash sounds currently counted as playing, used to cap overlap.
	/// </summary>
	private int crashesStarted;

	public float backgroundVolume = 0.6f;

	public void Setup(RaceResource res)
	{
		this.backgroundSound = res.BackgroundMusic;
		this.engineVolume = 1f;
		this.engineAudio = (base.gameObject.AddComponent(typeof(AudioSource)) as AudioSource);
		this.engineAudio.loop = true;
		this.engineAudio.clip = this.engineSound;
		this.engineAudio.volume = this.engineVolume;
		this.engineAudio.Stop();
		this.skidAudio = (base.gameObject.AddComponent(typeof(AudioSource)) as AudioSource);
		this.skidAudio.loop = true;
		this.skidAudio.clip = this.skidSound;
		// The skid loop starts silent; Skid only changes volume, so it is heard only while volume
		// is above zero.
		this.skidAudio.volume = 0f;
		this.crashAudio = (base.gameObject.AddComponent(typeof(AudioSource)) as AudioSource);
		this.crashAudio.loop = false;
		this.crashAudio.playOnAwake = false;
		this.crashAudio.Stop();
		this.crashSoundTime = this.crashSound.length;
		this.toolAudio = (base.gameObject.AddComponent(typeof(AudioSource)) as AudioSource);
		this.toolAudio.loop = false;
		this.toolAudio.playOnAwake = false;
		this.toolAudio.Stop();
		if(GameSettings.SoundSwitch == 1)
			skidAudio.Play();
	}

	private void Update()
	{
		if (this.car.RaceFinished)
		{
			return;
		}
		// Throttle 1 gives half volume; pitch is 0.8 at rest and 1.8 when carSpeedKM equals
		// topSpeed, e.g. 100 of 200 gives 1.3.
		this.engineAudio.volume = 0.5f * this.car.throttleInput;
		this.engineAudio.pitch = 0.8f + this.car.carSpeedKM / this.car.topSpeed;
	}

	public void Skid(bool play, float volumeFactor)
	{
		if (this.car.RaceFinished)
		{
			return;
		}
		if (this.skidAudio)
		{
			// The 0.3 floor keeps gentle skids audible: factor 0.5 gives 0.8, factor 0.9 clamps to
			// 1.
			this.skidAudio.volume = ((!play) ? 0f : Mathf.Clamp01(volumeFactor + 0.3f));
		}
	}

	/// <summary>
	/// Has to run through StartCoroutine; counts 0 through 3 pass, so up to four crash sounds
	/// overlap, each freeing its slot after one clip length.
	/// </summary>
	public IEnumerator Crash(float volumeFactor)
	{
		if (!this.car.RaceFinished && GameSettings.SoundSwitch == 1)
		{
			if (this.crashesStarted <= 3)
			{
				this.crashAudio.PlayOneShot(this.crashSound, Mathf.Clamp01(volumeFactor * this.crashVolume));                
				this.crashesStarted++;
				yield return new WaitForSeconds(this.crashSoundTime);
				this.crashesStarted--;
			}
		}
	}

	public void PlayToolSound(SoundController.SoundType type)
	{
		if(GameSettings.SoundSwitch != 1)
			return;
		// The enum value indexes toolSounds, so clips must be listed in SoundType order with at
		// least four entries.
		this.toolAudio.PlayOneShot(this.toolSounds[(int)type], 1f);
	}

	public void StopToolSound()
	{
		this.toolAudio.Stop();
	}

	public void PlayBackgroundMusic()
	{
		if(GameSettings.MusicSwitch != 1)
			return;
		if (this.backgroundSound != null)
		{
			if (this.backgroundAudio == null)
			{
				this.backgroundAudio = (base.gameObject.AddComponent(typeof(AudioSource)) as AudioSource);               
				this.backgroundAudio.loop = true;
				this.backgroundAudio.clip = this.backgroundSound;
				this.backgroundAudio.volume = this.backgroundVolume;
			}
			// A repeat call while playing restarts the track instead of adding another source.
			if (this.backgroundAudio.isPlaying)
			{
				this.backgroundAudio.time = 0f;
			}
			else
			{
				this.backgroundAudio.Play();
			}
		}
	}

	public void PauseBackgroundMusic()
	{
		if (this.backgroundAudio != null)
		{
			this.backgroundAudio.Pause();
		}
	}

	public void ResumeBackgroundMusic()
	{
		if(GameSettings.MusicSwitch != 1)
			return;
		if (this.backgroundAudio != null)
		{
			this.backgroundAudio.Play();
		}
		else
		{
			// If music was never started, resuming starts it fresh.
			this.PlayBackgroundMusic();
		}
	}

	public void StopBackgroundMusic()
	{
		if (this.backgroundAudio != null)
		{
			this.backgroundAudio.Stop();
		}
	}

	/// <summary>
	/// Background music is left alone here; PauseBackgroundMusic handles it.
	/// </summary>
	public void OnPauseGame()
	{
		this.engineAudio.Pause();
		this.crashAudio.Pause();
		this.skidAudio.Pause();
		this.toolAudio.Pause();
	}

	public void OnResumeGame()
	{
		if(GameSettings.SoundSwitch == 1)
		{
			this.engineAudio.Play();
			this.crashAudio.Play();
			this.skidAudio.Play();
			this.toolAudio.Play();
		}
		else
		{
			// With effects off, resume stops every effect source instead of leaving them paused.
			StopAll();
		}
	}
	
	public void StopAll()
	{
		this.engineAudio.Stop();
		this.crashAudio.Stop();
		this.skidAudio.Stop();
		this.toolAudio.Stop();
	}

	/// <summary>
	/// Each value is an index into toolSounds, so order matters.
	/// </summary>
	public enum SoundType
	{
		COUNT_DOWN,
		EAT_COIN,
		EAT_NITRO,
		FIRE_NITRO
	}
}
