/*
 * Pre-match popup that shows both players' avatars side by side and the coin reward player one
 * would earn. Load must come first: it fills both AvatarUI panels, computes the reward from rank
 * and keeps the two players. StartGame later hands those players to UIManager and closes the
 * popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChalengePopUp : MonoBehaviour
{
	public AvatarUI player1;
	public AvatarUI player2;

	public Text coinRewards;


	Player pl1;
	Player pl2;
	// Use this for initialization

	void Start ()
	{
				SoundHandler.instance.PlayMusic ("Win2");
	}

	public void Load (Player p1, Player p2)
	{
		player1.LoadAvatar (p1);
		player2.LoadAvatar (p2);
		int rewards = 0;
		// The reward is 0 unless player one's rank number is higher, and then it is one coin plus
		// one per full 5 ranks of difference. For example, ranks 17 and 5 give 12 / 5 = 2 with
		// integer division, so +3.
		if (p1.rank > p2.rank) {
			rewards = ((p1.rank - p2.rank) / 5) + 1;
		}

		pl1 = p1;
		pl2 = p2;
		coinRewards.text = "+" + rewards.ToString ();
	}

	// Update is called once per frame
	void Update ()
	{

	}

	public void StartGame ()
	{
		// Uses the players stored by Load, so it passes nulls if Load was never called.
		UIManager.instance.LoadGame (pl1, pl2);
		SoundHandler.instance.PlaySound ("Close");

		GetComponent<Popup> ().Close ();
	}
}
