/*
 * Animates a lock-on marker. SetData sets the final size and restarts Play, which spins the sprite
 * and shrinks it from 200 to targetSize over half a second, then leaves it unrotated at exactly
 * that size. Update keeps the object itself unrotated.
 */
using System;
using UnityEngine;
using System.Collections;
[Serializable]
public class LockOn : MonoBehaviour
{
	private int targetSize;
	public tk2dSlicedSprite sprite;

	public LockOn()
	{
		targetSize = 75;
	}

	public virtual void SetData(int s)
	{
		targetSize = s;
		StopCoroutine("Play");
		StartCoroutine("Play");
		return;
	}

	public virtual IEnumerator Play()
	{
		float dim = 200;
		sprite.dimensions = new Vector2(dim, dim);
		float start = Time.time;
		while (Time.time - start < 0.5f)
		{
			yield return null;
			sprite.transform.Rotate(Vector3.forward * 360 * Time.deltaTime * 2);
			// Multiplying the elapsed time by 2 maps 0 to 0.5 seconds onto 0 to 1; at 0.25
			// seconds, a target of 75 gives a size of 137.5.
			dim = Mathf.Lerp(200, targetSize, (Time.time - start) * 2);
			sprite.dimensions = new Vector2(dim, dim);
		}
		sprite.transform.rotation = Quaternion.identity;
		sprite.dimensions = new Vector2(targetSize, targetSize);
	}

	public virtual void Update()
	{
		transform.rotation = Quaternion.identity;
		return;
	}

	public virtual void Main()
	{
		return;
	}
}
