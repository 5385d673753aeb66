// Stand-in for the Unity engine (UnityEngine): time, screen, input, saved preferences, camera,
// sound, textures and meshes, with only the members the game and its start call. The input is fed
// by the start; the speaker's stand-in prints each clip that starts; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float time;
		public static float deltaTime = 0.02f;
		public static float timeScale = 1;
	}

	public static class Screen
	{
		public static int width = 960;
		public static int height = 640;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public float deltaTime;
		public TouchPhase phase;
	}

	/// <summary>
	/// This frame's input, as the start feeds it: buttons held down for the frame and the touches.
	/// It is cleared when the frame ends.
	/// </summary>
	public static class Input
	{
		static HashSet<string> buttonsDown = new HashSet<string>();
		static List<Touch> touchList = new List<Touch>();
		public static Vector3 mousePosition;

		public static void PressButton(string buttonName) { buttonsDown.Add(buttonName); }

		public static void AddTouch(Touch touch) { touchList.Add(touch); }

		internal static void EndFrame()
		{
			buttonsDown.Clear();
			touchList.Clear();
		}

		public static bool GetButtonDown(string buttonName) { return buttonsDown.Contains(buttonName); }

		public static bool GetMouseButtonDown(int button) { return buttonsDown.Contains("mouse " + button); }

		public static int touchCount { get { return touchList.Count; } }

		public static Touch[] touches { get { return touchList.ToArray(); } }

		public static Touch GetTouch(int index) { return touchList[index]; }
	}

	/// <summary>
	/// Saved preferences, kept in a text file (one "key TAB value" a line) so that a later start
	/// sees them. The file is read on first use of a path and written at each change.
	/// </summary>
	public static class PlayerPrefs
	{
		public static string path = "PlayerPrefs.txt";
		static string sLoadedPath;
		static Dictionary<string, string> values = new Dictionary<string, string>();

		static Dictionary<string, string> Values
		{
			get
			{
				if (sLoadedPath != path)
				{
					sLoadedPath = path;
					values.Clear();
					if (File.Exists(path))
						foreach (string line in File.ReadAllLines(path))
						{
							int nTab = line.IndexOf('\t');
							if (nTab > 0) values[line.Substring(0, nTab)] = line.Substring(nTab + 1);
						}
				}
				return values;
			}
		}

		static void Set(string key, string value)
		{
			Values[key] = value;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in values) lines.Add(pair.Key + "\t" + pair.Value);
			File.WriteAllLines(path, lines);
		}

		public static int GetInt(string key)
		{
			string value;
			int n;
			return Values.TryGetValue(key, out value) && int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out n) ? n : 0;
		}

		public static float GetFloat(string key)
		{
			string value;
			float f;
			return Values.TryGetValue(key, out value) && float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : 0;
		}

		public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }

		public static void SetFloat(string key, float value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
	}

	/// <summary>
	/// The player's log goes to standard error, apart from what the start shows.
	/// </summary>
	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go ? go.GetComponent<Camera>() : null;
			}
		}

		/// <summary>
		/// A ray straight into the scene from the screen point, in world units of this orthographic
		/// camera.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			float fUnitsPerPixel = 2 * orthographicSize / Screen.height;
			Ray ray = new Ray();
			ray.origin = transform.position + new Vector3((position.x - Screen.width / 2f) * fUnitsPerPixel, (position.y - Screen.height / 2f) * fUnitsPerPixel, 0);
			ray.direction = new Vector3(0, 0, 1);
			return ray;
		}
	}

	/// <summary>
	/// There is no physics here: a ray hits nothing.
	/// </summary>
	public class Collider : Component
	{
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			return false;
		}
	}

	public class AudioClip : Object
	{
		public float length;

		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	/// <summary>
	/// Plays clips on the speaker's stand-in: each clip that starts is printed with the volume.
	/// A clip that isn't looping stops playing once its length has passed.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		bool bPlaying;
		float fStartTime;

		public bool isPlaying { get { return bPlaying && clip && (loop || Time.time - fStartTime < clip.length); } }

		static void Sound(AudioClip clip, float volume)
		{
			if (clip) Console.WriteLine("sound: " + clip.name + " (volume " + volume.ToString(CultureInfo.InvariantCulture) + ")");
		}

		public void Play()
		{
			bPlaying = true;
			fStartTime = Time.time;
			Sound(clip, volume);
		}

		public void Stop() { bPlaying = false; }

		public void PlayOneShot(AudioClip oneShot) { Sound(oneShot, volume); }
	}

	public class GUITexture : Behaviour
	{
		public bool enabled = true;
		public Rect pixelInset;
	}

	public class Material : Object
	{
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public class Mesh : Object
	{
		public Vector3[] vertices;
		public int[] triangles;
		public Vector2[] uv;
		public Bounds bounds;
		public int subMeshCount = 1;
		int[][] subMeshes = new int[1][];

		public void RecalculateBounds()
		{
			if (vertices == null || vertices.Length == 0) return;
			Vector3 min = vertices[0];
			Vector3 max = vertices[0];
			foreach (Vector3 v in vertices)
			{
				min = new Vector3(Math.Min(min.x, v.x), Math.Min(min.y, v.y), Math.Min(min.z, v.z));
				max = new Vector3(Math.Max(max.x, v.x), Math.Max(max.y, v.y), Math.Max(max.z, v.z));
			}
			bounds.SetMinMax(min, max);
		}

		public void SetTriangles(int[] newTriangles, int subMesh)
		{
			if (subMeshes.Length < subMeshCount) Array.Resize(ref subMeshes, subMeshCount);
			subMeshes[subMesh] = newTriangles;
		}
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class MeshRenderer : Component
	{
		// As in the engine, reading the array gives a copy: a changed slot holds once it is set back.
		Material[] aMaterials = new Material[0];
		public Material[] materials { get { return (Material[])aMaterials.Clone(); } set { aMaterials = (Material[])value.Clone(); } }
		public Bounds bounds;
	}

	/// <summary>
	/// The game ships no assets here: every load is a blank placeholder of the asked type.
	/// </summary>
	public static class Resources
	{
		public static Object Load(string path, Type systemTypeInstance)
		{
			Object asset = (Object)Activator.CreateInstance(systemTypeInstance);
			asset.name = path;
			return asset;
		}
	}
}
