/*
 * Plays its audio and jitters the object around the position it had at Start, shrinking the jitter
 * until the object settles back there.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using System.Collections;
[Serializable]
public class CameraShake : MonoBehaviour
{
	public Vector3 start;

	public CameraShake()
	{
	}

	public virtual void Start()
	{
		start = transform.position;
		return;
	}

	public virtual IEnumerator Shake()
	{
		audio.Play();
		float amount = 0.3f;
		while (amount > 0)
		{
			transform.position = start + UnityEngine.Random.insideUnitSphere * amount;
			// The amount starts at 0.3 and falls by 0.3 per second, so a shake lasts about one
			// second.
			amount -= Time.deltaTime * 0.3f;
			yield return null;
		}
		transform.position = start;
	}

	public virtual void Main()
	{
		return;
	}
}
