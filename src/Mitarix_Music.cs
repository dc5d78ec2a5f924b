/*
 * Keeps a single music player alive across scene loads and scales its volume by the saved
 * "musicvolume" setting, rechecked twice a second.
 */
using System;
using UnityEngine;

[Serializable]
public class Mitarix_Music : MonoBehaviour
{
	public Transform myHero;

	public bool follow;

	public bool available;

	public AudioSource myAudio;

	public float myPitch;

	public float worldTime;

	public float myVolume;

	public int frameCounter;

	public float sfxVolume;

	public float timerVolume;

	[NonSerialized]
	public static Mitarix_Music instance;

	public bool neverDeactivate;

	public GameObject ears;

	public bool menuVersion;

	public virtual void Awake()
	{
		if (instance != null)
		{
			// A new menu copy always replaces the existing player; a non-menu copy replaces only a
			// menu one, so between two non-menu copies the older survives.
			if (menuVersion || !menuVersion && instance.menuVersion) UnityEngine.Object.Destroy(instance.gameObject);
			else
			{
				UnityEngine.Object.Destroy(this.gameObject);
				return;
			}
		}
		UnityEngine.Object.DontDestroyOnLoad(this.gameObject);
		instance = this;
		neverDeactivate = true;
		available = false;
		myAudio = (AudioSource)this.gameObject.GetComponent(typeof(AudioSource));
		worldTime = Time.timeScale;
		// The authored clip volume is kept so the setting multiplies it rather than compounding:
		// 0.8 authored at 0.5 setting plays at 0.4.
		myVolume = myAudio.volume;
		myPitch = 1;
		sfxVolume = PlayerPrefs.GetFloat("musicvolume");
		myAudio.volume = sfxVolume * myVolume;
		timerVolume = Time.time;
	}

	public virtual void Update()
	{
		if (!available)
		{
			// Rereads the preference once more than half a second has passed, so changes apply
			// without a read every frame.
			if (!(Time.time - timerVolume <= 0.5f))
			{
				timerVolume = Time.time;
				sfxVolume = PlayerPrefs.GetFloat("musicvolume");
				myAudio.volume = myVolume * sfxVolume;
			}
			if (follow) this.transform.position = myHero.position;
			if (!myAudio.isPlaying && !neverDeactivate) available = true;
		}
	}
}
