/*
 * Pooled projectile aimed at the Player-tagged object when enabled. It flies in a straight line
 * while spinning and returns to the pool after ten seconds or when it touches any trigger, leaving
 * a hit effect in the second case.
 */
using System;
using Boo.Lang.Runtime;
using Boo.Lang.Runtime.DynamicDispatching;
using UnityEngine;
[Serializable]
public class EnemyBullet : MonoBehaviour
{
	public Vector3 moveDir;
	public float speed;
	public float life;
	public GameObject hitPrefab;

	public EnemyBullet()
	{
		speed = 10;
	}

	public virtual void OnEnable()
	{
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		if (player)
		{
			// The direction is fixed when the bullet is enabled, so it does not track the player
			// afterwards; moveDir already includes speed.
			moveDir = (player.transform.position - transform.position).normalized * speed;
			life = Time.time + 10;
		}
		else UnityEngine.Object.Destroy(gameObject);
		return;
	}

	public virtual void Update()
	{
		transform.position = transform.position + moveDir * Time.deltaTime;
		transform.Rotate(Vector3.forward * 600 * Time.deltaTime);
		if (!(Time.time <= life)) CacheManager.Cache(gameObject);
		return;
	}

	public virtual void OnTriggerEnter()
	{
		CacheManager.Instantiate(hitPrefab, transform.position, Quaternion.identity);
		CacheManager.Cache(gameObject);
		return;
	}

	public virtual void Main()
	{
		return;
	}
}
