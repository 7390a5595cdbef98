using System.IO;
using PlayFab;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The jobs, run through the start program's scene and commands, then the rules they rest on.</summary>
public class JobTests
{
	/// <summary>
	/// The eight avatar fields. The helpers find each part's bounds on the editor by joining "min"
	/// or "max" to these names.
	/// </summary>
	static readonly string[] parts = { "accessID", "clothesID", "eyeID", "faceID", "hairID", "hatID", "mouthID", "noseID" };

	/// <summary>
	/// xUnit makes a new instance for each test, so this runs before every test. Deleting save.json
	/// means the first OpenEditor finds nothing saved.
	/// </summary>
	public JobTests ()
	{
		File.Delete ("save.json");
		GameManager.Instance ().localPlayer = new Player ();
		PlayFabClientAPI.signedIn = null;
		Restart ();
	}

	static void Restart ()
	{
		// Clearing first drops the previous scene. Otherwise GameObject.Find, which takes the
		// first active match in list order, could return an old object of the same name.
		Engine.Objects.Clear ();
		Host.Build ();
	}

	/// <summary>
	/// Host.Run catches exceptions and writes them as text, so a failing command appears in the
	/// returned string instead of failing the test.
	/// </summary>
	static string Run (params string[] lines)
	{
		var output = new StringWriter ();
		foreach (string line in lines)
			Host.Run (line, output);
		return output.ToString ();
	}

	/// <summary>
	/// Throws NullReferenceException when no active object has that name.
	/// </summary>
	static T Find<T> (string name) where T : Component => GameObject.Find (name).GetComponent<T> ();

	/// <summary>
	/// Reads a public field by name through reflection. It throws if the field is missing or is not
	/// an int.
	/// </summary>
	static int Get (object o, string field) => (int)o.GetType ().GetField (field).GetValue (o);

	static CharacterSellection OpenEditor ()
	{
		// The popup is cloned from an inactive prefab, and Instantiate appends "(Clone)" to the
		// copy's name.
		Run ("AvatarCard OpenPopup");
		return Find<CharacterSellection> ("CharacterSellection(Clone)");
	}

	static void AssertAvatarSavedInRange (CharacterSellection editor)
	{
		foreach (string part in parts) {
			int id = Get (editor, part);
			// The upper bound is exclusive: with maxhairID 23, hair IDs 1 to 22 pass.
			Assert.InRange (id, Get (editor, "min" + part), Get (editor, "max" + part) - 1);
			Assert.Equal (id, ES2.Load<int> (part));
			Assert.Equal (id, Get (GameManager.Instance ().localPlayer, part));
		}
	}

	[Fact]
	public void OpenPopupRollsOnFirstRunAndRestoresLater ()
	{
		CharacterSellection editor = OpenEditor ();
		Assert.Equal (Vector3.one, editor.transform.localScale);
		AssertAvatarSavedInRange (editor);
		int hair = editor.hairID;
		// Only the constructor deletes save.json, so this name survives the Restart below and the
		// next editor should show it.
		ES2.Save<string> ("Zed", "playerName");

		Restart ();
		editor = OpenEditor ();
		Assert.Equal (hair, editor.hairID);
		Assert.Equal ("Zed", editor.playerName.text);
		Assert.Equal ("hair-" + hair, editor.hair1.sprite.name);
	}

	[Theory]
	[InlineData ("Access", "accessID", "access", "access-")]
	[InlineData ("Clothes", "clothesID", "clothes", "Clothes-")]
	[InlineData ("Eyes", "eyeID", "eye", "eye-")]
	[InlineData ("Face", "faceID", "face", "Face-")]
	[InlineData ("Hair", "hairID", "hair1", "hair-")]
	[InlineData ("Hat", "hatID", "hat1", "hat-")]
	[InlineData ("Mouth", "mouthID", "mouth", "mouth-")]
	[InlineData ("Nose", "noseID", "nose", "nose-")]
	public void NextAndBackWrapAtBothEnds (string part, string field, string layer, string sprite)
	{
		CharacterSellection editor = OpenEditor ();
		// Sets the part to its highest allowed ID, for example hair 23 - 1 = 22. Next must then
		// wrap to 1, and Back from 1 must return to 22.
		int max = Get (editor, "max" + field) - 1;
		editor.GetType ().GetField (field).SetValue (editor, max);

		Run ("CharacterSellection(Clone) Next" + part);
		Assert.Equal (1, Get (editor, field));
		Assert.Equal (sprite + "1", ((Image)editor.GetType ().GetField (layer).GetValue (editor)).sprite.name);
		Assert.Equal ("Pressed", editor.GetComponent<Animator> ().state);
		AssertAvatarSavedInRange (editor);

		Run ("CharacterSellection(Clone) Back" + part);
		Assert.Equal (max, Get (editor, field));
		Assert.Equal (max, ES2.Load<int> (field));
	}

