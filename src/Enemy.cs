/*
 * Pooled enemy that resets its health and firing coroutine each time it is enabled. It dies when
 * hits bring health to zero or when it enters any trigger, and on death it spawns an effect and
 * returns itself to CacheManager.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using Boo.Lang.Runtime.DynamicDispatching;
using System.Collections;
[Serializable]
public class Enemy : MonoBehaviour
{
	public int health;
	public int maxHealth;
	public GameObject death;
	public GameObject bullet;
	public float fireChance;

	public Enemy()
	{
		health = 1;
		maxHealth = 1;
	}

	public virtual void OnEnable()
	{
		health = maxHealth;
		// Stopping the named coroutine before starting it keeps more than one Fire from running.
		StopCoroutine("Fire");
		StartCoroutine("Fire");
		return;
	}

	public virtual void Update()
	{
		return;
	}

	public virtual void Hit()
	{
		health--;
		if (health <= 0)
		{
			// Only deaths from Hit notify the GameController-tagged object, so only these count
			// toward the combo.
			GameObject.FindGameObjectWithTag("GameController").SendMessage("KilledEnemy");
			// Unparenting first keeps the pooled enemy from staying under its current parent.
			transform.parent = null;
			CacheManager.Instantiate(death, transform.position, Quaternion.Euler(-90, 0, 0));
			CacheManager.Cache(gameObject);
		}
		return;
	}

	public virtual IEnumerator Fire()
	{
		// Each enabling gives at most one shot, after 1.5 to 4.5 seconds. fireChance is never
		// reset in OnEnable, so the 0.02 rise carries over when the enemy is reused.
		yield return new WaitForSeconds(UnityEngine.Random.Range(1.5f, 4.5f));
		if (UnityEngine.Random.value < fireChance) CacheManager.Instantiate(bullet, transform.position, Quaternion.identity);
		fireChance += 0.02f;
	}

	public virtual void OnTriggerEnter()
	{
		transform.parent = null;
		CacheManager.Instantiate(death, transform.position, Quaternion.Euler(-90, 0, 0));
		CacheManager.Cache(gameObject);
		return;
	}

	public virtual void Main()
	{
		return;
	}
}
