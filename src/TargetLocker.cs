/*
 * Collects lock-ons on objects tagged Targets that lie within lockAngle of the aim line, which is
 * the cursor ray in mouse mode or the ship's forward in keyboard mode. It allows at most 10
 * lock-ons, and at most one new one per frame. Once 0.9 seconds pass with no new lock, Fire
 * launches one homing laser per locked target. It then blocks locking for reloadTime and refills
 * the bullet icons.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public partial class TargetLocker : MonoBehaviour {
	public float lockAngle = 10;
	public float lockTime = 0.1f;
	public GameObject lockOnPrefab;
	public GameObject homingLaser;
	public Transform[] firingAngles;
	private  List<GameObject> lockOns = new List<GameObject>();
	private  List<GameObject> lockingOn = new List<GameObject>();
	private  List<GameObject> lockOnIcons = new List<GameObject>();
	private float lastLockTime;
	public float reloadTime = 1;
	private bool canFire = true;
	private PlayerController playerController;
	private int lockOnFrame;
	public float maxRange = 15;
	/// <summary>
	/// Indexed by the lock count, so at least 10 entries are needed.
	/// </summary>
	public tk2dSprite[] bulletIcons;
	public AudioSource lockOnSound;
	
	public virtual void Start ()
	{
		playerController = (PlayerController)GetComponent (typeof(PlayerController));
		return;
	}
	
	public virtual void Update ()
	{
		if (!canFire) {
			return;
		}
		// A pause of 0.9 seconds after the last lock releases the volley.
		if (Time.time - lastLockTime > 0.9f && lockOns.Count > 0) {
			StartCoroutine (Fire ());
		}
		if (lockOns.Count >= 10) {
			return;
		}
		var targets = GameObject.FindGameObjectsWithTag ("Targets");
		switch (playerController.controlMethod) {
		case ControlMethod.Mouse:
			var ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			for (int i = 0; i < targets.Length; i++) {
				Vector3 diff = targets [i].transform.position - ray.origin;
				// Vector3.Angle returns 0 to 180 degrees, so this keeps targets strictly inside
				// the lockAngle cone around the ray.
				if (!(Vector3.Angle (diff, ray.direction) >= lockAngle)) {
					StartCoroutine (LockOn (targets [i]));
				}
			}
			break;
		case ControlMethod.Keyboard:
			for (int i = 0; i < targets.Length; i++) {
				Vector3 diff = targets [i].transform.position - transform.position;
				if (!(Vector3.Angle (diff, transform.forward) >= lockAngle)) {
					StartCoroutine (LockOn (targets [i]));
				}
			}
			break;
		default:
			break;
		}
		return;
	}

	public virtual IEnumerator Fire ()
	{
		canFire = false;
		for (int i = 0; i < lockOns.Count; i++) {
			if (!lockOns [i].activeInHierarchy) {
				continue;
			}
			// firingAngles is indexed by lock slot, so it needs as many entries as the maximum
			// lock count of 10.
			GameObject laser = CacheManager.Instantiate (homingLaser, firingAngles [i].position, firingAngles [i].rotation);
			laser.SendMessage ("SetTarget", lockOns [i]);
			CacheManager.Cache (lockOnIcons [i]);
		}
		lockOns.Clear ();
		lockOnIcons.Clear ();
		yield return new WaitForSeconds (reloadTime);
		for (int i = 0; i < bulletIcons.Length; i++) {
			bulletIcons [i].SetSprite ("missile-full-icon");
		}
		canFire = true;
	}

	public virtual IEnumerator LockOn (GameObject t)
	{
		if (!canFire) {
			yield break;
		}
		if (lockOns.Count >= 10) {
			yield break;
		}
		// Limits new locks to one per frame, even though Update starts a LockOn for every target
		// in the cone.
		if (lockOnFrame == Time.frameCount) {
			yield break;
		}
		// lockingOn only blocks a target during its lockTime window, so after it the same target
		// can be added again.
		if (!lockingOn.Contains (t)) {
			// Range is checked on world z alone, not on distance from the ship.
			if (!(t.transform.position.z <= maxRange)) {
				yield break;
			}
			lockOnFrame = Time.frameCount;
			bulletIcons [lockOns.Count].SetSprite ("missile-empty-icon");
			lastLockTime = Time.time;
			lockingOn.Add (t);
			lockOns.Add (t);
			GameObject lockOnIcon = CacheManager.Instantiate (lockOnPrefab, t.transform.position, Quaternion.identity);
			lockOnIcon.transform.parent = t.transform;
			yield return null;
			lockOnIcon.SendMessage ("SetData", 75 + lockOns.Count * 10);
			lockOnIcons.Add (lockOnIcon);
			lockOnIcon.transform.parent = t.transform;
			// Pitch rises with each lock, so the third lock plays at 0.95 + 3*0.02 = 1.01.
			lockOnSound.pitch = 0.95f + lockOns.Count * 0.02f;
			lockOnSound.Play ();
			yield return new WaitForSeconds (lockTime);
			lockingOn.Remove (t);
		}
	}

	public virtual void Main ()
	{
		return;
	}
}
