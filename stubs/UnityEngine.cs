// Plain stand-in for Unity: the members this project calls, and the player loop.
using System;
using System.Collections.Generic;
using System.Linq;
namespace UnityEngine;
public class Object {
	/// <summary>
	/// Only null counts as false here; Unity also treats a destroyed object as false.
	/// </summary>
	public static implicit operator bool(Object o) => o != null;
}
public class Component : Object {
	public GameObject gameObject;
	public Transform transform => gameObject.transform;
	public string tag => gameObject.tag;
}
public class GameObject : Object {
	public static List<GameObject> scene = new();
	/// <summary>
	/// Any string is accepted, starting as null; Unity starts at "Untagged" and throws for an
	/// undefined tag.
	/// </summary>
	public string tag;
	public List<Component> components = new();
	public Transform transform;
	public GameObject() {
		transform = AddComponent<Transform>();
		scene.Add(this);
	}
	public T AddComponent<T>() where T : Component, new() {
		components.Add(new T { gameObject = this });
		return (T)components[^1];
	}
	public Component GetComponent(string type) => components.Find(c => c.GetType().Name == type);
	public static GameObject[] FindGameObjectsWithTag(string tag) => scene.FindAll(g => g.tag == tag).ToArray();
}
public class Transform : Component {
	public Vector3 position;
	public Transform parent;
	Vector3 look = new(0, 0, 1);
	public Vector3 forward { get => look; set => look = value.normalized; }
	public Transform root => parent ? parent.root : this;
	public Vector3 right => new Vector3(look.z, 0, -look.x).normalized;
	public Vector3 up { get { var r = right; return new(look.y * r.z, look.z * r.x - look.x * r.z, -look.y * r.x); } }
	public Vector3 InverseTransformDirection(Vector3 direction) => new(Vector3.Dot(direction, right), Vector3.Dot(direction, up), Vector3.Dot(direction, look));
}
public class MonoBehaviour : Component {
	record invoke_repeat(string method, float rate) { public float wait; }
	List<invoke_repeat> repeats = new();
	bool started;
	public void InvokeRepeating(string methodName, float time, float repeatRate) => repeats.Add(new(methodName, repeatRate) { wait = time });
	/// <summary>
	/// GetMethod finds public methods only, so a private Start or Update never runs here, unlike
	/// Unity.
	/// </summary>
	void call(string method) => GetType().GetMethod(method)?.Invoke(this, null);
	public static void frame(float delta_time) {
		Time.deltaTime = delta_time;
		foreach (var b in GameObject.scene.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList()) {
			if (!b.started) {
				b.started = true;
				b.call("Start");
			}
			b.call("Update");
			foreach (var r in b.repeats) {
				if ((r.wait -= delta_time) <= 0) {
					r.wait += r.rate;
					b.call(r.method);
				}
			}
		}
	}
}
public class BoxCollider : Component {
	public Vector3 size = new(1, 1, 1);
}
public struct RaycastHit {
	public BoxCollider collider;
	public float distance;
}
public static class Physics {
	public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) {
		hitInfo = new() { distance = maxDistance };
		foreach (var box in GameObject.scene.SelectMany(g => g.components).OfType<BoxCollider>()) {
			float near = float.NegativeInfinity, far = maxDistance;
			for (var i = 0; i < 3; i++) {
				// Boxes are tested axis-aligned, ignoring which way their object faces, whereas
				// Unity's BoxCollider turns with its transform.
				float o = origin[i] - box.transform.position[i], h = box.size[i] / 2;
				float t1 = (-h - o) / direction[i], t2 = (h - o) / direction[i];
				near = MathF.Max(near, MathF.Min(t1, t2));
				far = MathF.Min(far, MathF.Max(t1, t2));
			}
			if (near >= 0 && near <= far && near < hitInfo.distance) {
				hitInfo = new() { collider = box, distance = near };
			}
		}
		return hitInfo.collider;
	}
}
public struct Vector2 {
	public float x, y;
	public Vector2(float x, float y) { this.x = x; this.y = y; }
	public static Vector2 operator *(Vector2 a, float d) => new(a.x * d, a.y * d);
	public static Vector2 Lerp(Vector2 a, Vector2 b, float t) => new(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
	public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta) {
		var d = Vector3.Distance(new(current.x, current.y, 0), new(target.x, target.y, 0));
		return d <= maxDistanceDelta ? target : Lerp(current, target, maxDistanceDelta / d);
	}
}
public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public float this[int i] => i == 0 ? x : i == 1 ? y : z;
	public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
	public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
	public Vector3 normalized { get { var m = MathF.Sqrt(Dot(this, this)); return m > 1e-5f ? this * (1 / m) : new(); } }
	public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
	public static float Distance(Vector3 a, Vector3 b) => MathF.Sqrt(Dot(a - b, a - b));
}
public static class Random {
	static System.Random random = new();
	public static float value => random.NextSingle();
	public static float Range(float min, float max) => min + value * (max - min);
	public static int Range(int min, int max) => random.Next(min, max);
}
public static class Time {
	public static float deltaTime;
}
public static class PlayerPrefs {
	/// <summary>
	/// Kept in memory only; Unity saves these between runs.
	/// </summary>
	static Dictionary<string, int> ints = new();
	public static int GetInt(string key) => ints.GetValueOrDefault(key);
	public static void SetInt(string key, int value) => ints[key] = value;
}
