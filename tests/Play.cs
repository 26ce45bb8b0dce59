// Launches the example as a player would, each test on a fresh install: game statics back to their
// initial values (Unity starts each run with them), PlayerPrefs in a file of the test's own.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
	static readonly string prefs = Path.Combine(Path.GetTempPath(), "sniper_test_prefs.txt");

	// A fresh install, or (fresh = false) a second launch that keeps the PlayerPrefs file.
	public static void Launch(bool fresh = true)
	{
		foreach (Assembly a in new[] { typeof(main_menu_1).Assembly, typeof(FPSController).Assembly })
			foreach (Type t in a.GetTypes().Where(t => !t.ContainsGenericParameters))
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if (!f.IsLiteral && !f.IsInitOnly)
						f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
				if (t.TypeInitializer != null)
					t.TypeInitializer.Invoke(null, null);
			}
		if (fresh)
			File.Delete(prefs);
		else
			PlayerPrefs.Save();
		Host.PrefsPath = prefs;
		Game.Boot();
	}

	// Loads level "level" straight from the menu, as level_btn_pressed does.
	public static void Level(int level = 1)
	{
		Launch();
		Do("press menu level_btn_pressed " + level, "frames 40");
		Assert.Equal("1", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
	}

	public static string Do(params string[] commands)
	{
		return string.Join("\n", commands.Select(Game.Run));
	}

	public static T Get<T>(string name) where T : Component
	{
		return Host.Find(name).GetComponent<T>();
	}

	public static bool Active(string name)
	{
		return Host.Find(name).activeInHierarchy;
	}

	public static bool Logged(string text)
	{
		return Host.Log.Any(l => l.Contains(text));
	}
}
