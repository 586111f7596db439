using UnityEngine;
using UnityEngine.EventSystems;

public class SwipeGesture : MonoBehaviour {

	// Private variables for detecting on touch began and ended events for swipe input
	private Vector2 startPosition = Vector2.zero;
	private Vector2 endPosition = Vector2.zero;
	bool validInput = true;
	// Use this for initialization
	void Start () {
        CLog.SetEnabledDeviceLogg(true);
        Camera cam = Camera.main;
		// Swipe positions come from ScreenToWorldPoint on the main camera and assume an
		// orthographic view.
		if(!cam.orthographic){
			Debug.LogError("This script must be used on an orthographic camera");
			enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		validateInput ();
		if (Input.touchCount > 0) {
			if (Input.GetTouch (0).phase == TouchPhase.Moved) {
				if (validInput) {
					// Only touch 0 is tracked; one swipe fires per touch, after it travels 0.4
					// world units.
					endPosition = Camera.main.ScreenToWorldPoint (Input.GetTouch (0).position);
					float swipelength = Vector2.Distance (startPosition, endPosition);
					if (swipelength >= 0.4f) {
						validInput = false;
						Swipe(startPosition,endPosition);
					}
				}
			}
		}
	}

	/// <summary>
	/// Determines whether input is valid.
	/// </summary>
	private void validateInput ()
	{
		if (Input.touchCount > 0) {
			if (Input.GetTouch (0).phase == TouchPhase.Began) {
				// Start is set only on the Began phase, so a touch starting over UI is ignored
				// until the next touch.
				startPosition = Camera.main.ScreenToWorldPoint (Input.GetTouch (0).position);
				//If we touch a UI element nothing will be processed
				if(EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId)){
					validInput = false;
				}else{
					validInput = true;
				}
			}
		}
	}


	/// <summary>
	/// Triggers Action based on Start position and end position.
	/// </summary>
	/// <param name="startPosition">Start position.</param>
	/// <param name="endPosition">End position.</param>
	private void Swipe(Vector2 startPosition,Vector2 endPosition){
		// A zero vector marks an unset position, so a swipe starting or ending exactly at the
		// world origin is ignored.
		if(startPosition != endPosition && startPosition != Vector2.zero && endPosition != Vector2.zero && DataManager.Instance.isGo){
			Vector2 swipeDirection = endPosition - startPosition;
			float angleFromUp = Vector2.Angle(swipeDirection,Vector2.up);
			float angleFromDown = Vector2.Angle(swipeDirection, -Vector2.up);
		   
			// Right and left need an angle under 90 degrees from up or down; a swipe is matched by
			// the first branch that fits.
			if(startPosition.x <= endPosition.x && angleFromUp >= 0 && angleFromUp < 90){
				GetComponent<Table>().MoveBlock(SwipeDirection.RIGHT);
			} else if (startPosition.x > endPosition.x &&angleFromDown >= 0 && angleFromDown < 90) {
				GetComponent<Table>().MoveBlock(SwipeDirection.LEFT);
			} else if(startPosition.y <= endPosition.y && angleFromDown >= 90 && angleFromDown <= 180){
				GetComponent<Table>().MoveBlock(SwipeDirection.UP);
			} else if(startPosition.y > endPosition.y && angleFromUp >= 90 && angleFromUp <= 180){
				GetComponent<Table>().MoveBlock(SwipeDirection.DOWN);
			}
			// These assign the parameters, not the fields.
			startPosition = Vector2.zero;
			endPosition = Vector2.zero;
		} 
	}
}
