// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement and UnityEngine.UI). The
// engine cannot run here, so this file keeps only the members the project calls and does the
// engine's bookkeeping: objects, hierarchy, components, Instantiate, Destroy, Awake, and a frame
// step (Engine.Step) for the start program. It draws and plays nothing: Resources.Load gives a
// blank placeholder named after the asset; AudioSource, Animator and SceneManager keep what they
// were told.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>Copies the whole hierarchy with its components' field values; references to
		/// parts of the original point at their copies.</summary>
		public static GameObject Instantiate (GameObject original)
		{
			var map = new Dictionary<Object, Object> ();
			GameObject copy = Copy (original, map);
			copy.name += "(Clone)";
			foreach (Component c in map.Values.OfType<Component> ())
				for (Type t = c.GetType (); t != typeof (Object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue (c) is Object o && map.TryGetValue (o, out Object mapped))
							f.SetValue (c, mapped);
			if (copy.activeSelf)
				copy.Wake ();
			return copy;
		}

		static GameObject Copy (GameObject o, Dictionary<Object, Object> map)
		{
			var c = new GameObject (o.name) { activeSelf = o.activeSelf };
			map [o] = c;
			map [o.transform] = c.transform;
			c.transform.localScale = o.transform.localScale;
			foreach (Component k in o.GetComponents<Component> ().Skip (1)) {
				var n = (Component)k.MemberwiseClone ();
				if (n is MonoBehaviour b)
					b.awoken = b.started = false;
				c.components.Add (n);
				map [k] = n;
			}
			foreach (Transform child in o.transform)
				Copy (child.gameObject, map).transform.SetParent (c.transform, false);
			return c;
		}

		public static void Destroy (GameObject o)
		{
			o.transform.SetParent (null, false);
			foreach (GameObject x in o.Tree ().ToList ())
				Engine.Objects.Remove (x);
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			AddComponent<Transform> ();
			Engine.Objects.Add (this);
		}

		public Transform transform => (Transform)components [0];
		public bool activeSelf { get; internal set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public T AddComponent<T> () where T : Component => (T)AddComponent (typeof (T));

		public Component AddComponent (Type type)
		{
			var c = (Component)Activator.CreateInstance (type);
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () where T : Component => components.OfType<T> ().FirstOrDefault ();
		public T[] GetComponents<T> () where T : Component => components.OfType<T> ().ToArray ();

		public void SetActive (bool value)
		{
			activeSelf = value;
			if (activeInHierarchy)
				Wake ();
		}

		/// <summary>The first active object of that name, anywhere in the hierarchy.</summary>
		public static GameObject Find (string name) => Engine.Objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy);

		/// <summary>Stand-in only: this object and all below it, parents first.</summary>
		public IEnumerable<GameObject> Tree () => transform.children.SelectMany (t => t.gameObject.Tree ()).Prepend (this);

		internal void Wake ()
		{
			foreach (GameObject o in Tree ().Where (o => o.activeInHierarchy).ToList ())
				foreach (MonoBehaviour b in o.GetComponents<MonoBehaviour> ())
					b.Wake ();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () where T : Component => gameObject.GetComponent<T> ();
	}

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform> ();
		public Transform parent { get; private set; }
		public Vector3 localScale = Vector3.one;

		public void SetParent (Transform p, bool worldPositionStays)
		{
			parent?.children.Remove (this);
			parent = p;
			p?.children.Add (this);
		}

		public IEnumerator GetEnumerator () => children.GetEnumerator ();
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;

		internal void Wake ()
		{
			if (!awoken) {
				awoken = true;
				Call ("Awake");
			}
		}

		internal void Call (string method) => GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
			?.Invoke (this, BindingFlags.DoNotWrapExceptions, null, null, null);
	}

	/// <summary>Stand-in only: the live objects and the frame step that the start program runs.</summary>
	public static class Engine
	{
		public static readonly List<GameObject> Objects = new List<GameObject> ();

		/// <summary>One frame: Awake for what has not woken yet, Start once, then Update.</summary>
		public static void Step ()
		{
			var live = Objects.Where (o => o.activeInHierarchy).SelectMany (o => o.GetComponents<MonoBehaviour> ()).ToList ();
			live.ForEach (b => b.Wake ());
			foreach (MonoBehaviour b in live.Where (b => !b.started)) {
				b.started = true;
				b.Call ("Start");
			}
			live.ForEach (b => b.Call ("Update"));
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3 (0, 0, 0);
		public static Vector3 one => new Vector3 (1, 1, 1);
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random ();

		/// <summary>An int in [min, max).</summary>
		public static int Range (int min, int max) => random.Next (min, max);
	}

	public static class Resources
	{
		public static T Load<T> (string path) where T : Object, new() => new T { name = path.Substring (path.LastIndexOf ('/') + 1) };

		/// <summary>The placeholders hold nothing, so there is nothing to free.</summary>
		public static void UnloadUnusedAssets ()
		{
		}
	}

	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool loop;
		public bool isPlaying;
		/// <summary>Stand-in only: the clip PlayOneShot was last given.</summary>
		public AudioClip lastOneShot;

		public void Play () => isPlaying = true;
		public void PlayOneShot (AudioClip shot) => lastOneShot = shot;
	}

	public class Animator : Component
	{
		/// <summary>Stand-in only: the state Play was last given.</summary>
		public string state;

		public void Play (string stateName, int layer) => state = stateName;
	}

	public class HideInInspector : Attribute
	{
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>Stand-in only: the scene LoadScene was last given.</summary>
		public static string loadedScene;

		public static void LoadScene (string sceneName) => loadedScene = sceneName;
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = string.Empty;
	}

	public class InputField : Component
	{
		public string text = string.Empty;
	}

	public class Image : Component
	{
		public Sprite sprite;
		public float fillAmount = 1;
	}
}
