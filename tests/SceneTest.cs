using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as the start does, from a known state: the game's, the stand-ins'
/// and the start's statics go back to their values from before the first test, and the saved
/// preferences go to a file of the test's own. What the speaker stand-in prints is kept.
/// </summary>
public abstract class SceneTest : IDisposable
{
	static readonly List<KeyValuePair<FieldInfo, object>> initial = Snapshot();
	readonly string sPrefsPath = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	static List<KeyValuePair<FieldInfo, object>> Snapshot()
	{
		List<KeyValuePair<FieldInfo, object>> fields = new List<KeyValuePair<FieldInfo, object>>();
		foreach (Assembly assembly in new[] { typeof(GameData).Assembly, typeof(PlayerLoop).Assembly, typeof(Host).Assembly })
			foreach (Type type in assembly.GetTypes())
				if (!type.ContainsGenericParameters)
					foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!field.IsLiteral && !field.IsInitOnly)
							fields.Add(new KeyValuePair<FieldInfo, object>(field, Fresh(field.GetValue(null))));
		return fields;
	}

	// Arrays are copied; any other object (a list, a dictionary) starts empty, as it did.
	static object Fresh(object value)
	{
		if (value is System.Array) return ((System.Array)value).Clone();
		if (value == null || value is string || value.GetType().IsValueType) return value;
		return Activator.CreateInstance(value.GetType());
	}

	protected SceneTest()
	{
		Console.SetOut(output);
		Start();
	}

	/// <summary>
	/// Starts the game anew, keeping only what was saved in the preferences.
	/// </summary>
	protected void Start()
	{
		foreach (KeyValuePair<FieldInfo, object> field in initial) field.Key.SetValue(null, Fresh(field.Value));
		PlayerPrefs.path = sPrefsPath;
		Host.BuildScene();
		Host.Settle();
	}

	public void Dispose()
	{
		Console.SetOut(console);
		File.Delete(sPrefsPath);
	}

	protected static void Run(params string[] commands)
	{
		foreach (string command in commands) Host.Run(command);
	}

	// The clips the speaker stand-in started since the last call.
	protected string[] Sounds()
	{
		string[] sounds = output.ToString().Split('\n').Where(l => l.StartsWith("sound: ")).Select(l => l.Substring(7, l.IndexOf(" (") - 7)).ToArray();
		output.GetStringBuilder().Clear();
		return sounds;
	}

	// The grid cell of the tile in column tc and row tr of the levels' tile maps (both from 1).
	protected static int Tile(int tc, int tr) { return 2 * tr * GameData.nSize + 2 * tc; }

	protected static T Scene<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
}
