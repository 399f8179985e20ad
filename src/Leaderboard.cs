/*
 * Initializes the GJAPI client on Awake and submits scores to a fixed table under the guest name.
 * The single-argument overload uses the number's text as the shown score and the number itself as
 * the sort value.
 */
using System;
using UnityEngine;
[Serializable]
public class Leaderboard : MonoBehaviour
{
	public int gameID;
	public string privateKey;
	public uint table;
	public string guestName;
	public string userName;
	public string userToken;

	public Leaderboard()
	{
		gameID = 0;
		privateKey = "YOUR_PRIVATE_KEY";
		table = 27949u;
		guestName = "Guest";
	}

	public virtual void Awake()
	{
		GJAPI.Init(gameID, privateKey, true, 1);
		return;
	}

	public virtual void SendScores(uint sort)
	{
		GJAPI.Scores.AddForGuest(sort.ToString(), sort, guestName, table, string.Empty);
		return;
	}

	public virtual void SendScores(string score, uint sort)
	{
		GJAPI.Scores.AddForGuest(score, sort, guestName, table, string.Empty);
		return;
	}

	public virtual void Main()
	{
		return;
	}
}
