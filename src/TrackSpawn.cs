/*
 * Builds an endless corridor that scrolls toward -z at PlayerController.forwardSpeed. It uses 20
 * road pieces and 30 rows of wall blocks, and each is moved forward by the length of its whole set
 * once it passes z = -30. Obstacles spawn at z = 120 after random delays that shrink over time,
 * and they are cached once they pass -30. Start launches the three loops, and Update moves the
 * obstacles.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public partial class TrackSpawn : MonoBehaviour {
	public GameObject roadPiecePrefab;
	private float roadLength = 9.599f;
	private Transform[] roadPieces;
	public GameObject[] wallBlockPrefabs;
	private List<Transform> wallBlocks = new List<Transform>();
	private float wallLength = 5.42f;
	public GameObject[] obstaclePrefabs;
	private List<Transform> obstacles = new List<Transform>();
	public float multiplier = 1;
	
	public virtual void Start ()
	{
		StartCoroutine (RoadUpdateLoop ());
		StartCoroutine (WallUpdateLoop ());
		StartCoroutine (ObstacleUpdateLoop ());
		return;
	}
	
	public virtual void Update ()
	{
		for (int i = 0; i < obstacles.Count; i++) {
			obstacles [i].Translate (Vector3.forward * PlayerController.forwardSpeed * -Time.deltaTime);
		}
		for (int i = 0; i < obstacles.Count; i++) {
			if (obstacles [i].position.z < -30) {
				CacheManager.Cache (obstacles [i].gameObject);
				obstacles.RemoveAt (i);
			}
		}
		
		return;
	}
	
	public virtual IEnumerator ObstacleUpdateLoop ()
	{
		while (true) {
			// The multiplier is scaled by 0.91 before every wait, so the first delay is 18.2 to
			// 36.4 seconds. From the 13th spawn on it is clamped at 0.3, which gives 6 to 12
			// seconds.
			multiplier = Mathf.Clamp (multiplier * 0.91f, 0.3f, 1f);
			yield return new WaitForSeconds (Random.Range (20f, 40f) * multiplier);
			obstacles.Add (CacheManager.Instantiate (obstaclePrefabs [Random.Range (0, obstaclePrefabs.Length)], new Vector3 (0, 0, 120), Quaternion.identity).transform);
		}
	}
	
	public virtual IEnumerator RoadUpdateLoop ()
	{
		roadPieces = new Transform[20];
		float z = 0;
		int i = 0;
		for (; i<roadPieces.Length; i++) {
			roadPieces [i] = ((GameObject)Instantiate (roadPiecePrefab, new Vector3 (0, 0, z), Quaternion.identity)).transform;
			roadPieces [i].parent = this.transform;
			z += roadLength;
		}
		while (true) {
			yield return null;
			i = 0;
			while (i < roadPieces.Length) {
				roadPieces [i].Translate (Vector3.forward * PlayerController.forwardSpeed * -Time.deltaTime);
				if (roadPieces [i].position.z < -30) {
					// Jumps the piece ahead by the full set length, 20 * 9.599 = 191.98, so it
					// lands behind the last piece.
					roadPieces [i].Translate (Vector3.forward * roadPieces.Length * roadLength);
				}
				i++;
			}
		}
	}
	
	public virtual IEnumerator WallUpdateLoop ()
	{
		float z = 0;
		for (int i = 0; i < 30; i ++) {
			// Each row places one block on each side, at x = -4.2 and x = 4.2.
			var wall = CacheManager.Instantiate (wallBlockPrefabs [Random.Range (0, wallBlockPrefabs.Length)], new Vector3 (-4.2f, 0, z), Quaternion.identity).transform;
			wallBlocks.Add (wall);
			wall.parent = transform;
			if (Random.value > 0.5f) {
				wall.eulerAngles = new Vector3 (wall.eulerAngles.x, 180, wall.eulerAngles.z);
			}
			wall = CacheManager.Instantiate (wallBlockPrefabs [Random.Range (0, wallBlockPrefabs.Length)], new Vector3 (4.2f, 0, z), Quaternion.identity).transform;
			wallBlocks.Add (wall);
			wall.parent = transform;
			if (Random.value > 0.5f) {
				wall.eulerAngles = new Vector3 (wall.eulerAngles.x, 180, wall.eulerAngles.z);
			}
			z += wallLength;
		}
		while (true) {
			yield return null;
			int i = 0;
			while (i < wallBlocks.Count) {
				// Space.World is needed because blocks flipped 180 degrees have a reversed local
				// forward.
				wallBlocks [i].Translate (Vector3.forward * PlayerController.forwardSpeed * -Time.deltaTime, Space.World);
				if (wallBlocks [i].position.z < -30) {
					// The list holds two blocks per row, so the count is halved: 60 * 5.42 * 0.5 =
					// 162.6, which is 30 rows.
					wallBlocks [i].Translate (Vector3.forward * wallBlocks.Count * wallLength * 0.5f, Space.World);
				}
				i++;
			}
		}
	}
	
	public virtual void Main ()
	{
		return;
	}
}
