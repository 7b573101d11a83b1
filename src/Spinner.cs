/*
 * Simulates the spinner on a Rigidbody2D child. Spin adds an impulse from a swipe's speed and
 * duration and starts a boost. FixedUpdate adds that boost to angular velocity until it decays.
 * Update derives rpm and whole turns from the body and shows a faint overlay sprite above 120 rpm.
 * Stop and Resume save and restore angular velocity, while pause halts both loops.
 */
using UnityEngine;

public class Spinner : MonoBehaviour {

	private float accelerateTimer = 0f;
	private float accelerateVelocity = 0f;

	public float forceMax = 800f;
	public float forceMultiple = 2f;

	public float accelerateTimerValue=3f;
	public float accelerateVelocityDelta = 100f;

	public float accelerateVelocityMax = 20f;
	public float accelerateVelocityStopDelta = 3f;

	private GameObject spinnerBody;

	public int rpm;
	public int spinsCount;

	private GameObject fun;

	public bool funVisible;
	
	// Use this for initialization
	void Start () {


		spinnerBody = gameObject.transform.Find("SpinnerBody").gameObject;

		fun = gameObject.transform.Find("SpinnerFun").gameObject;
		fun.GetComponent<SpriteRenderer>().color = new Color(1,1,1,0);
	}
	
	// Update is called once per frame
	void Update () {

		if(pause){
			return;
		}
		
		if(fun==null || spinnerBody==null){
			return;
		}
		
		// rpm is angular velocity divided by 10, e.g. 1500 gives 150; spinsCount is total rotation
		// in degrees divided by 360.
		rpm = Mathf.RoundToInt(spinnerBody.GetComponent<Rigidbody2D>().angularVelocity/10);
		spinsCount = Mathf.RoundToInt(spinnerBody.GetComponent<Rigidbody2D>().rotation/360);
		if(rpm>120 && !funVisible){
			funVisible = true;
			fun.GetComponent<SpriteRenderer>().color = new Color(1,1,1,0.16f);
		}else if(rpm<=120 && funVisible){
			funVisible = false;
			fun.GetComponent<SpriteRenderer>().color = new Color(1,1,1,0);
		}
	}

	public bool pause;
	void FixedUpdate(){
		if(pause){
			return;
		}
		if(spinnerBody==null){
			return;
		}

		// Until accelerateTimer runs out, the full boost is added each step; after that it shrinks
		// by accelerateVelocityStopDelta per second down to zero.
		accelerateTimer -= Time.deltaTime;

		float velocity = spinnerBody.GetComponent<Rigidbody2D>().angularVelocity;
		if(accelerateTimer < 0){
			accelerateVelocity = Mathf.Clamp(accelerateVelocity-Time.deltaTime*accelerateVelocityStopDelta,0, accelerateVelocity);
		}

		accelerateVelocity = accelerateVelocity<0?0:accelerateVelocity;

		velocity += accelerateVelocity;
		// Speeds below 10 in either direction snap to zero, so the spinner comes to rest.
		spinnerBody.GetComponent<Rigidbody2D>().angularVelocity = Mathf.Abs(velocity)<10?0:velocity;
	}

	public void Spin(float startTouchTime, float velocity){
		accelerateTimer = accelerateTimerValue;
		float touchTime = Time.time-startTouchTime;
		// E.g. x velocity 500 over a 0.25 s touch gives 500/0.25*2 = 4000, clamped to 800. That
		// adds 800/100 = 8 to the boost (capped at 20) and 800 to angular velocity.
		float force = Mathf.Abs(velocity)/touchTime*forceMultiple;
		force = Mathf.Clamp(force,0,forceMax);
		accelerateVelocity += force/accelerateVelocityDelta;
		accelerateVelocity = Mathf.Clamp(accelerateVelocity,0,accelerateVelocityMax);
		spinnerBody.GetComponent<Rigidbody2D>().angularVelocity += force;
	}

	private float stop_velocity;

	public void Stop(){
		pause = true;
		if(spinnerBody!=null){			
			// Resume restores the velocity saved here; Resume expects Start to have found the
			// body.
			stop_velocity = spinnerBody.GetComponent<Rigidbody2D>().angularVelocity;
			spinnerBody.GetComponent<Rigidbody2D>().angularVelocity = 0;
		}
	}

	public void Resume(){
		pause = false;
		spinnerBody.GetComponent<Rigidbody2D>().angularVelocity = stop_velocity;
	}
}
