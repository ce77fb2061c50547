// Stand-in for the Unity engine, which can't be had here and is not rebuilt: only the members that
// the game's scripts call, behaving as Unity does where they rely on it, plus what a host needs to
// make scenes (Application.scenes, Application.start) and run frames (Application.frame).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public class Object {
	static int _lastId;
	int _id = ++_lastId;
	internal bool _destroyed;

	public virtual string name { get; set; }

	public int GetInstanceID() { return _id; }

	/// <summary>
	/// Destroys a GameObject and its children at once: from then on they are gone from every search
	/// and compare equal to null.
	/// </summary>
	public static void Destroy(Object obj)
	{
		GameObject g = (GameObject)obj;
		foreach (Transform child in g.transform._children.ToArray()) Destroy(child.gameObject);
		g.transform.parent = null;
		g._destroyed = true;
		foreach (Component c in g._components) c._destroyed = true;
		GameObject.all.Remove(g);
	}

	/// <summary>Keeps a root object, with its children, over scene loads.</summary>
	public static void DontDestroyOnLoad(Object target)
	{
		GameObject g = (GameObject)target;
		if (g.transform.parent == null) g._keep = true;
	}

	public static bool operator ==(Object a, Object b)
	{
		bool aGone = a is null || a._destroyed, bGone = b is null || b._destroyed;
		return (aGone || bGone) ? aGone == bGone : ReferenceEquals(a, b);
	}

	public static bool operator !=(Object a, Object b) { return !(a == b); }

	public override bool Equals(object other) { return this == other as Object; }

	public override int GetHashCode() { return _id; }
}

public class GameObject : Object {
	/// <summary>Every object not destroyed, in the order they were made.</summary>
	public static List<GameObject> all = new List<GameObject>();
	internal static bool _loading;
	internal List<Component> _components = new List<Component>();
	internal bool _keep;
	bool _active = true;
	public string tag = "Untagged";
	public Transform transform;

	public GameObject(string name)
	{
		this.name = name;
		transform = AddComponent<Transform>();
		all.Add(this);
	}

	public GameObject gameObject { get { return this; } }

	public bool activeSelf { get { return _active; } }

	public bool activeInHierarchy { get { return _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

	internal MonoBehaviour[] scripts { get { return _components.OfType<MonoBehaviour>().ToArray(); } }

	/// <summary>A script added to an active object is woken at once, but while a scene is made.</summary>
	public T AddComponent<T>() where T : Component, new()
	{
		T c = new T();
		c.gameObject = this;
		_components.Add(c);
		if (c is MonoBehaviour s && !_loading && activeInHierarchy) s.enable();
		return c;
	}

	public T GetComponent<T>() where T : Component { return _components.OfType<T>().FirstOrDefault(); }

	public void SetActive(bool value)
	{
		bool was = activeInHierarchy;
		_active = value;
		if (!was && activeInHierarchy) enableAll();
	}

	void enableAll()
	{
		if (!activeInHierarchy) return;
		foreach (MonoBehaviour s in scripts) s.enable();
		foreach (Transform child in transform._children.ToArray()) child.gameObject.enableAll();
	}

	/// <summary>Calls the method of that name, private ones too, on each script of this object.</summary>
	public void SendMessage(string methodName, object value = null)
	{
		foreach (MonoBehaviour s in scripts) s.call(methodName, value);
	}

	public static GameObject[] FindGameObjectsWithTag(string tag)
	{
		return all.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
	}
}

public class Component : Object {
	public GameObject gameObject;

	public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

	public Transform transform { get { return gameObject.transform; } }

	public AudioSource audio { get { return GetComponent<AudioSource>(); } }

	public Renderer renderer { get { return GetComponent<Renderer>(); } }

	public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
}

public class Behaviour : Component {
	public bool enabled = true;
}

public class MonoBehaviour : Behaviour {
	internal bool _awake, _started;

	public static void print(object message) { Debug.Log(message); }

	internal void call(string method, object value = null)
	{
		if (this == null) return;
		MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (m != null) m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new object[] { value }, null);
	}

	/// <summary>Awake the first time, then OnEnable, as the object becomes active.</summary>
	internal void enable()
	{
		if (!_awake)
		{
			_awake = true;
			call("Awake");
		}
		if (enabled) call("OnEnable");
	}
}

public class Transform : Component {
	Transform _parent;
	internal List<Transform> _children = new List<Transform>();
	public Vector3 position;

	public Transform parent
	{
		get { return _parent; }
		set
		{
			if (_parent is not null) _parent._children.Remove(this);
			_parent = value;
			if (value is not null) value._children.Add(this);
		}
	}

	public int childCount { get { return _children.Count; } }

	public Transform GetChild(int index) { return _children[index]; }

