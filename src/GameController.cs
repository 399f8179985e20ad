/*
 * Runs a play session. A coroutine spawns random entries of enemies at a shrinking interval until
 * gameOver is set. KilledEnemy messages build a combo that Update turns into score once kills
 * pause, and ShowHighScores ends the game by submitting the score and showing the end menu.
 */
using System;
using UnityEngine;
using System.Collections;
[Serializable]
public class GameController : MonoBehaviour
{
	public GameObject[] enemies;
	public float spawnRate;
	public float multiplier;
	public bool gameOver;
	public uint score;
	public tk2dTextMesh scoreText;
	private float lastKill;
	private int combo;
	public GameObject endMenu;

	public GameController()
	{
		spawnRate = 10;
		multiplier = 1;
	}

	public virtual void Start()
	{
		// A value stored in PlayerPrefs, or else 10, replaces the constructor's spawnRate.
		spawnRate = PlayerPrefs.GetFloat("spawnRate", 10f);
		StartCoroutine(SpawnRandom());
	}

	public virtual IEnumerator SpawnRandom()
	{
		for (; ; )
		{
			if (gameOver)
			{
				yield break;
			}
			// The multiplier shrinks by 4% per spawn and is held between 0.3 and 1. With spawnRate
			// 10, waits fall from about 9.6 seconds toward a floor near 3, each varied by ±10%.
			multiplier = Mathf.Clamp(multiplier * 0.96f, 0.3f, 1);
			yield return new WaitForSeconds(spawnRate * UnityEngine.Random.Range(0.9f, 1.1f) * multiplier);
			CacheManager.Instantiate(enemies[UnityEngine.Random.Range(0, enemies.Length)], Vector3.zero, Quaternion.identity);
		}
	}

	public virtual void Update()
	{
		if (combo > 0)
		{
			// A combo closes once 1.1 seconds pass without a kill and pays combo squared times
			// 100; for example, three quick kills give 900, shown as 00900.
			if (!(Time.time - lastKill <= 1.1f))
			{
				score = (uint)(score + combo * combo * 100);
				combo = 0;
				scoreText.text = score.ToString("d5");
			}
		}
		return;
	}

	public virtual void AddScore(int s)
	{
		score = (uint)(score + s);
		return;
	}

	public virtual void KilledEnemy()
	{
		lastKill = Time.time;
		combo++;
		return;
	}

	public virtual IEnumerator ShowHighScores()
	{
		// Setting gameOver stops SpawnRandom at its next check.
		gameOver = true;
		// A zero score skips the upload; the end menu follows either way.
		if (score > 0) gameObject.SendMessage("SendScores", score);
		yield return new WaitForSeconds(2);
		endMenu.SetActive(true);
	}

	public virtual void Main()
	{
		return;
	}
}
