// A stand-in for the Unity engine: only what src/Assets and example/ call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Object {
	/// <summary>
	/// This is only a null check; Unity's operator also gives false for a destroyed object.
	/// </summary>
	public static implicit operator bool (Object o) => o is not null;
	public static T[] FindObjectsOfType<T> () where T : Object => Application.objects.SelectMany(g => g.components).OfType<T>().ToArray();
}

public class GameObject : Object {
	public string name, tag = "Untagged";
	public Transform transform;
	internal List<Component> components = new();
	public GameObject (string name) {
		this.name = name;
		transform = AddComponent<Transform>();
		Application.objects.Add(this);
	}
	public T AddComponent<T> () where T : Component, new() {
		var c = new T { gameObject = this };
		components.Add(c);
		return c;
	}
	public T GetComponent<T> () where T : Component => components.OfType<T>().FirstOrDefault();
	public void SendMessage (string method, SendMessageOptions options) => Send(method);
	internal void Send (string method, params object[] args) {
		foreach (var b in components.OfType<MonoBehaviour>()) b.Call(method, args);
	}
	public static GameObject Find (string name) => Application.objects.FirstOrDefault(g => g.name == name);
	public static GameObject FindGameObjectWithTag (string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
	public static GameObject[] FindGameObjectsWithTag (string tag) => Application.objects.Where(g => g.tag == tag).ToArray();
}

public enum SendMessageOptions { DontRequireReceiver }

public class Component : Object {
	public GameObject gameObject { get; internal set; }
	public Transform transform => gameObject.transform;
	public string tag => gameObject.tag;
	public T GetComponent<T> () where T : Component => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component {
	internal bool started;
	internal List<IEnumerator> routines = new();
	/// <summary>
	/// GetMethod finds only public methods, so a private Start, Update or trigger handler is never
	/// called here, unlike Unity, which calls them too.
	/// </summary>
	internal void Call (string method, params object[] args) => GetType().GetMethod(method)?.Invoke(this, args);
	public void StartCoroutine (IEnumerator routine) {
		if (routine.MoveNext()) routines.Add(routine);
	}
	public void StartCoroutine (string method) {
		var m = GetType().GetMethod(method);
		if (m == null) Debug.Log("Coroutine '" + method + "' couldn't be started!");
		else StartCoroutine((IEnumerator)m.Invoke(this, null));
	}
}

public class Transform : Component {
	public Vector3 position, localEulerAngles;
	public Quaternion rotation;
}

public enum RigidbodyConstraints { FreezeRotation, FreezeAll }

public class Rigidbody : Component {
	public Vector3 velocity, angularVelocity;
	public RigidbodyConstraints constraints;
	public void AddForce (Vector3 force) => velocity += force * Time.fixedDeltaTime;
	public void MovePosition (Vector3 position) => transform.position = position;
}

public class Collider : Component {
	public bool isTrigger;
	public Vector3 size;
}

public class Light : Component {
	public float intensity = 1;
	public Color color = new Color(1, 1, 1, 1);
}

public class Camera : Component {
	/// <summary>
	/// With no object tagged MainCamera this throws, whereas Unity's Camera.main gives null.
	/// </summary>
	public static Camera main => GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
}

public static class Application {
	static Action[] scenes;
	public static int loadedLevel;
	public static int levelCount => scenes.Length;
	public static bool quitting;
	internal static List<GameObject> objects = new();
	static int next;
	static HashSet<(Collider, Collider)> touching = new();
	public static void LoadLevel (int level) => next = level;
	public static void Quit () => quitting = true;

	public static void Run (params Action[] levels) {
		scenes = levels;
		quitting = false;
		PlayerPrefs.ints.Clear();
		LoadLevel(0);
	}

	public static void Frame () {
		if (next >= 0) {
			objects.Clear();
			loadedLevel = next;
			next = -1;
			scenes[loadedLevel]();
		}
		var behaviours = Object.FindObjectsOfType<MonoBehaviour>();
		foreach (var b in behaviours) if (!b.started) {
			b.started = true;
			b.Call("Start");
		}
		foreach (var b in behaviours) b.Call("FixedUpdate");
		Step();
		foreach (var b in behaviours) b.Call("Update");
		// Each routine advances once per frame whatever it yields, so a WaitForSeconds waits one
		// frame here, unlike Unity.
		foreach (var b in behaviours) foreach (var r in b.routines.ToArray()) if (!r.MoveNext()) b.routines.Remove(r);
		GUI.drawn.Clear();
		foreach (var b in behaviours) b.Call("OnGUI");
		Input.last = new(Input.held);
		for (int n = 0; n < Input.touchCount; n++) Input.touches[n].phase = TouchPhase.Moved;
	}

