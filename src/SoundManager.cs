/*
 * Keeps one audio player alive across scenes. Awake keeps the first instance, destroys later
 * copies and loads the effect clips. While enabled, it listens to EventManager events. It plays
 * effects by name, switches music tracks by index and sets the volume of either source.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundManager : MonoBehaviour {




	public static bool 	soundEnabled=true;





	private static SoundManager instance;
	public AudioSource audioMusic;
	public AudioSource audioSound;

	private AudioClip touch;
	private AudioClip swipe;
	private AudioClip complete;
	private AudioClip music;

	public static SoundManager GetInstance(){
		return instance;
	}


	int sc = 1;
	// Update is called once per frame
	void Update () {
	


	}

	void Awake(){
		// A copy from a reloaded scene destroys its own GameObject and returns before loading any
		// clips.
		if (instance != null && instance != this) {
			Destroy (this.gameObject);
			return;
		} else {
			instance = this;
		}
		
		DontDestroyOnLoad (this.gameObject);

		touch = Resources.Load("Sounds/Touch") as AudioClip;
		swipe = Resources.Load("Sounds/Swipe") as AudioClip;
		complete = Resources.Load("Sounds/Complete") as AudioClip;
	}

	void OnEnable(){
		EventManager.OnSoundEvent += OnSound;
		EventManager.OnMusicEvent += OnMusic;
		EventManager.OnSoundVolumeEvent += OnSoundVolume;
		EventManager.OnMusicVolumeEvent += OnMusicVolume;
	}

	void OnDisable(){
		EventManager.OnSoundEvent -= OnSound;
		EventManager.OnMusicEvent -= OnMusic;
		EventManager.OnSoundVolumeEvent -= OnSoundVolume;
		EventManager.OnMusicVolumeEvent -= OnMusicVolume;
	}

	/// <summary>
	/// Each call flips mute on both sources; the music source may be unassigned and is then
	/// skipped.
	/// </summary>
	public void Enable(){
		if(!soundEnabled){
			soundEnabled = true;
			audioSound.mute = false;
			if(audioMusic != null){
				audioMusic.mute = false;
			}
		}else{
			soundEnabled = false;
			audioSound.mute = true;
			if(audioMusic != null){
				audioMusic.mute = true;
			}
		}
	}

	private void OnSound(string name){
		if(name=="enable"){
			Enable();
		}

		if(name=="touch"){
			audioSound.PlayOneShot(touch);
		}
		if(name=="swipe"){
			audioSound.PlayOneShot(swipe);
		}
		if(name=="complete"){
			audioSound.PlayOneShot(complete);
		}



	}

	private void OnMusic(int i){

		// Index i maps to clip musici+1, e.g. 0 loads Sounds/music1. Asking for the track already
		// loaded does nothing; otherwise the old clip is unloaded first.
		if( music != null && music.name == "music"+(i+1)){
			return;
		}

		if(music!=null){
			Resources.UnloadAsset(music);
		}

		music = Resources.Load("Sounds/music"+(i+1)) as AudioClip;

		audioMusic.clip = music;
		audioMusic.Play();

		Debug.Log(music.name);


	}

	private void OnSoundVolume(float volume){
		audioSound.volume = volume;
	}

	private void OnMusicVolume(float volume){
		audioMusic.volume = volume;
	}

}
