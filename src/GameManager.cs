using PlayFab;

/// <summary>
/// Holds the local player and the two players of the next match, and signs the local player in.
/// GameManager.Instance () makes the one instance on its first call.
/// </summary>
public class GameManager
{
	static GameManager instance;

	public Player localPlayer = new Player ();
	public Player player1;
	public Player player2;

	public static GameManager Instance ()
	{
		if (instance == null)
			instance = new GameManager ();
		return instance;
	}

	public void PlayFabLogin ()
	{
		PlayFabClientAPI.LoginWithCustomID (localPlayer.playerName, OnLogin);
	}

	void OnLogin (string customId)
	{
		localPlayer.isLogin = true;
		localPlayer.SetData ();
	}
}
