/*
 * Resets the object's rotation to identity after each frame's updates, so it keeps a fixed world
 * orientation whatever its parent does.
 */
using System;
using UnityEngine;
[Serializable]
public class Billboard : MonoBehaviour
{
	private Transform cam;

	public Billboard()
	{
	}

	public virtual void Start()
	{
		cam = Camera.main.transform;
		return;
	}

	public virtual void LateUpdate()
	{
		transform.rotation = Quaternion.identity;
		return;
	}

	public virtual void Main()
	{
		return;
	}
}