	[Fact]
	public void RandomAvatarStaysInRangesAndSaves ()
	{
		CharacterSellection editor = OpenEditor ();
		// A stored 0 is below every min. The test expects RandomAvatar to leave every ID in range
		// anyway.
		ES2.Save<int> (0, "hairID");
		Run ("CharacterSellection(Clone) RandomAvatar");
		AssertAvatarSavedInRange (editor);
	}

	[Fact]
	public void ConfirmNeedsANameThenLogsInOnceAndPushesLater ()
	{
		OpenEditor ();
		// Confirming with an empty name is expected to show the status text and neither save nor
		// sign in.
		Run ("CharacterSellection(Clone) Next");
		Assert.Equal ("Please input your name!", Find<CharacterSellection> ("CharacterSellection(Clone)").status.text);
		Assert.False (ES2.Exists ("playerName"));
		Assert.False (GameManager.Instance ().localPlayer.isLogin);

		// "= Bob" types into the first InputField found in the editor's tree, parents first. Next
		// then confirms.
		Run ("CharacterSellection(Clone) = Bob", "CharacterSellection(Clone) Next");
		Assert.Null (GameObject.Find ("CharacterSellection(Clone)"));
		Assert.Equal ("Bob", ES2.Load<string> ("playerName"));
		Assert.Equal ("Bob", Find<AvatarUI> ("AvatarCard").playerName.text);
		Assert.True (GameManager.Instance ().localPlayer.isLogin);
		Assert.Equal ("Bob", PlayFabClientAPI.userData ["playerName"]);

		// signedIn stays "Bob", so the second confirm is expected to push data without a new
		// sign-in.
		OpenEditor ();
		Run ("CharacterSellection(Clone) = Rob", "CharacterSellection(Clone) Next");
		Assert.Equal ("Bob", PlayFabClientAPI.signedIn);
		Assert.Equal ("Rob", PlayFabClientAPI.userData ["playerName"]);
		Assert.Equal ("Close", SoundHandler.instance.soundSource.lastOneShot.name);
	}

	[Fact]
	public void LoadAvatarShowsThePlayerOnTheCard ()
	{
		// Arg turns the key=value pairs into a Player. With exp=250 the level is 250 / 100 + 1 =
		// 3, the range is 50/100 and the fill is 0.5. A trailing space, as in "hair-4 ", stops a
		// match on "hair-4b", because Show prints " fill=" straight after an image's sprite name.
		string shown = Run ("OpponentCard LoadAvatar playerName=Ann rank=7 coin=40 exp=250 hairID=4 hatID=5 faceID=6", "show OpponentCard");
		foreach (string line in new[] { "playerName: Ann", "playerLevel: 3", "playerRank: 7", "playerMoney: 40", "playerExp: 50/100",
			"playerExpValue: (none) fill=0.5", "hair1: hair-4 ", "hair2: hair-4b", "hat1: hat-5 ", "hat3: hat-5b", "face: Face-6", "body: body-2" })
			Assert.Contains ("Canvas/OpponentCard/" + line, shown);
	}

