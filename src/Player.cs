using System.Collections.Generic;
using PlayFab;

/// <summary>
/// One player: name, rank, coins, experience and the eight avatar part IDs. Every 100 exp is one
/// level, starting at level 1; the exp bar shows the progress inside the current level.
/// </summary>
[System.Serializable]
public class Player
{
	public string playerName;
	public int rank;
	public int coin;
	public int exp;

	public int accessID;
	public int clothesID;
	public int eyeID;
	public int faceID;
	public int hairID;
	public int hatID;
	public int mouthID;
	public int noseID;

	public bool isLogin;

	const int expPerLevel = 100;

	public int GetCoin ()
	{
		return coin;
	}

	public int GetLevel ()
	{
		return exp / expPerLevel + 1;
	}

	public string GetExpRange ()
	{
		return (exp % expPerLevel).ToString () + "/" + expPerLevel.ToString ();
	}

	public float GetExpRate ()
	{
		return (exp % expPerLevel) / (float)expPerLevel;
	}

	public void SetData ()
	{
		PlayFabClientAPI.UpdateUserData (new Dictionary<string, string> {
			{ "playerName", playerName },
			{ "accessID", accessID.ToString () },
			{ "clothesID", clothesID.ToString () },
			{ "eyeID", eyeID.ToString () },
			{ "faceID", faceID.ToString () },
			{ "hairID", hairID.ToString () },
			{ "hatID", hatID.ToString () },
			{ "mouthID", mouthID.ToString () },
			{ "noseID", noseID.ToString () },
			{ "coin", coin.ToString () },
			{ "exp", exp.ToString () },
			{ "rank", rank.ToString () }
		});
	}
}
