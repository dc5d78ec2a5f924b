/*
 * Runs a title screen that waits for input and then hands over to the main menu. Awake sizes the
 * orthographic camera and may skip straight to the menu. Ready arms Update, and the next key press
 * opens the menu. Opening the menu deactivates this object and starts the music if it is silent.
 */
using System;
using UnityEngine;

[Serializable]
public class unitynaovaleumcaralho : MonoBehaviour {
	public Material m;
	public bool readyToNext ;
	public  GameObject tapToPlayText; 
	public  AudioClip chop; 
	public  AudioClip cheer; 
	public  AudioSource audience;
	public  Transform semiBlack;
	
	public  GameObject mainMenu;
	
	public  SpriteRenderer backdropImage;

	public Material camMat ;
	public  AudioSource music;
	
	/// <summary>
	/// Halves the screen height until it is at most 240. For example, 1080 gives 540, then 270,
	/// then 135. The result is only computed when the height differs from the last recorded value.
	/// </summary>
	public virtual void CamSize(){
		float initCamSize = 0;
		if(initScreenH != Screen.height){
			initScreenH=Screen.height;
			initCamSize = Screen.height*.5f;
			while(initCamSize>240){
				initCamSize *=.5f;
			}
		}
		cinemaCam.orthographicSize = initCamSize;
	}

	public virtual void Awake() {
		music = (AudioSource)Mitarix_Music.instance.GetComponent(typeof(AudioSource));
		CamSize();
		// When newMode is positive, the title is skipped and the menu opens at once.
		if(PlayerPrefs.GetInt("newMode") >0 ){
			OpenMenu();
		}
		camMat.SetFloat("_Blend" , 1);
	}

	public virtual void BladeSound(){
		Mitarix_SoundGod.instance.RequestFollow( audience.transform , chop , UnityEngine.Random.Range(1.4f,1.7f) , 1 );
	}

	public virtual void Update() {
		// Key presses are ignored until Ready sets readyToNext.
		if(readyToNext) if(Input.anyKeyDown) {
			readyToNext = true;
			OpenMenu();
		}
	}
	
	public virtual void OpenMenu() {
		Color col = backdropImage.color;
		col.a = 0;
		backdropImage.color = col;
		mainMenu.active = true;
		tapToPlayText.SetActive(false);
		// Deactivating this object also stops its Update from polling for keys.
		gameObject.SetActive(false);
		if(!music.isPlaying) music.PlayDelayed(0.27f);
	}
	
	public virtual void FodetePorco(){
		Mitarix_SoundGod.instance.RequestFollow( audience.transform , cheer , UnityEngine.Random.Range(1f,1.1f) , 1 );
		
		// The audience source only plays while its object is active.
		if(audience.gameObject.activeSelf) audience.Play();
		if(!music.isPlaying) music.PlayDelayed(0.27f);
	}
	
	public virtual void Ready() {
		tapToPlayText.SetActive(true);
		readyToNext = true;
	}
	private int initScreenH;
	public Camera cinemaCam;
}
