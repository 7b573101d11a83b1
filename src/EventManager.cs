using System;

/// <summary>
/// Static events that carry sound, music and volume requests to the SoundManager.
/// </summary>
public class EventManager {

	public static event Action<string> OnSoundEvent;
	public static event Action<int> OnMusicEvent;
	public static event Action<float> OnSoundVolumeEvent;
	public static event Action<float> OnMusicVolumeEvent;

	public static void Sound(string name){
		if(OnSoundEvent != null){
			OnSoundEvent(name);
		}
	}

	public static void SoundVolume(float volume){
		if(OnSoundVolumeEvent != null){
			OnSoundVolumeEvent(volume);
		}
	}
}
