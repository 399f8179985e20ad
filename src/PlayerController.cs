/*
 * Flies the player's ship inside a rectangle of xBounds by yBounds, steered each frame by the
 * mouse or the keyboard depending on controlMethod, which Awake restores from PlayerPrefs. Both
 * input paths share the rolling state, which RollLeft and RollRight set for half a second while
 * the model spins. They also share lastLeft and lastRight, which time side switches and key taps.
 * A first trigger contact starts smoke for 20 seconds, and a second contact during that time ends
 * the run.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public enum ControlMethod {
	Mouse,
	Keyboard,
}

[System.Serializable]
public enum Rolling {
	None,
	RollLeft,
	RollRight,
}
[System.Serializable]
public partial class PlayerController : MonoBehaviour {
	public float xBounds = 1.2f;
	public float yBounds =1 ;
	public float moveSpeed = 6;
	public ControlMethod controlMethod;
	private Rolling rolling;
	public GameObject keyboardReticals;
	/// <summary>
	/// Time stamps used for double-tap rolls in keyboard mode; -1 means never pressed.
	/// </summary>
	private float lastLeft = -1;
	private float lastRight = -1;
	public Transform model;
	public ParticleSystem hitSmoke;
	public GameObject playerDeath;
	public Texture2D cursorTexture;
	public CursorMode cursorMode = CursorMode.Auto;
	public Vector2 hotSpot = Vector2.zero;
	/// <summary>
	/// Read by TrackSpawn to scroll the road, walls and obstacles toward the player.
	/// </summary>
	[System.NonSerialized]
	public static float forwardSpeed =  15;
	
	public virtual void Awake ()
	{
		if (PlayerPrefs.HasKey ("controlMethod")) {
			// The stored int is cast straight to the enum, so 0 is Mouse and 1 is Keyboard.
			controlMethod = (ControlMethod)PlayerPrefs.GetInt ("controlMethod");
		}
		hitSmoke.enableEmission = false;
	}
	
	public virtual void Update ()
	{
		switch (controlMethod) {
		case ControlMethod.Mouse:
			MouseInput ();
			break;
		case ControlMethod.Keyboard:
			KeyboardInput ();
			break;
		default:
			break;
		}
		return;
	}

	public virtual void MouseInput ()
	{
		Screen.showCursor = true;
		var mousePos = new Vector3 ();
		// Maps cursor x from 0..1 of the screen to -xBounds..xBounds; with xBounds 1.2, a cursor
		// at 75% of the width gives (0.75-0.5)*2.4 = 0.6. The cursor y maps to 0..yBounds.
		mousePos.x = (Mathf.Clamp01 (Input.mousePosition.x / Screen.width) - 0.5f) * xBounds * 2; 
		mousePos.y = Mathf.Clamp01 (Input.mousePosition.y / Screen.height) * yBounds;
		mousePos.z = transform.position.z;
		var offset = (Vector2)(mousePos - transform.position);
		if (rolling == Rolling.None) {
			// A roll needs both a large gap between ship and target and a cursor in the outer 10%
			// of the screen on that side.
			if (offset.sqrMagnitude > 0.5f) { 
				if (Input.mousePosition.x > Screen.width * 0.9f) {
					StartCoroutine (RollRight ());
				} 
				if (Input.mousePosition.x < Screen.width * 0.1f) {
					StartCoroutine (RollLeft ());
				}
		
			}
			// The comparisons let only the first frame after crossing to the other half update the
			// stamp.
			if (mousePos.x > 0) {
				if (lastLeft >= lastRight) {
					lastRight = Time.time;
				}
			} else if (lastLeft <= lastRight) {
				lastLeft = Time.time;
			}
		}
		// Yaw and bank ease toward the horizontal gap, while pitch is then set directly from the
		// vertical gap.
		transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.Euler (0, offset.x * 60, offset.x * -70), Time.deltaTime * 4);
		transform.eulerAngles = new Vector3(offset.y * -60,transform.eulerAngles.y,transform.eulerAngles.z);
		switch (rolling) {
		case Rolling.None:
			model.localEulerAngles = new Vector3 (270, 0, 0);
			break;
		case Rolling.RollLeft:
			// The model turns at 720 degrees per second, so a 0.5 second roll makes one full turn.
			model.Rotate (Vector3.up * -360 * Time.deltaTime * 2);
			break;
		case Rolling.RollRight:
			model.Rotate (Vector3.up * 360 * Time.deltaTime * 2);
			break;
		default:
			break;
		}
		if (rolling != Rolling.None) {
			// While rolling, the ship closes the gap twice as fast.
			transform.position = Vector3.Lerp (transform.position, mousePos, Time.deltaTime * moveSpeed * 2);
		} else {
			transform.position = Vector3.Lerp (transform.position, mousePos, Time.deltaTime * moveSpeed);
		}
		return;
	}

	public virtual void KeyboardInput ()
	{
		Screen.showCursor = false;
		var moveDir = new Vector2 ();
		moveDir.x = Input.GetAxis ("Horizontal");
		// Vertical input is negated before use.
		moveDir.y = -Input.GetAxis ("Vertical");
		transform.rotation = Quaternion.Lerp (transform.rotation, Quaternion.Euler (moveDir.y * -40, moveDir.x * 40, moveDir.x * -60), Time.deltaTime * 4);
		switch (rolling) {
		case Rolling.None:
			model.localEulerAngles = new Vector3 (270, 0, 0);
			if (Input.GetButtonDown ("Roll Left")) {
				StartCoroutine (RollLeft ());
			}
			if (Input.GetButtonDown ("Roll Right")) {
				StartCoroutine (RollRight ());
			}
			if (Input.GetButtonDown ("Left")) {
				// A second Left press within 0.2 seconds of the previous one counts as a double
				// tap and rolls.
				if (Time.time - lastLeft < 0.2f) {
					StartCoroutine (RollLeft ());
				}
				lastLeft = Time.time;
			} else if (Input.GetButtonDown ("Right")) {
				if (Time.time - lastRight < 0.2f) {
					StartCoroutine (RollRight ());
				}
				lastRight = Time.time;
			}
			break;
		case Rolling.RollLeft:
			model.Rotate (Vector3.up * -360 * Time.deltaTime * 2);
			break;
		case Rolling.RollRight:
			
			model.Rotate (Vector3.up * 360 * Time.deltaTime * 2);
			break;
		default:
			break;
		}
		if (rolling != Rolling.None) {
			transform.position = transform.position + (Vector3)(moveDir * Time.deltaTime * moveSpeed * 2);
		} else {
			transform.position = transform.position + (Vector3)(moveDir * Time.deltaTime * moveSpeed);
		}
		
		// Keyboard movement is unbounded, so the position is clamped to the same box the mouse
		// target is built in.
		transform.position = new Vector3 (Mathf.Clamp (transform.position.x, -xBounds, xBounds), 
		                                  transform.position.y, transform.position.z);
		transform.position = new Vector3 (transform.position.x, 
		                                  Mathf.Clamp (transform.position.y, 0, yBounds), 
		                                  transform.position.z);
		return;
	}

	/// <summary>
	/// Holds RollRight for 0.5 seconds and then returns to None. MouseInput and KeyboardInput read
	/// the state to spin the model and double the move speed.
	/// </summary>
	public virtual IEnumerator RollRight ()
	{
		rolling = Rolling.RollRight;
		yield return new WaitForSeconds (0.5f);
		rolling = Rolling.None;
	}

	public virtual IEnumerator RollLeft ()
	{
		rolling = Rolling.RollLeft;
		yield return new WaitForSeconds (0.5f);
		rolling = Rolling.None;
	}

	public virtual IEnumerator Hit ()
	{
		print ("Player Hit");
		// Emission still on means the ship was already hit within the last 20 seconds, so this hit
		// shows high scores, spawns the death effect and deactivates the ship.
		if (hitSmoke.enableEmission) {
			GameObject.FindGameObjectWithTag ("GameController").SendMessage ("ShowHighScores");
			Instantiate (playerDeath, this.transform.position, Quaternion.Euler (-90, 0, 0));
			gameObject.SetActive (false);
		}
		hitSmoke.enableEmission = true;
		Camera.main.SendMessage ("Shake");
		yield return new WaitForSeconds (20);
		hitSmoke.enableEmission = false;
	}

	/// <summary>
	/// Any trigger contact counts as a hit, with no check on what was touched.
	/// </summary>
	public virtual void OnTriggerEnter ()
	{
		StartCoroutine (Hit ());
		return;
	}

	public virtual void OnMouseEnter ()
	{
		// The custom cursor is shown only in mouse mode, while OnMouseExit resets it in either
		// mode.
		if (controlMethod == ControlMethod.Mouse) {
			Cursor.SetCursor (cursorTexture, hotSpot, cursorMode);
		}
		return;
	}

	public virtual void OnMouseExit ()
	{
		Cursor.SetCursor (null, Vector2.zero, cursorMode);
		return;
	}

	public virtual void Main ()
	{
		return;
	}
}
