// Stand-in for the Unity engine (UnityEngine): its values, static services, the built-in components
// that the game's scripts touch, and attributes. Plain data: no physics, rendering, sound or input.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		public float sqrMagnitude
		{
			get { return Dot(this, this); }
		}

		public float magnitude
		{
			get { return (float)Math.Sqrt(sqrMagnitude); }
		}

		public static float Dot(Vector3 a, Vector3 b)
		{
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public override string ToString()
		{
			return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public static Quaternion identity
		{
			get { return AngleAxis(0, Vector3.up); }
		}

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			float half = angle * (float)Math.PI / 360f, sin = (float)Math.Sin(half) / axis.magnitude;
			Quaternion q;
			q.x = axis.x * sin;
			q.y = axis.y * sin;
			q.z = axis.z * sin;
			q.w = (float)Math.Cos(half);
			return q;
		}

		// v + w t + q x t, with t = 2 q x v
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			float tx = 2 * (q.y * v.z - q.z * v.y), ty = 2 * (q.z * v.x - q.x * v.z), tz = 2 * (q.x * v.y - q.y * v.x);
			return new Vector3(v.x + q.w * tx + q.y * tz - q.z * ty, v.y + q.w * ty + q.z * tx - q.x * tz, v.z + q.w * tz + q.x * ty - q.y * tx);
		}
	}

	public struct Bounds
	{
		public Vector3 center;
	}

	public static class Mathf
	{
		public static float Clamp01(float value)
		{
			return Math.Max(0f, Math.Min(1f, value));
		}

		public static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * Clamp01(t);
		}

		public static float Floor(float f)
		{
			return (float)Math.Floor(f);
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public static class Application
	{
		// Set by the host: false while assets are authored, true once a scene plays.
		public static bool isPlaying { get; set; }
	}

	public static class Debug
	{
		/// <summary>
		/// A settable field starting true in this stub; in Unity isDebugBuild is a read-only
		/// property set by the build.
		/// </summary>
		public static bool isDebugBuild = true;

		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}
	}

	// In memory only.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		static T Get<T>(string key, T defaultValue)
		{
			object value;
			return values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
		}

		public static int GetInt(string key, int defaultValue)
		{
			return Get(key, defaultValue);
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}

		public static float GetFloat(string key, float defaultValue)
		{
			return Get(key, defaultValue);
		}

		public static void SetFloat(string key, float value)
		{
			values[key] = value;
		}

		public static void DeleteAll()
		{
			values.Clear();
		}
	}

	// The leaderboard and achievements service stand-in: keeps what was reported and answers true.
	public static class Social
	{
		public static readonly Dictionary<string, long> Scores = new Dictionary<string, long>();
		public static readonly Dictionary<string, double> Progress = new Dictionary<string, double>();

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Scores[board] = score;
			callback(true);
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Progress[achievementID] = progress;
			callback(true);
		}
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// Returns the first Camera found, whatever its tag, or null; Unity's Camera.main returns
		/// the first enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main
		{
			get
			{
				Object[] cameras = FindSceneObjectsOfType(typeof(Camera));
				return cameras.Length > 0 ? (Camera)cameras[0] : null;
			}
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
	}

	public class Collider : Component
	{
	}

	public class Collision
	{
		public Collision(Collider collider)
		{
			this.collider = collider;
		}

		public Collider collider { get; private set; }

		public GameObject gameObject
		{
			get { return collider.gameObject; }
		}
	}

	public class Renderer : Component
	{
		/// <summary>
		/// Only the center is filled, from the transform's position; Unity gives the world-space
		/// box around what is drawn, with its size.
		/// </summary>
		public Bounds bounds
		{
			get { return new Bounds { center = transform.position }; }
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		/// <summary>
		/// isPlaying stays true from then on here; in Unity it turns false once a system that does
		/// not loop has finished.
		/// </summary>
		public void Play()
		{
			isPlaying = true;
		}
	}

	public class AudioClip : Object
	{
	}

	public class AnimationClip : Object
	{
	}

	public enum AnimationBlendMode
	{
		Blend,
		Additive
	}

	public enum WrapMode
	{
		Default,
		Once,
		Loop,
		ClampForever
	}

	public class AnimationState
	{
		public AnimationState(AnimationClip clip)
		{
			this.clip = clip;
			name = clip.name;
		}

		public AnimationClip clip;
		public string name;
		public AnimationBlendMode blendMode;
		public bool enabled;
		public WrapMode wrapMode;
		public float normalizedTime, weight, speed = 1f;
		public int layer;

		public static implicit operator bool(AnimationState state)
		{
			return state != null;
		}
	}

	// One state per clip; time does not advance.
	public class Animation : Behaviour, IEnumerable
	{
		[SerializeField]
		AnimationClip[] clips = new AnimationClip[0];
		List<AnimationState> states;

		List<AnimationState> States
		{
			get { return states ?? (states = new List<AnimationState>(Array.ConvertAll(clips, c => new AnimationState(c)))); }
		}

		public AnimationState this[string name]
		{
			get { return States.Find(s => s.name == name); }
		}

		public IEnumerator GetEnumerator()
		{
			return States.ToArray().GetEnumerator();
		}

		public AnimationClip GetClip(string name)
		{
			AnimationState state = this[name];
			return state ? state.clip : null;
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			if (clip.name != newName)
				clip = new AnimationClip { name = newName };
			States.Add(new AnimationState(clip));
			clips = States.ConvertAll(s => s.clip).ToArray();
		}

		// Plays the state and stops the others on its layer.
		public bool Play(string animation)
		{
			AnimationState state = this[animation];
			if (!state)
				return false;
			foreach (AnimationState other in States)
				other.enabled &= other.layer != state.layer;
			state.enabled = true;
			return true;
		}

		public bool IsPlaying(string name)
		{
			AnimationState state = this[name];
			return state && state.enabled;
		}
	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		/// <summary>
		/// The type is ignored in this stub; in Unity adding the component also adds the required
		/// one.
		/// </summary>
		public RequireComponent(Type requiredComponent)
		{
		}
	}

	public class ContextMenu : Attribute
	{
		public ContextMenu(string itemName)
		{
		}
	}
}
