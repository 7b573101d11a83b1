/*
 * Controls the rating dialog that appears while the game is paused. Show plays a scale bounce.
 * Either button hides the Fade overlay, clears GameScene.pause so play resumes, and deactivates
 * the dialog. The Rate button also opens the store rating page.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class Rate : MonoBehaviour {

	/// <summary>
	/// Store urls
	/// </summary>
	private string WIN10_MORE_URL 				= 	"ms-windows-store:Publisher?name=JALTELIN";
	/// <summary>
	/// Store links for several platforms; Buttons opens only GOOGLEPLAY_RATE_URL.
	/// </summary>
	private string WIN10_RATE_URL 				= 	"ms-windows-store://pdp/?productid=YOUR_PRODUCT_ID";

	private string GOOGLEPLAY_RATE_URL			= 	"market://details?id=com.jaltelin.spinner";
	private string GOOGLEPLAY_MORE_URL			= 	"market://search?q=pub:JALTELIN%20GAMES";

	private string AMAZON_RATE_URL				=	"http://www.amazon.com/gp/mas/dl/android?p=com.jaltelin.bjw";
	private string AMAZON_MORE_URL				=	"http://www.amazon.com/gp/mas/dl/android?p=com.jaltelin.bjw&showAll=1";

	private string ITUNES_RATE_URL				= 	"itms://itunes.apple.com/app/idYOUR_APP_ID";
	private string ITUNES_MORE_URL				= 	"http://appstore.com/JALTELIN";

	/// <summary>
	/// Indices match the ids passed to Buttons: 0 dismiss, 1 rate.
	/// </summary>
	enum BUTTONS{
		Not,
		Rate
	}
	// Use this for initialization
	void Start () {
		// The label text is set in code on Start, replacing whatever the scene holds.
		GameObject.Find("RateLabel").GetComponent<Text>().text = "Please, rate this game on the Google Play";

	}

	// Update is called once per frame
	void Update () {
	
	}

	public void Show(){
		StartCoroutine(ShowEffect());
	}

	private IEnumerator ShowEffect(){

		yield return StartCoroutine(ScaleToCorotine(gameObject, 1.1f,0.1f));
		yield return StartCoroutine(ScaleToCorotine(gameObject, 1f,0.12f));
		yield return StartCoroutine(ScaleToCorotine(gameObject, 0.99f,0.02f));
		yield return StartCoroutine(ScaleToCorotine(gameObject, 1f,0.02f));
	}

	private IEnumerator HideEffect(){
		yield return StartCoroutine(ScaleToCorotine(gameObject, 0.8f,0.08f));
		gameObject.SetActive(false);
		Image fade = GameObject.Find("Fade").GetComponent<Image>();
		fade.enabled = false;
	}

	/// <summary>
	/// The Lerp factor clamps at 1, so the scale lands on endScale after duration seconds.
	/// </summary>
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

		if(id == (int)BUTTONS.Not){
			Image fade = GameObject.Find("Fade").GetComponent<Image>();
			fade.enabled = false;
			// Clearing pause lets GameScene resume the spinner and show the banner on its next
			// Update.
			GameScene.pause = false;
			gameObject.SetActive(false);
		}
		if(id == (int)BUTTONS.Rate){
						Image fade = GameObject.Find("Fade").GetComponent<Image>();
			fade.enabled = false;
			GameScene.pause = false;
			gameObject.SetActive(false);
			// The link opens only after the dialog is closed and pause cleared, so play has
			// resumed on return.
			Application.OpenURL(GOOGLEPLAY_RATE_URL);
		}

	}
}
