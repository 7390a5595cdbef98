/*
 * Lets the local player choose a name and an avatar by stepping through eight part IDs with Next
 * and Back buttons, or by rolling them at random. On Start it restores saved IDs if an "accessID"
 * key exists, otherwise it picks random ones, and it restores a saved name. Every Set method
 * redraws its layers, then SaveAvatar writes all eight IDs to ES2 storage and copies them onto
 * GameManager's local player, so each change is kept at once. Next checks the name, saves it,
 * refreshes the main AvatarUI and either logs in or pushes the player's data, then closes the
 * popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterSellection : MonoBehaviour
{
	public InputField playerName;
    public Text status;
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

    [HideInInspector]
    public int accessID; 
    [HideInInspector]
    public int clothesID;
    [HideInInspector]
    public int eyeID;
    [HideInInspector]
    public int faceID;
    [HideInInspector]
    public int hairID;
    [HideInInspector]
    public int hatID;
    [HideInInspector]
    public int mouthID;
    [HideInInspector]
    public int noseID;

    /// <summary>
    /// Lower bounds of each ID, inclusive. They are used as the random minimum and as the wrap
    /// target of the Next buttons.
    /// </summary>
    public int minaccessID;
    public int minclothesID;
    public int mineyeID;
    public int minfaceID;
    public int minhairID;
    public int minhatID;
    public int minmouthID;
    public int minnoseID;

    /// <summary>
    /// Upper bounds of each ID, exclusive: the largest reachable ID is one less. This matches
    /// Random.Range's exclusive integer maximum and the max - 1 checks in the Next and Back
    /// buttons.
    /// </summary>
    public int maxaccessID;
    public int maxclothesID;
    public int maxeyeID;
    public int maxfaceID;
    public int maxhairID;
    public int maxhatID;
    public int maxmouthID;
    public int maxnoseID;
    // Use this for initialization
    void Start ()
	{
        this.status.text = string.Empty;
        // Only the "accessID" key decides between restoring and rolling. LoadAvatar then checks
        // every key separately, so any part without a saved value keeps its current field value.
        if (ES2.Exists("accessID"))
        {
            this.LoadAvatar();
        }
        else
        {
            this.RandomAvatar();
        }

        if (ES2.Exists("playerName"))
            this.playerName.text = ES2.Load<string>("playerName");
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    public void SetAvatar()
    {


        // Each Set method ends in SaveAvatar, so one SetAvatar call writes all eight IDs eight
        // times and copies them to the local player each time.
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
        SaveAvatar();
        Resources.UnloadUnusedAssets();
    }
    public void SetHair()
    {
        // Same hair layering as the main avatar card: only these IDs have a "b" sprite for hair2,
        // and the rest use hair-0 there.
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

        SaveAvatar();
        Resources.UnloadUnusedAssets();
    }
    public void SetHat()
    {
        // IDs below 8 draw on hat1, with ID 5 adding hat-5b on hat3. IDs 8 to 13 draw on hat2, and
        // 14 and above on hat3. The unused layers get hat-0, so stepping through hats moves the
        // image between layers without leaving an old one behind.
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



        SaveAvatar();
        Resources.UnloadUnusedAssets();
    }

    public void SetFace()
    {

        face.sprite = Resources.Load<Sprite>("Avatars/Face/Face-" + faceID.ToString());
        // Faces 1 to 4 use the body of the same number. Face 5 and above use faceID - 4, so face 7
        // shows body-3.
        if (faceID < 5)
        {
            body.sprite = Resources.Load<Sprite>("Avatars/body/body-" + faceID.ToString());
        }
        else
        {
            body.sprite = Resources.Load<Sprite>("Avatars/body/body-" + (faceID-4).ToString());
        }

        SaveAvatar();
        Resources.UnloadUnusedAssets();
    }

    public void SetEyes()
    {

        eye.sprite = Resources.Load<Sprite>("Avatars/eye/eye-" + eyeID.ToString());

        
        SaveAvatar();
        Resources.UnloadUnusedAssets();
    }

    public void SetNose()
    {

        nose.sprite = Resources.Load<Sprite>("Avatars/nose/nose-" + noseID.ToString());


        SaveAvatar();
        Resources.UnloadUnusedAssets();
    }
    public void SetMouth()
    {

        mouth.sprite = Resources.Load<Sprite>("Avatars/mouth/mouth-" + mouthID.ToString());


        SaveAvatar();
        Resources.UnloadUnusedAssets();
    }
    public void SetClothes()
    {

        clothes.sprite = Resources.Load<Sprite>("Avatars/Clothes/Clothes-" + clothesID.ToString());


        SaveAvatar();
        Resources.UnloadUnusedAssets();
    }






    public void LoadAvatar()
    {
        // Each key is loaded only if it exists, so a missing key leaves that field at its current
        // value rather than failing.
        if (ES2.Exists("accessID"))
        {
            accessID = ES2.Load<int>("accessID");
        }
        if (ES2.Exists("clothesID"))
        {
            clothesID = ES2.Load<int>("clothesID");
        }
        if (ES2.Exists("eyeID"))
        {
            eyeID = ES2.Load<int>("eyeID");
        }
        if (ES2.Exists("faceID"))
        {
            faceID = ES2.Load<int>("faceID");
        }
        if (ES2.Exists("hairID"))
        {
            hairID = ES2.Load<int>("hairID");
        }
        if (ES2.Exists("hatID"))
        {
            hatID = ES2.Load<int>("hatID");
        }
        if (ES2.Exists("mouthID"))
        {
            mouthID = ES2.Load<int>("mouthID");
        }
        if (ES2.Exists("noseID"))
        {
            noseID = ES2.Load<int>("noseID");
        }
        // Redraws every part, which through the Set methods also writes the loaded IDs straight
        // back to storage and onto the local player.
        SetAvatar();
    }

    public void SaveAvatar()
    {

        // Writes all eight IDs under their own keys. These keys are the ones LoadAvatar and Start
        // look for.
        ES2.Save<int>(accessID, "accessID");
        ES2.Save<int>(clothesID, "clothesID");
        ES2.Save<int>(eyeID, "eyeID");
        ES2.Save<int>(faceID, "faceID");
        ES2.Save<int>(hairID, "hairID");
        ES2.Save<int>(hatID, "hatID");
        ES2.Save<int>(mouthID, "mouthID");
        ES2.Save<int>(noseID, "noseID");

		// Keeps GameManager's local player in step with the picker, so the AvatarUI refresh in
		// Next and later saves see the chosen parts.
		GameManager.Instance ().localPlayer.accessID = accessID;
		GameManager.Instance ().localPlayer.clothesID = clothesID;
		GameManager.Instance ().localPlayer.eyeID = eyeID;
		GameManager.Instance ().localPlayer.faceID = faceID;
		GameManager.Instance ().localPlayer.hairID = hairID;
		GameManager.Instance ().localPlayer.hatID = hatID;
		GameManager.Instance ().localPlayer.mouthID = mouthID;
		GameManager.Instance ().localPlayer.noseID = noseID;

        
    }

    public void Next()
	{
				SoundHandler.instance.PlaySound ("Plop");
        // An empty name stops here with a status message. The popup stays open, and the name is
        // neither saved nor passed on.
        if (playerName.text == string.Empty)
        {

            this.status.text = "Please input your name!";
	
         
            return;
        }
				SoundHandler.instance.PlaySound ("Close");

        ES2.Save<string>(playerName.text, "playerName");
		GameManager.Instance ().localPlayer.playerName = playerName.text;
		// Refreshes the main avatar card from the local player, whose part IDs SaveAvatar has
		// already updated.
		UIManager.instance.avatarUI.LoadAvatar(GameManager.Instance ().localPlayer);
		// A player who is not yet logged in gets a PlayFab login. Otherwise SetData is called on
		// the already-logged-in player.
		if (!GameManager.Instance ().localPlayer.isLogin) {
			GameManager.Instance ().PlayFabLogin ();
		} else {
			GameManager.Instance ().localPlayer.SetData ();
		}

		GetComponent<Popup>().Close ();
    }
	
    public void RandomAvatar()
    {
				SoundHandler.instance.PlaySound ("Plop");
        // Random.Range with int arguments never returns the maximum, so each ID falls between its
        // min and max - 1. SetAvatar then draws and saves the result.
        accessID = Random.Range(minaccessID, maxaccessID);
        clothesID = Random.Range(minclothesID, maxclothesID);
        eyeID = Random.Range(mineyeID, maxeyeID);
        faceID = Random.Range(minfaceID, maxfaceID);
        hairID = Random.Range(minhairID, maxhairID);
        hatID = Random.Range(minhatID, maxhatID);
        mouthID = Random.Range(minmouthID, maxmouthID);
        noseID = Random.Range(minnoseID, maxnoseID);

       

        SetAvatar();


    }

    #region Next and Back buttons
    public void NextEyes (Animator anim)
	{
				SoundHandler.instance.PlaySound ("Plop");
        // Plays the "Pressed" state on layer 0 of the animator passed in from the button.
        anim.Play("Pressed", 0);
        // Wraps around the range. With mineyeID 1 and maxeyeID 10, Next at 9 goes to 1.
        if (eyeID < maxeyeID - 1)
        {
            eyeID++;
        }
        else
        {
            eyeID = mineyeID;
        }
        SetEyes();
    }
	public void BackEyes (Animator anim)
	{
				SoundHandler.instance.PlaySound ("Plop");
        anim.Play("Pressed", 0);
        // The reverse wrap: with mineyeID 1 and maxeyeID 10, Back at 1 goes to 9.
        if (eyeID > mineyeID)
        {
            eyeID--;
        }
        else
        {
            eyeID = maxeyeID - 1;
        }
        SetEyes();
    }

    public void NextMouth(Animator anim)
    {
				SoundHandler.instance.PlaySound ("Plop");
        anim.Play("Pressed", 0);
        // Same wrap as the eyes, using the mouth bounds.
        if (mouthID < maxmouthID - 1)
        {
            mouthID++;
        }
        else
        {
            mouthID = minmouthID;
        }
        SetMouth();
    }
    public void BackMouth(Animator anim)
    {
				SoundHandler.instance.PlaySound ("Plop");
        anim.Play("Pressed", 0);
        if (mouthID > minmouthID)
        {
            mouthID--;
        }
        else
        {
            mouthID = maxmouthID - 1;
        }
        SetMouth();
    }


    public void NextNose(Animator anim)
    {
				SoundHandler.instance.PlaySound ("Plop");
        anim.Play("Pressed", 0);
        // Same wrap, using the nose bounds.
        if (noseID < maxnoseID - 1)
        {
            noseID++;
        }
        else
        {
            noseID = minnoseID;
        }
        SetNose();
    }
    public void BackNose(Animator anim)
    {

				SoundHandler.instance.PlaySound ("Plop");
        anim.Play("Pressed", 0);
        if (noseID > minnoseID)
        {
            noseID--;
        }
        else
        {
            noseID = maxnoseID - 1;
        }
        SetNose();
    }


    public void NextClothes(Animator anim)
    {
				SoundHandler.instance.PlaySound ("Plop");
        anim.Play("Pressed", 0);
        // Same wrap, using the clothes bounds.
        if (clothesID < maxclothesID - 1)
        {
            clothesID++;
        }
        else
        {
            clothesID = minclothesID;
        }
        SetClothes();
    }
    public void BackClothes(Animator anim)
    {
				SoundHandler.instance.PlaySound ("Plop");
        anim.Play("Pressed", 0);
        if (clothesID > minclothesID)
        {
            clothesID--;
        }
        else
        {
            clothesID = maxclothesID - 1;
        }
        SetClothes();
    }


    public void NextHat(Animator anim)
    {
				SoundHandler.instance.PlaySound ("Plop");
        anim.Play("Pressed", 0);
        // Crossing from hat 7 to 8 or from 13 to 14 moves the hat to another layer, which SetHat
        // handles by clearing the others.
        if (hatID < maxhatID - 1)
        {
            hatID++;
        }
        else
        {
            hatID = minhatID;
        }
        SetHat();
    }
    public void BackHat(Animator anim)
    {
				SoundHandler.instance.PlaySound ("Plop");
        anim.Play("Pressed", 0);
        // Backing past minhatID jumps to maxhatID - 1, which may land on a different hat layer.
        if (hatID > minhatID)
        {
            hatID--;
        }
        else
        {
            hatID = maxhatID - 1;
        }
        SetHat();
    }

    public void NextHair(Animator anim)
    {
				SoundHandler.instance.PlaySound ("Plop");
        anim.Play("Pressed", 0);
        // Same wrap, using the hair bounds. SetHair then decides whether hair2 gets a "b" sprite.
        if (hairID < maxhairID - 1)
        {
            hairID++;
        }
        else
        {
            hairID = minhairID;
        }
        SetHair();
    }
    public void BackHair(Animator anim)
    {
				SoundHandler.instance.PlaySound ("Plop");
        anim.Play("Pressed", 0);
        if (hairID > minhairID)
        {
            hairID--;
        }
        else
        {
            hairID = maxhairID - 1;
        }
        SetHair();
    }




    public void NextFace(Animator anim)
    {
				SoundHandler.instance.PlaySound ("Plop");
        anim.Play("Pressed", 0);
        // Changing the face also changes the body, because SetFace derives the body number from
        // faceID.
        if (faceID < maxfaceID - 1)
        {
            faceID++;
        }
        else
        {
            faceID = minfaceID;
        }
        SetFace();
    }
    public void BackFace(Animator anim)
    {
				SoundHandler.instance.PlaySound ("Plop");
        anim.Play("Pressed", 0);
        if (faceID > minfaceID)
        {
            faceID--;
        }
        else
        {
            faceID = maxfaceID - 1;
        }
        SetFace();
    }




    public void NextAccess(Animator anim)
    {
				SoundHandler.instance.PlaySound ("Plop");
        anim.Play("Pressed", 0);
        // Same wrap, using the accessory bounds. SetAccess redraws the layer and saves all IDs.
        if (accessID < maxaccessID - 1)
        {
            accessID++;
        }
        else
        {
            accessID = minaccessID;
        }
        SetAccess();
    }
    public void BackAccess(Animator anim)
    {
				SoundHandler.instance.PlaySound ("Plop");
        anim.Play("Pressed", 0);
        if (accessID > minaccessID)
        {
            accessID--;
        }
        else
        {
            accessID = maxaccessID - 1;
        }
        SetAccess();
    }
    #endregion
}
