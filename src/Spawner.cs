/*
 * Starts a loop from Start that never ends: it waits a random 0.1 to 2 seconds, then spawns a copy
 * of targets within 10 units of the spawner with a random rotation.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public partial class Spawner : MonoBehaviour {
	public GameObject targets;
	
	public virtual void Start ()
	{
		StartCoroutine (UpdateLoop ());
		return;
	}
	
	public virtual IEnumerator UpdateLoop ()
	{
		while (true) {
			yield return new WaitForSeconds (Random.Range (0.1f, 2));
			Instantiate (targets, transform.position + Random.insideUnitSphere * 10, Quaternion.Euler (Random.insideUnitSphere * 360));
		}
	}

	public virtual void Main ()
	{
		return;
	}
}
