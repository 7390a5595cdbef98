using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Opens the challenge popup and starts a match. avatarUI is the local player's card.
/// </summary>
public class UIManager : MonoBehaviour
{
	public static UIManager instance;

	public AvatarUI avatarUI;
	public GameObject chalengePopUpPrefab;
	public string gameScene = "Game";

	void Awake ()
	{
		instance = this;
	}

	public void Fight (Player opponent)
	{
		SoundHandler.instance.PlaySound ("Plop");
		GameObject _popup = Instantiate (chalengePopUpPrefab);
		_popup.SetActive (true);
		_popup.transform.localScale = Vector3.zero;
		_popup.transform.SetParent (GameObject.Find ("Canvas").transform, false);
		_popup.GetComponent<Popup> ().Open ();

		_popup.GetComponent<ChalengePopUp> ().Load (GameManager.Instance ().localPlayer, opponent);
	}

	public void LoadGame (Player p1, Player p2)
	{
		// The match scene reads both players from the GameManager.
		GameManager.Instance ().player1 = p1;
		GameManager.Instance ().player2 = p2;
		SceneManager.LoadScene (gameScene);
	}
}
