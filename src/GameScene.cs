/*
 * Runs one round of the spinner game. Start loads the chosen spinner prefab and restores the swipe
 * count, vibration and sound settings from PlayerPrefs. It also counts launches to decide whether
 * to show the rate prompt or an interstitial ad. SwipeManager delivers horizontal swipes to
 * OnSwipeDetected, and each one spends a swipe and pushes the spinner. Update mirrors the shared
 * static pause flag onto the spinner and the banner, and copies rpm and spins to the interface.
 * The round ends once no swipes remain and the spinner has stopped.
 */
using UnityEngine.UI;
using UnityEngine;

public class GameScene : MonoBehaviour {

	/// <summary>
	/// Static so Menu can flip it at run time; Start resets it from the stored Vibration setting.
	/// </summary>
	public static bool vibrate = true;
	private int swipesCount;

	private bool finished;
	private Spinner spinner;
	private float startTouchTime;

	private UserInterface userInterface;

	private float vibrateTime;

	/// <summary>
	/// Shared pause flag set by Menu and Rate; Update reacts to a change on the next frame.
	/// </summary>
	public static bool pause;

	private int maxRpm;

	// Use this for initialization
	void Start () {
		pause = false;
		QualitySettings.vSyncCount = 0;
		Application.targetFrameRate = 300;
		SwipeManager.OnSwipeDetected += OnSwipeDetected;

		userInterface = GameObject.Find("Canvas").GetComponent<UserInterface>();

		// The prefab name ends with the stored spinner index, e.g. Spinner0 when nothing is saved.
		GameObject spinnerObject = Instantiate(Resources.Load("Prefabs/Spinner"+PlayerPrefs.GetInt("Spinner",0), typeof(GameObject)),new Vector3(0,1.15f,0),Quaternion.identity) as GameObject;
		spinner = spinnerObject.GetComponent<Spinner>();

		swipesCount = PlayerPrefs.GetInt("Swipes",5);
		userInterface.SetSwipes(swipesCount);


		int vibrationState = PlayerPrefs.GetInt("Vibration",1);
		if(vibrationState == 0){
			vibrate = false;
		}else{
			vibrate = true;
		}
		int soundState = PlayerPrefs.GetInt("Sound",1);
		EventManager.SoundVolume(soundState);

		bool rate = false;
		int rateCount = PlayerPrefs.GetInt("Rate",1);
		Debug.Log(rateCount);
		if(rateCount !=-1){
			PlayerPrefs.SetInt("Rate",rateCount+1);
			PlayerPrefs.Save();

			// The counter starts at 1, so the prompt shows on the tenth run and every tenth run
			// after; a stored -1 skips both counting and the prompt.
			if(rateCount%10==0){
				rate = true;
				pause = true;
				userInterface.ShowRate();
			}
		}

		AdsManager.ShowBanner();

		int counter = PlayerPrefs.GetInt("Runs",1);
		PlayerPrefs.SetInt("Runs", counter + 1);  
		PlayerPrefs.Save();

		// An interstitial appears on every fifth run, except on a run that already showed the rate
		// prompt.
		if (rate == false && counter%5 == 0){
			AdsManager.ShowInterstitialAd();
		}



	}

	void OnDisable () {
		SwipeManager.OnSwipeDetected -= OnSwipeDetected;
	}
	
	// Update is called once per frame
	void Update () {

		if (pause){
			// Stop and Resume run only on a change, since spinner.pause records whether the
			// spinner is already stopped.
			if(!spinner.pause){
				AdsManager.HideBanner();
				spinner.Stop();
			}
			return;
		}else{
			if(spinner.pause){
				AdsManager.ShowBanner();
				spinner.Resume();
			}
		}
		if(finished){
			return;
		}

		if (Input.GetMouseButtonDown (0)){
			startTouchTime = Time.time;
		}

		userInterface.SetRPM(spinner.rpm);
		userInterface.SetSpins(spinner.spinsCount);

		if(maxRpm < spinner.rpm){
			maxRpm = spinner.rpm;
			Debug.Log("maxRpm: " + maxRpm);
		}

		if(vibrate){
			vibrateTime += Time.deltaTime;
		if(spinner.rpm > 150 && vibrateTime > 0.3f){
			vibrateTime = 0;
			Handheld.Vibrate();
		}}

		// rpm is rounded, so below 1 means at rest; finished keeps this from running twice.
		if(swipesCount == 0 && spinner.rpm<1){
			finished=true;
			AdsManager.HideBanner();
			userInterface.Complete(spinner.spinsCount);
			EventManager.Sound("complete");
		}

	}

	private void OnSwipeDetected(Swipe direction, Vector2 velocity){
		// Taps, swipes while paused and swipes after the budget runs out are ignored; only
		// horizontal swipes spend a swipe.
		if(pause || swipesCount==0 || direction==Swipe.Tap){
			return;
		}

		if(direction == Swipe.Left || direction == Swipe.Right){
			EventManager.Sound("swipe");
			// startTouchTime comes from the last mouse press, giving Spinner the swipe duration
			// for its force.
			spinner.Spin(startTouchTime,velocity.x);

			swipesCount--;
			userInterface.SetSwipes(swipesCount);
		}


	}

}