	public Transform FindChild(string name) { return _children.Find(c => c.name == name); }
}

public class Collider : Behaviour { }

public class BoxCollider : Collider { }

public class Renderer : Component {
	public Material material = new Material();
}

public class Material {
	public Texture mainTexture;
}

public class Texture : Object { }

public class Texture2D : Texture { }

public class AudioSource : Behaviour {
	public float volume = 1;
	public bool isPlaying;

	public void Play() { isPlaying = true; }
}

public static class AudioListener {
	public static float volume = 1;
}

public struct Vector3 {
	public float x, y, z;

	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

	public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
}

public struct Color {
	public float r, g, b;

	public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; }

	public static Color black { get { return new Color(0, 0, 0); } }

	public static Color white { get { return new Color(1, 1, 1); } }

	public override string ToString() { return "RGB(" + r + ", " + g + ", " + b + ")"; }
}

public static class Mathf {
	public static int Max(int a, int b) { return Math.Max(a, b); }
}

public static class Debug {
	public static void Log(object message) { Console.WriteLine(message); }
}

public static class Time {
	public static float timeScale = 1;
	/// <summary>The frame's seconds times timeScale, set as the frame begins.</summary>
	public static float deltaTime;
}

public enum KeyCode { None, Escape }

public static class Input {
	internal static KeyCode _down;

	public static bool GetKeyDown(KeyCode key) { return key == _down; }
}

public static class Application {
	/// <summary>The host's list of the game's scenes in build order: a name, and the code that makes its objects.</summary>
	public static List<(string name, Action make)> scenes = new List<(string name, Action make)>();
	public static int loadedLevel;
	public static string loadedLevelName;
	/// <summary>Set by Quit: the host's run ends.</summary>
	public static bool hasQuit;

	public static void LoadLevel(int index)
	{
		if (index < 0 || index >= scenes.Count)
		{
			Debug.Log("Level " + index + " couldn't be loaded because it is not in the build");
			return;
		}
		load(index, scenes[index].name, scenes[index].make);
	}

	public static void LoadLevel(string name) { LoadLevel(scenes.FindIndex(s => s.name == name)); }

	public static void Quit() { hasQuit = true; }

	/// <summary>
	/// The program starts: nothing is kept from an earlier run in this process but what PlayerPrefs
	/// saved, and the first scene, which is not in the build order, is made.
	/// </summary>
	public static void start(string name, Action make)
	{
		foreach (GameObject g in GameObject.all.ToArray()) Object.Destroy(g);
		Time.timeScale = 1;
		AudioListener.volume = 1;
		hasQuit = false;
		PlayerPrefs._values = null;
		load(-1, name, make);
	}

	/// <summary>
	/// Destroys every root object not kept, makes all of the scene's objects, then wakes their
	/// scripts and sends OnLevelWasLoaded.
	/// </summary>
	static void load(int index, string name, Action make)
	{
		foreach (GameObject g in GameObject.all.ToArray())
			if (g.transform.parent == null && !g._keep) Object.Destroy(g);
		loadedLevel = index;
		loadedLevelName = name;
		GameObject._loading = true;
		make();
		GameObject._loading = false;
		each(s => { if (!s._awake) s.enable(); });
		each(s => s.call("OnLevelWasLoaded", index));
	}

	/// <summary>
	/// Runs one frame of that many seconds with the key down during it: Start for the scripts not
	/// yet started, Update for every active and enabled script, then Start for those that a scene
	/// load made during the frame.
	/// </summary>
	public static void frame(float seconds, KeyCode key = KeyCode.None)
	{
		Time.deltaTime = seconds * Time.timeScale;
		Input._down = key;
		each(startOnce);
		each(s => s.call("Update"));
		each(startOnce);
		Input._down = KeyCode.None;
	}

	static void startOnce(MonoBehaviour s)
	{
		if (s._started) return;
		s._started = true;
		s.call("Start");
	}

	static void each(Action<MonoBehaviour> act)
	{
		foreach (MonoBehaviour s in GameObject.all.ToArray().SelectMany(g => g.scripts))
			if (s.enabled && s.gameObject.activeInHierarchy) act(s);
	}
}

/// <summary>Values kept in a file, so that they survive a restart of the program.</summary>
public static class PlayerPrefs {
	/// <summary>The file: a setting, from PLAYERPREFS_FILE where it is set.</summary>
	public static string path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt";
	internal static Dictionary<string, int> _values;

	static Dictionary<string, int> values()
	{
		if (_values == null)
		{
			_values = new Dictionary<string, int>();
			if (File.Exists(path))
				foreach (string line in File.ReadAllLines(path))
					_values[line.Split('=')[0]] = int.Parse(line.Split('=')[1]);
		}
		return _values;
	}

	public static int GetInt(string key)
	{
		values().TryGetValue(key, out int value);
		return value;
	}

	public static void SetInt(string key, int value)
	{
		values()[key] = value;
		save();
	}

	public static void DeleteAll()
	{
		values().Clear();
		save();
	}

	static void save() { File.WriteAllLines(path, _values.Select(v => v.Key + "=" + v.Value)); }
}
}
