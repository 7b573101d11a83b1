/*
 * Drives the settings menu. Show and Hide set GameScene's static pause flag and play scale
 * animations. Buttons dispatches on the BUTTONS index to close, quit, forward to UserInterface for
 * the leaderboard, load the store scene, or toggle vibration and sound. Start sets both toggle
 * labels from PlayerPrefs. Each toggle stores the new value, updates its label and applies it at
 * once through GameScene.vibrate or EventManager.SoundVolume.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;

public class Menu : MonoBehaviour {

	/// <summary>
	/// Indices match the ids that the UI buttons pass to Buttons.
	/// </summary>
	enum BUTTONS{
		Sound,
		Vibration,
		Spinners,
		Leaderboard,
		Exit,
		Close
	}


	void Start () {
		Text vibrationText = GameObject.Find("ButtonVibration").transform.Find("Text").GetComponent<Text>();		
		int vibrationState = PlayerPrefs.GetInt("Vibration",1);
		if(vibrationState == 0){
			vibrationText.text = "VIBRATION OFF";
		}else{
			vibrationText.text = "VIBRATION ON";
		}


		Text soundText = GameObject.Find("ButtonSound").transform.Find("Text").GetComponent<Text>();		
		int soundState = PlayerPrefs.GetInt("Sound",1);
		// The sound label names the opposite of the stored state, e.g. a stored 0 shows SOUND ON;
		// the toggle in Buttons keeps the same pairing.
		if(soundState == 0){
			soundText.text = "SOUND ON";
		}else{
			soundText.text = "SOUND OFF";
		}


	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Show(){
		// Setting pause makes GameScene stop the spinner and hide the banner on its next Update.
		GameScene.pause = true;
		StartCoroutine(ShowEffect());
	}

	public void Hide(){
		GameScene.pause = false;
		StartCoroutine(HideEffect());
	}

	private IEnumerator ShowEffect(){
		yield return StartCoroutine(ScaleToCorotine(gameObject, 1.1f,0.1f));
		yield return StartCoroutine(ScaleToCorotine(gameObject, 1f,0.12f));
		yield return StartCoroutine(ScaleToCorotine(gameObject, 0.99f,0.02f));
		yield return StartCoroutine(ScaleToCorotine(gameObject, 1f,0.02f));
	}

	/// <summary>
	/// Shrinks the panel, deactivates it, and only then disables the Fade overlay.
	/// </summary>
	private IEnumerator HideEffect(){
		yield return StartCoroutine(ScaleToCorotine(gameObject, 0.8f,0.08f));
		gameObject.SetActive(false);
		Image fade = GameObject.Find("Fade").GetComponent<Image>();
		fade.enabled = false;
	}	

	IEnumerator ScaleToCorotine(GameObject dialog, float endScale, float duration) {
		float startTime = Time.time;
		float startScale = dialog.transform.localScale.x;

		while (dialog.transform.localScale.x != endScale) {
			float scale = Mathf.Lerp(startScale, endScale, (Time.time - startTime) / duration);
			dialog.transform.localScale = new Vector3(scale,scale,scale);
			yield return new WaitForEndOfFrame();
		}
	}

	public void Buttons(int id){
		EventManager.Sound("touch");

		if(id == (int)BUTTONS.Close){
			Hide();
		}
		if(id == (int)BUTTONS.Exit){
			Application.Quit();
		}
		if(id == (int)BUTTONS.Leaderboard){
			// Forwards to UserInterface.Buttons with id 1.
			GameObject.Find("Canvas").GetComponent<UserInterface>().Buttons(1);
		}

		if(id == (int)BUTTONS.Spinners){
			SceneManager.LoadScene("StoreScene");
		}
		if(id == (int)BUTTONS.Vibration){
			Text vibrationText = GameObject.Find("ButtonVibration").transform.Find("Text").GetComponent<Text>();
			int vibrationState = PlayerPrefs.GetInt("Vibration",1);
			Debug.Log("vibration: "+vibrationState);
			// Both ifs test the state read before either write, so only one branch runs; a stored
			// value other than 0 or 1 changes nothing.
			if(vibrationState == 1){
				GameScene.vibrate = false;
				PlayerPrefs.SetInt("Vibration",0);
				vibrationText.text = "VIBRATION OFF";
			}
			if(vibrationState == 0){
				GameScene.vibrate = true;
				PlayerPrefs.SetInt("Vibration",1);
				vibrationText.text = "VIBRATION ON";
			}

			PlayerPrefs.Save();
		}

		if(id == (int)BUTTONS.Sound){
			Text soundText = GameObject.Find("ButtonSound").transform.Find("Text").GetComponent<Text>();
			int soundState = PlayerPrefs.GetInt("Sound",1);
			Debug.Log("Sound: "+soundState);
			if(soundState == 1){
				PlayerPrefs.SetInt("Sound",0);
				soundText.text = "SOUND ON";
				// Besides being stored, the new volume is applied immediately through
				// EventManager.SoundVolume.
				EventManager.SoundVolume(0);
			}
			if(soundState == 0){
				PlayerPrefs.SetInt("Sound",1);
				soundText.text = "SOUND OFF";
				EventManager.SoundVolume(1);
			}

			PlayerPrefs.Save();
		}




	}
}
