// Launches the example as a player would, each test on a fresh install: game statics back to their
// initial values (Unity starts each run with them), PlayerPrefs in a file of the test run's own.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
	static readonly string prefs = Path.Combine(Path.GetTempPath(), "sniper_prefs_" + Environment.ProcessId + ".txt");
	static Dictionary<FieldInfo, object> initial;

	// A fresh install, or (fresh = false) a second launch that keeps the PlayerPrefs file.
	public static void Launch(bool fresh = true)
	{
		if (initial == null)
			initial = Statics().ToDictionary(f => f, f => f.GetValue(null));
		foreach (KeyValuePair<FieldInfo, object> s in initial)
			s.Key.SetValue(null, s.Value is IList && !(s.Value is Array) ? Activator.CreateInstance(s.Value.GetType()) : s.Value);
		if (fresh)
			File.Delete(prefs);
		else
			PlayerPrefs.Save();
		Host.PrefsPath = prefs;
		Game.Boot();
	}

	// The statics of the game and of the stand-ins, read before any game code runs: their initial values.
	static IEnumerable<FieldInfo> Statics()
	{
		return new[] { typeof(main_menu_1).Assembly, typeof(FPSController).Assembly }
			.SelectMany(a => a.GetTypes()).Where(t => !t.ContainsGenericParameters)
			.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			.Where(f => !f.IsLiteral && !f.IsInitOnly);
	}

	// Loads level "level" straight from the menu, as level_btn_pressed does, with weapon `weapon` (1 sniper,
	// 2 machine gun, 3 rocket launcher).
	public static void Level(int level = 1, int weapon = 1)
	{
		Launch();
		PlayerPrefs.SetInt("weapon_sel_1", weapon);
		Do("press menu level_btn_pressed " + level, "frames 40");
		Assert.Equal("1", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
	}

	// Level `level` with weapon `weapon`, then on to the first sniping spot: the first person stands at spot_1
	// with the gun started.
	public static void Spot(int level = 1, int weapon = 1)
	{
		Level(level, weapon);
		Until(() => Active("first_person"));
		Do("frames 1");
	}

	// Runs frames until done holds, at most `frames` of them.
	public static void Until(Func<bool> done, int frames = 900)
	{
		for (int i = 0; i < frames && !done(); i++)
			Do("frames 1");
		Assert.True(done());
	}

	// Aims gun_1 at each target in turn, shoots, and waits for the bolt and reload.
	public static void Shoot(params string[] targets)
	{
		foreach (string t in targets)
			Do("aim " + t, "press gun_1 Shoot", "frames 100");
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

	public static string Text(string name)
	{
		return Get<UnityEngine.UI.Text>(name).text;
	}

	// The active objects of that name.
	public static GameObject[] All(string name)
	{
		return ((GameObject[])UnityEngine.Object.FindObjectsOfType(typeof(GameObject))).Where(g => g.name == name).ToArray();
	}

	// The job ran clean: no script threw and no message went without a receiver.
	public static void Clean()
	{
		Assert.DoesNotContain(Host.Log, l => l.Contains("Exception") || l.Contains("has no receiver"));
	}

	public static bool Logged(string text)
	{
		return Host.Log.Any(l => l.Contains(text));
	}
}
