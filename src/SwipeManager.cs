using UnityEngine;

/// <summary>
/// Reads mouse button 0, which Unity also feeds with touches, and on release reports a tap or the
/// closest of the eight directions with the drag's velocity in pixels per second.
/// </summary>
public class SwipeManager : MonoBehaviour {

	public delegate void SwipeDetected(Swipe direction, Vector2 velocity);
	public static event SwipeDetected OnSwipeDetected;

	// Shorter movements, in pixels, are taps.
	public float minSwipeLength = 50f;

	private static readonly Vector2[] directions = { CardinalDirection.Up, CardinalDirection.Down, CardinalDirection.Left, CardinalDirection.Right, CardinalDirection.UpLeft, CardinalDirection.UpRight, CardinalDirection.DownLeft, CardinalDirection.DownRight };
	private static readonly Swipe[] swipes = { Swipe.Up, Swipe.Down, Swipe.Left, Swipe.Right, Swipe.UpLeft, Swipe.UpRight, Swipe.DownLeft, Swipe.DownRight };

	private Vector2 startPosition;
	private float startTime;

	void Update () {
		if(Input.GetMouseButtonDown(0)){
			startPosition = Input.mousePosition;
			startTime = Time.time;
		}
		if(Input.GetMouseButtonUp(0)){
			Vector2 movement = (Vector2)Input.mousePosition - startPosition;
			Swipe direction = Swipe.Tap;
			if(movement.magnitude >= minSwipeLength){
				// The diagonals are √2 long, so directions are compared, not raw dot products.
				float best = -2f;
				for(int i = 0; i < directions.Length; i++){
					float closeness = Vector2.Dot(movement.normalized, directions[i].normalized);
					if(closeness > best){
						best = closeness;
						direction = swipes[i];
					}
				}
			}
			if(OnSwipeDetected != null){
				OnSwipeDetected(direction, movement / (Time.time - startTime));
			}
		}
	}
}
