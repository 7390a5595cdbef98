/*
 * Shows one player's card: name, experience text and fill bar, coins, level, rank, and a layered
 * avatar drawn from eight part IDs. LoadAvatar is the main entry. It fills the stat widgets from a
 * Player, copies that player's part IDs into this component, then calls SetAvatar. SetAvatar has
 * each Set method load sprites from Resources paths built from those IDs. The same instance also
 * opens the character-selection and info popups under the scene object named "Canvas", and
 * forwards the loaded player to UIManager when Fight is pressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class AvatarUI : MonoBehaviour
{
	/// <summary>
	/// Set only by LoadAvatar and read by Fight, so it stays null until a player has been loaded.
	/// </summary>
	public Player thisPlayer;
    public int avatarID;

	public Text playerName;
	public Image playerExpValue;
	public Text playerExp;
	public Text playerMoney;
	public Text playerLevel;
	public Text playerRank;

    /// <summary>
    /// Each Image is one drawing layer of the avatar. Several parts, such as hair and hats, spread
    /// over two or three of these layers depending on the ID.
    /// </summary>
    public Image hat3;
    public Image hair2;
    public Image body;
    public Image clothes;
    public Image hat2;
    public Image face;
    public Image mouth;
    public Image nose;
    public Image eye;
    public Image access;
    public Image hair1;
    public Image hat1;
    
    /// <summary>
    /// Copied from the Player in LoadAvatar. The Set methods read these fields, not the Player, so
    /// they must be filled before SetAvatar runs.
    /// </summary>
    [HideInInspector]
    public int accessID;
    [HideInInspector]
    public int clothesID ;
    [HideInInspector]
    public int eyeID ;
    [HideInInspector]
    public int faceID ;
    [HideInInspector]
    public int hairID ;
    [HideInInspector]
    public int hatID ;
    [HideInInspector]
    public int mouthID ;
    [HideInInspector]
    public int noseID ;

	public GameObject characterSellectionPrefab;
	public GameObject infoPrefab;

	// Use this for initialization
	void Awake ()
	{
		// Every stat widget is null-checked, so a prefab that leaves any of them unassigned still
		// works; the part Images below are used without such checks.
		if (playerExp != null)
			playerExp.text = string.Empty;

		if (playerExpValue != null)
			playerExpValue.fillAmount = 0;

		if (playerMoney != null)
			playerMoney.text = string.Empty;

		if (playerName != null)
			playerName.text = string.Empty;

		if (playerLevel != null)
			playerLevel.text = string.Empty;

		if (playerRank != null)
			playerRank.text = string.Empty;
	}
	
	/// <summary>
	/// Builds a fresh character-selection popup on each call and starts it at zero scale before its
	/// Popup component's Open is called.
	/// </summary>
	public void OpenPopup ()
	{
		SoundHandler.instance.PlaySound ("Plop");
		GameObject _popup = Instantiate (characterSellectionPrefab);
		_popup.SetActive (true);
		_popup.transform.localScale = Vector3.zero;
		// Passing false keeps the local transform values, so the zero scale set just above
		// survives reparenting under the canvas.
		_popup.transform.SetParent (GameObject.Find ("Canvas").transform, false);
		_popup.GetComponent<Popup> ().Open ();
	}

	public void LoadAvatar (Player p)
	{
		thisPlayer = p;
			
		if (playerExp != null)
			playerExp.text = p.GetExpRange ();

		if (playerExpValue != null)
			playerExpValue.fillAmount = p.GetExpRate ();

		if (playerMoney != null)
			playerMoney.text = p.GetCoin ().ToString ();

		if (playerName != null)
			playerName.text = p.playerName;

		if (playerLevel != null)
			playerLevel.text = p.GetLevel ().ToString ();

		if (playerRank != null)
			playerRank.text = p.rank.ToString ();

        // The IDs must be copied before SetAvatar, which builds every sprite path from these
        // fields.
        accessID = p.accessID;
        clothesID = p.clothesID;
        eyeID = p.eyeID;
        noseID = p.noseID;
        faceID = p.faceID;
        mouthID = p.mouthID;
        hairID = p.hairID;
        hatID = p.hatID;
        SetAvatar();
	}
    public void SetAvatar()
    {


        SetAccess();
        SetHat();
        SetHair();
        SetMouth();
        SetNose();
        SetClothes();
        SetFace();
        SetEyes();
    }
    public void SetAccess()
    {
        access.sprite = Resources.Load<Sprite>("Avatars/access/access-" + accessID.ToString());

        // Releases assets that nothing references any more, such as the sprite this layer just
        // replaced.
        Resources.UnloadUnusedAssets();
    }
    public void SetHair()
    {
        // Only these hair IDs have a second "b" sprite for the hair2 layer. Every other ID puts
        // hair-0 there. For example, hairID 19 loads hair-19 and hair-19b, while hairID 3 loads
        // hair-3 and hair-0.
        if (hairID == 1 || hairID == 2 || hairID == 4 || hairID == 5 || hairID == 6 || hairID == 7 || hairID == 8 || hairID == 19 || hairID == 21 || hairID == 22)
        {
            hair1.sprite = Resources.Load<Sprite>("Avatars/hair/hair-" + hairID.ToString());
            hair2.sprite = Resources.Load<Sprite>("Avatars/hair/hair-" + hairID.ToString() + "b");
        }
        else
        {
            hair1.sprite = Resources.Load<Sprite>("Avatars/hair/hair-" + hairID.ToString());
            hair2.sprite = Resources.Load<Sprite>("Avatars/hair/hair-0");
        }


        Resources.UnloadUnusedAssets();
    }
    public void SetHat()
    {
        // The ID picks which of the three hat layers holds the hat, and the other layers get
        // hat-0. IDs below 8 go to hat1, with ID 5 also adding hat-5b on hat3. IDs 8 to 13 go to
        // hat2, and 14 and above go to hat3. For example, hatID 10 gives hat-0, hat-10, hat-0.
        if (hatID < 8)
        {
            hat1.sprite = Resources.Load<Sprite>("Avatars/hat/hat-" + hatID.ToString());
            hat2.sprite = Resources.Load<Sprite>("Avatars/hat/hat-0");

            if (hatID == 5)
                hat3.sprite = Resources.Load<Sprite>("Avatars/hat/hat-" + hatID.ToString() + "b");
            else
                hat3.sprite = Resources.Load<Sprite>("Avatars/hat/hat-0");
        }
        else if (hatID < 14)
        {
            hat1.sprite = Resources.Load<Sprite>("Avatars/hat/hat-0");
            hat2.sprite = Resources.Load<Sprite>("Avatars/hat/hat-" + hatID.ToString());
            hat3.sprite = Resources.Load<Sprite>("Avatars/hat/hat-0");
        }
        else
        {
            hat1.sprite = Resources.Load<Sprite>("Avatars/hat/hat-0");
            hat2.sprite = Resources.Load<Sprite>("Avatars/hat/hat-0");
            hat3.sprite = Resources.Load<Sprite>("Avatars/hat/hat-" + hatID.ToString());
        }



        Resources.UnloadUnusedAssets();
    }

    public void SetFace()
    {

        face.sprite = Resources.Load<Sprite>("Avatars/Face/Face-" + faceID.ToString());
        // The face ID also picks the body sprite: IDs below 5 use the same number, higher IDs
        // subtract 4. For example, faceID 6 gives body-2, so faces 2 and 6 share one body.
        if (faceID < 5)
        {
            body.sprite = Resources.Load<Sprite>("Avatars/body/body-" + faceID.ToString());
        }
        else
        {
            body.sprite = Resources.Load<Sprite>("Avatars/body/body-" + (faceID - 4).ToString());
        }


        Resources.UnloadUnusedAssets();
    }

    public void SetEyes()
    {

        eye.sprite = Resources.Load<Sprite>("Avatars/eye/eye-" + eyeID.ToString());


        Resources.UnloadUnusedAssets();
    }

    public void SetNose()
    {

        nose.sprite = Resources.Load<Sprite>("Avatars/nose/nose-" + noseID.ToString());


        Resources.UnloadUnusedAssets();
    }
    public void SetMouth()
    {

        mouth.sprite = Resources.Load<Sprite>("Avatars/mouth/mouth-" + mouthID.ToString());


        Resources.UnloadUnusedAssets();
    }
    public void SetClothes()
    {

        clothes.sprite = Resources.Load<Sprite>("Avatars/Clothes/Clothes-" + clothesID.ToString());


        Resources.UnloadUnusedAssets();
    }

	public void Fight ()
	{
		// Passes whichever player LoadAvatar last stored.
		UIManager.instance.Fight (thisPlayer);

	}


	public void OnInfo (string des)
	{
		SoundHandler.instance.PlaySound ("Plop");
		GameObject _popup = Instantiate (infoPrefab);
		_popup.SetActive (true);
		_popup.transform.localScale = Vector3.zero;
		_popup.transform.SetParent (GameObject.Find ("Canvas").transform, false);
		_popup.GetComponent<Popup> ().Open ();

		// Needs the info prefab to carry both a Popup and a HelpPopUp component; the text is set
		// after Open has been called.
		_popup.GetComponent<HelpPopUp> ().des.text = des;

	}
}
