// The start program: the host's part that the Unity editor and engine would do. It builds the
// scene the scripts expect, runs Awake and Start, then reads one command a line from standard
// input and runs a frame after each:
//   NAME METHOD [ARG]   presses a button: calls public METHOD on a component of active object NAME
//   NAME = TEXT         types TEXT into the InputField on NAME or under it
//   show [NAME]         prints what NAME (or every root object) shows, a line each
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
	public static void Main ()
	{
		Build ();
		for (string line; (line = Console.ReadLine ()) != null;)
			Run (line, Console.Out);
	}

	/// <summary>Builds the scene as the editor would have saved it, then runs Awake and Start.</summary>
	public static void Build ()
	{
		var canvas = new GameObject ("Canvas");
		var sound = new GameObject ("SoundHandler").AddComponent<SoundHandler> ();
		sound.musicSource = sound.gameObject.AddComponent<AudioSource> ();
		sound.soundSource = sound.gameObject.AddComponent<AudioSource> ();

		CharacterSellection editor = Prefab<CharacterSellection> ("CharacterSellection");
		editor.gameObject.AddComponent<Animator> ();
		editor.minaccessID = editor.minclothesID = editor.mineyeID = editor.minfaceID = 1;
		editor.minhairID = editor.minhatID = editor.minmouthID = editor.minnoseID = 1;
		editor.maxaccessID = editor.maxclothesID = editor.maxeyeID = editor.maxmouthID = editor.maxnoseID = 10;
		editor.maxhairID = 23;
		editor.maxhatID = 16;
		editor.maxfaceID = 9;
		ChalengePopUp challenge = Prefab<ChalengePopUp> ("ChalengePopUp");
		challenge.player1 = Child<AvatarUI> (challenge.transform, "player1");
		challenge.player2 = Child<AvatarUI> (challenge.transform, "player2");

		var ui = new GameObject ("UIManager").AddComponent<UIManager> ();
		ui.chalengePopUpPrefab = challenge.gameObject;
		ui.avatarUI = Child<AvatarUI> (canvas.transform, "AvatarCard");
		ui.avatarUI.characterSellectionPrefab = editor.gameObject;
		ui.avatarUI.infoPrefab = Prefab<HelpPopUp> ("Info").gameObject;
		Child<AvatarUI> (canvas.transform, "OpponentCard");
		Engine.Step ();
	}

	/// <summary>Adds T and fills its public Text, Image and InputField fields with children named
	/// after the fields.</summary>
	static T Add<T> (GameObject o) where T : Component
	{
		T c = o.AddComponent<T> ();
		foreach (FieldInfo f in typeof (T).GetFields ().Where (f => f.FieldType.Namespace == "UnityEngine.UI"))
			f.SetValue (c, Child (o.transform, f.Name).AddComponent (f.FieldType));
		return c;
	}

	static GameObject Child (Transform parent, string name)
	{
		var o = new GameObject (name);
		o.transform.SetParent (parent, false);
		return o;
	}

	static T Child<T> (Transform parent, string name) where T : Component => Add<T> (Child (parent, name));

	static T Prefab<T> (string name) where T : Component
	{
		var o = new GameObject (name);
		o.SetActive (false);
		o.AddComponent<Popup> ();
		return Add<T> (o);
	}

	/// <summary>Runs one command line, then a frame.</summary>
	public static void Run (string line, TextWriter output)
	{
		string[] words = line.Split (' ', 3);
		string arg = words.Length > 2 ? words [2] : string.Empty;
		try {
			if (words [0] == "show")
				Show (words.Length > 1 ? line.Substring (5) : null, output);
			else if (GameObject.Find (words [0]) is not GameObject o)
				output.WriteLine ("no active object " + words [0]);
			else if (words.Length > 1 && words [1] == "=")
				o.Tree ().Select (x => x.GetComponent<InputField> ()).First (f => f != null).text = arg;
			else
				Press (o, words.Length > 1 ? words [1] : string.Empty, arg, output);
			Engine.Step ();
		} catch (Exception e) {
			output.WriteLine (e.GetType ().Name + ": " + e.Message);
		}
	}

	static void Press (GameObject o, string method, string arg, TextWriter output)
	{
		foreach (MonoBehaviour c in o.GetComponents<MonoBehaviour> ())
			if (c.GetType ().GetMethod (method) is MethodInfo m) {
				object[] args = m.GetParameters ().Select (p => Arg (p.ParameterType, o, arg)).ToArray ();
				m.Invoke (c, BindingFlags.DoNotWrapExceptions, null, args, null);
				return;
			}
		output.WriteLine ("no method " + method + " on " + o.name);
	}

	static object Arg (Type type, GameObject o, string arg)
	{
		if (type == typeof (Animator))
			return o.GetComponent<Animator> ();
		if (type == typeof (string))
			return arg;
		var p = new Player ();
		foreach (string[] pair in arg.Split (' ', StringSplitOptions.RemoveEmptyEntries).Select (s => s.Split ('=', 2))) {
			FieldInfo f = typeof (Player).GetField (pair [0]) ?? throw new ArgumentException ("Player has no field " + pair [0]);
			f.SetValue (p, Convert.ChangeType (pair [1], f.FieldType));
		}
		return p;
	}

	static void Show (string name, TextWriter output)
	{
		GameObject[] roots = name == null ? Engine.Objects.Where (o => o.transform.parent == null).ToArray () : new[] { GameObject.Find (name) };
		if (roots [0] == null)
			output.WriteLine ("no active object " + name);
		foreach (GameObject o in roots.Where (r => r != null).SelectMany (r => r.Tree ()).Where (o => o.activeInHierarchy)) {
			Component shown = (Component)o.GetComponent<Text> () ?? (Component)o.GetComponent<InputField> () ?? o.GetComponent<Image> ();
			if (shown != null)
				output.WriteLine (Path (o) + ": " + (shown is Text t ? t.text : shown is InputField f ? f.text
					: (((Image)shown).sprite?.name ?? "(none)") + " fill=" + ((Image)shown).fillAmount));
		}
		if (name != null)
			return;
		AudioSource music = SoundHandler.instance.musicSource;
		output.WriteLine ("music: " + (music.isPlaying ? music.clip.name : string.Empty));
		output.WriteLine ("sound: " + SoundHandler.instance.soundSource.lastOneShot?.name);
		output.WriteLine ("scene: " + SceneManager.loadedScene);
	}

	static string Path (GameObject o) => o.transform.parent == null ? o.name : Path (o.transform.parent.gameObject) + "/" + o.name;
}