	static void Step () {
		// Bodies only move by their velocity, with no gravity and no push-back from solid
		// colliders, unlike Unity's physics.
		foreach (var r in Object.FindObjectsOfType<Rigidbody>()) if (r.constraints != RigidbodyConstraints.FreezeAll) r.transform.position += r.velocity * Time.fixedDeltaTime;
		var colliders = Object.FindObjectsOfType<Collider>();
		foreach (var a in colliders) foreach (var b in colliders) {
			if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger) || !(a.GetComponent<Rigidbody>() || b.GetComponent<Rigidbody>())) continue;
			Vector3 d = a.transform.position - b.transform.position, s = (a.size + b.size) * 0.5f;
			bool now = Math.Abs(d.x) <= s.x && Math.Abs(d.y) <= s.y && Math.Abs(d.z) <= s.z;
			bool was = !touching.Add((a, b));
			if (!now) touching.Remove((a, b));
			if (now || was) a.gameObject.Send(!now ? "OnTriggerExit" : was ? "OnTriggerStay" : "OnTriggerEnter", b);
		}
	}
}

public static class PlayerPrefs {
	internal static Dictionary<string, int> ints = new();
	public static int GetInt (string key, int defaultValue = 0) => ints.GetValueOrDefault(key, defaultValue);
	public static void SetInt (string key, int value) => ints[key] = value;
}

public static class Time {
	public static float fixedDeltaTime = 0.02f;
	/// <summary>
	/// deltaTime is always 0.02 here, whereas Unity's varies from frame to frame.
	/// </summary>
	public static float deltaTime => fixedDeltaTime;
}

public enum KeyCode { Space, Escape }
public enum TouchPhase { Began, Moved }

public struct Touch {
	public Vector2 position;
	public TouchPhase phase;
}

public static class Input {
	public static Dictionary<string, float> axes = new();
	public static HashSet<string> held = new();
	internal static HashSet<string> last = new();
	public static Vector3 mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
	public static Touch[] touches = new Touch[0];
	public static int touchCount => touches.Length;
	public static Touch GetTouch (int index) => touches[index];
	public static float GetAxis (string axis) => axes.GetValueOrDefault(axis);
	public static bool GetKey (KeyCode key) => held.Contains(key.ToString());
	public static bool GetButtonDown (string button) => held.Contains(button) && !last.Contains(button);
	public static bool GetButtonUp (string button) => last.Contains(button) && !held.Contains(button);
}

public static class Screen {
	public static int width = 800, height = 600;
}

public static class Cursor {
	public static bool visible = true;
}

public static class Debug {
	public static void Log (object message) => Console.WriteLine(message);
}

public static class Random {
	static System.Random random = new();
	public static float value => random.NextSingle();
}

public static class Mathf {
	public static float Clamp01 (float value) => Math.Clamp(value, 0, 1);
	public static float Lerp (float a, float b, float t) => a + (b - a) * Clamp01(t);
}

public struct Keyframe {
	public float time, value;
}

public class AnimationCurve {
	public Keyframe[] keys;
	public AnimationCurve (params Keyframe[] keys) => this.keys = keys;
	public int length => keys.Length;
	public float Evaluate (float time) {
		int n = 1;
		while (n < keys.Length - 1 && keys[n].time < time) n++;
		// Keys are joined by straight lines here; Unity shapes each segment by the keys' tangents.
		return Mathf.Lerp(keys[n - 1].value, keys[n].value, (time - keys[n - 1].time) / (keys[n].time - keys[n - 1].time));
	}
}

public enum TextureFormat { ARGB32 }
public enum ScaleMode { StretchToFill }

public class Texture2D : Object {
	public int width, height;
	Color[] pixels;
	public Texture2D (int width, int height, TextureFormat format, bool mipChain, bool linear) { this.width = width; this.height = height; pixels = new Color[width * height]; }
	public Color GetPixel (int x, int y) => pixels[y % height * width + x % width];
	public void SetPixel (int x, int y, Color color) => pixels[y % height * width + x % width] = color;
	public void Apply () { }
}

public static class GUI {
	public static List<(Rect rect, Texture2D texture)> drawn = new();
	public static void DrawTexture (Rect position, Texture2D image, ScaleMode mode = ScaleMode.StretchToFill) => drawn.Add((position, image));
}

public struct Rect {
	public float x, y, width, height;
	public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
}

public struct Color {
	public float r, g, b, a;
	public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	public override string ToString () => $"RGBA({r:F2}, {g:F2}, {b:F2}, {a:F2})";
}

public struct Quaternion {
	public static Quaternion identity;
}

public struct Vector2 {
	public float x, y;
	public Vector2 (float x, float y) { this.x = x; this.y = y; }
	public static Vector2 zero => default;
	public float magnitude => MathF.Sqrt(x * x + y * y);
	public void Normalize () => this = this / magnitude;
	public static Vector2 operator + (Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
	public static Vector2 operator - (Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
	public static Vector2 operator / (Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
}

public struct Vector3 {
	public float x, y, z;
	public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 zero => default;
	public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
	public static Vector3 Lerp (Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);
	public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	public static Vector3 operator * (Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	public override string ToString () => $"({x:F2}, {y:F2}, {z:F2})";
}

public struct Vector4 {
	public float x, y, z, w;
	public Vector4 (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	public Vector4 normalized {
		get {
			float m = MathF.Sqrt(x * x + y * y + z * z + w * w);
			return new Vector4(x / m, y / m, z / m, w / m);
		}
	}
	public static implicit operator Color (Vector4 v) => new Color(v.x, v.y, v.z, v.w);
}
