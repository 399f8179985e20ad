/*
 * Moves a group of pooled ships from startPos toward moveTo. On enable it spawns one ship per slot
 * from the matching prefabs entry, 200 units above that slot and parented to it, and each frame it
 * eases the ships down onto their slots. When every ship is gone the formation pools itself; when
 * it reaches moveTo, surviving ships are unparented and pooled along with it. The code indexes
 * prefabs by slot, so prefabs needs at least as many entries as positions.
 */
using System;
using UnityEngine;
[Serializable]
public class Formation : MonoBehaviour
{
	public Transform[] positions;
	public GameObject[] prefabs;
	private GameObject[] ships;
	public float speed;
	public Vector3 startPos;
	public Vector3 moveTo;
	public float life;
	public float fireTime;

	public Formation()
	{
		speed = 10;
		startPos = new Vector3(0, 2, 20);
	}

	public virtual void OnEnable()
	{
		transform.position = startPos;
		ships = new GameObject[positions.Length];
		for (int i = 0; i < positions.Length; i++)
		{
			ships[i] = CacheManager.Instantiate(prefabs[i], positions[i].position + Vector3.up * 200, Quaternion.identity);
			ships[i].transform.parent = positions[i];
		}
		return;
	}

	public virtual void Update()
	{
		transform.position = Vector3.MoveTowards(transform.position, moveTo, Time.deltaTime * speed);
		int gone = 0;
		for (int i = 0; i < positions.Length; i++)
		{
			// A ship counts as gone once its slot is null or it has been deactivated, as a dead
			// Enemy is. Clearing the slot lets later frames count it through the null branch.
			if (!ships[i])
			{
				gone++;
			}
			else if (!ships[i].activeInHierarchy)
			{
				gone++;
				ships[i] = null;
			}
			else
			{
				// Lerping by deltaTime * 2 drops each ship quickly at first and then more slowly
				// as it nears its slot.
				ships[i].transform.position = Vector3.Lerp(ships[i].transform.position, positions[i].position, Time.deltaTime * 2);
			}
		}
		if (gone >= positions.Length)
		{
			CacheManager.Cache(gameObject);
		}
		else
		{
			// Arrival means a squared distance under 0.1, which is about 0.32 units from moveTo.
			if (!((transform.position - moveTo).sqrMagnitude >= 0.1f))
			{
				for (int i = 0; i < ships.Length; i++)
				{
					if (ships[i] && ships[i].activeInHierarchy)
					{
						ships[i].transform.parent = null;
						CacheManager.Cache(ships[i]);
					}
				}
				CacheManager.Cache(gameObject);
			}
		}
		return;
	}

	public virtual void Main()
	{
		return;
	}
}
