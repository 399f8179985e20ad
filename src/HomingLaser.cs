/*
 * Steers a pooled laser toward a target given through SetTarget, which restores the trail, plays
 * the sound and starts the steering loop. When the target is deactivated or reached, Explode runs
 * and the laser returns to the pool.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityScript.Lang;
using Boo.Lang;
[Serializable]
public class HomingLaser : MonoBehaviour
{
	private GameObject target;
	public float speed;
	public float accel;
	public TrailRenderer trail;
	public GameObject laserHit;

	public HomingLaser()
	{
		speed = 10;
		accel = 10;
	}

	public virtual void SetTarget(GameObject t)
	{
		target = t;
		trail.time = 0.3f;
		audio.Play();
		StartCoroutine(UpdateLoop());
		return;
	}

	public virtual IEnumerator UpdateLoop()
	{
		Vector3 vel = transform.forward * speed;
		for (; ; )
		{
			yield return null;
			if (!target.activeInHierarchy)
			{
				StartCoroutine(Explode(null));
				yield break;
			}
			Vector3 dir = target.transform.position - transform.position;
			// Keeping 90% of the velocity each frame while adding acceleration toward the target
			// bleeds off the initial forward speed and bends the path onto the target.
			vel *= 0.9f;
			vel += dir.normalized * accel * Time.deltaTime;
			transform.position = transform.position + vel * Time.deltaTime;
			// Reaching the target means a squared distance under 0.5, which is about 0.71 units.
			if (!(dir.sqrMagnitude >= 0.5f))
			{
				StartCoroutine(Explode(target));
				yield break;
			}
		}
	}

	public virtual IEnumerator Explode(GameObject t)
	{
		// A null target skips the hit effect, the Hit message and the 0.9-second wait.
		if (t)
		{
			CacheManager.Instantiate(laserHit, transform.position, Quaternion.identity);
			t.SendMessage("Hit", SendMessageOptions.DontRequireReceiver);
			yield return new WaitForSeconds(0.9f);
		}
		// Zeroing trail.time clears the trail; SetTarget sets it back to 0.3 on the next use.
		trail.time = 0;
		yield return null;
		CacheManager.Cache(gameObject);
	}

	public virtual void Main()
	{
		return;
	}
}
