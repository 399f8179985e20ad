// Stand-in for the Game Jolt API: no server; a score added for a guest goes into a local table,
// one line "table<TAB>guest<TAB>score<TAB>sort" appended to scores.tsv in the working directory.
using System.IO;

public static class GJAPI
{
	static bool verbose;

	public static void Init(int gameId, string privateKey, bool verbose, int version)
	{
		GJAPI.verbose = verbose;
	}

	public static class Scores
	{
		public static void AddForGuest(string score, uint sort, string guestName, uint table, string extraData)
		{
			string line = table + "\t" + guestName + "\t" + score + "\t" + sort;
			File.AppendAllText("scores.tsv", line + "\n");
			if (verbose) UnityEngine.Debug.Log(line);
		}
	}
}