	[Theory]
	[InlineData ("hatID=7", "hat1: hat-7 ", "hat2: hat-0", "hat3: hat-0")]
	[InlineData ("hatID=8", "hat1: hat-0", "hat2: hat-8 ", "hat3: hat-0")]
	[InlineData ("hatID=13", "hat2: hat-13")]
	[InlineData ("hatID=14", "hat1: hat-0", "hat2: hat-0", "hat3: hat-14")]
	[InlineData ("hairID=3", "hair1: hair-3", "hair2: hair-0")]
	[InlineData ("hairID=22", "hair2: hair-22b")]
	[InlineData ("faceID=4", "body: body-4")]
	[InlineData ("faceID=5", "body: body-1")]
	public void CardAndEditorDrawTheSameLayers (string player, params string[] layers)
	{
		CharacterSellection editor = OpenEditor ();
		string[] pair = player.Split ('=');
		// The same ID goes to the card through LoadAvatar and to the editor by reflection before
		// SetAvatar, so both must draw identical layers.
		editor.GetType ().GetField (pair [0]).SetValue (editor, int.Parse (pair [1]));
		string shown = Run ("OpponentCard LoadAvatar " + player, "CharacterSellection(Clone) SetAvatar", "show");
		foreach (string layer in layers) {
			Assert.Contains ("Canvas/OpponentCard/" + layer, shown);
			Assert.Contains ("Canvas/CharacterSellection(Clone)/" + layer, shown);
		}
	}

	[Fact]
	public void LevelChangesEvery100Exp ()
	{
		var p = new Player { exp = 99 };
		// Tuples compare member by member. At 99 exp the level is 1, and at 100 it rolls over to
		// level 2 with 0/100.
		Assert.Equal ((1, "99/100", 0.99f), (p.GetLevel (), p.GetExpRange (), p.GetExpRate ()));
		p.exp = 100;
		Assert.Equal ((2, "0/100", 0f), (p.GetLevel (), p.GetExpRange (), p.GetExpRate ()));
	}

	[Fact]
	public void OnInfoOpensWithTheDescription ()
	{
		Run ("AvatarCard OnInfo How to play");
		Assert.Equal ("How to play", Find<HelpPopUp> ("Info(Clone)").des.text);
		Assert.Equal ("Plop", SoundHandler.instance.soundSource.lastOneShot.name);
	}

	[Theory]
	[InlineData (23, "+3")]
	[InlineData (10, "+0")]
	[InlineData (3, "+0")]
	public void FightOpensTheChallengeWithTheReward (int localRank, string reward)
	{
		// Fight reads the GameManager's local player, so the rank and name must be set before the
		// command runs.
		GameManager.Instance ().localPlayer.rank = localRank;
		GameManager.Instance ().localPlayer.playerName = "Me";
		Run ("OpponentCard LoadAvatar playerName=Ann rank=10", "OpponentCard Fight");
		ChalengePopUp popup = Find<ChalengePopUp> ("ChalengePopUp(Clone)");
		Assert.Equal ("Me", popup.player1.playerName.text);
		Assert.Equal ("Ann", popup.player2.playerName.text);
		Assert.Equal (reward, popup.coinRewards.text);
		Assert.Equal ("Win2", SoundHandler.instance.musicSource.clip.name);
		Assert.True (SoundHandler.instance.musicSource.isPlaying);
	}

	[Fact]
	public void StartGameHandsBothPlayersOnAndLoadsTheScene ()
	{
		Run ("OpponentCard LoadAvatar playerName=Ann rank=3", "OpponentCard Fight", "ChalengePopUp(Clone) StartGame");
		Assert.Same (GameManager.Instance ().localPlayer, GameManager.Instance ().player1);
		Assert.Equal ("Ann", GameManager.Instance ().player2.playerName);
		Assert.Equal ("Game", SceneManager.loadedScene);
		// StartGame is expected to remove the popup, so Find returns null.
		Assert.Null (GameObject.Find ("ChalengePopUp(Clone)"));
	}

	[Fact]
	public void UnknownNamesAndMethodsAreReported ()
	{
		// Removing carriage returns lets the expected "\n" text match where WriteLine ends lines
		// with "\r\n".
		Assert.Equal ("no active object Nobody\nno method Jump on AvatarCard\n", Run ("Nobody Jump", "AvatarCard Jump").Replace ("\r", ""));
	}
}
