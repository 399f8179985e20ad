/*
 * Pooled one-shot effect: each enable emits amount particles and, if an AudioSource is present,
 * plays it at a random pitch from 0.9 to 1.1.
 */
using System;
using UnityEngine;
using System.Collections;
[Serializable]
public class ParticleEffect : MonoBehaviour
{
	public int amount;

	public ParticleEffect()
	{
		amount = 60;
	}

	public virtual void OnEnable()
	{
		StartCoroutine(Play());
	}

	public virtual IEnumerator Play()
	{
		particleSystem.Emit(amount);
		if (audio)
		{
			audio.pitch = UnityEngine.Random.Range(0.9f, 1.1f);
			audio.Play();
		}
		// The object returns to the pool two seconds after the particle system's duration ends.
		yield return new WaitForSeconds(particleSystem.duration + 2);
		CacheManager.Cache(gameObject);
	}

	public virtual void Main()
	{
		return;
	}
}
