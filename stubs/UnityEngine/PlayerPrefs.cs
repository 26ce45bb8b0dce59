// Stand-in for the Unity engine: PlayerPrefs, kept in a text file (Host.PrefsPath) that the next launch reads.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> data;
		static string path;
		static bool hooked;

		// One line per key: kind (i, f, s), key and value, tab-separated and escaped.
		internal static Dictionary<string, object> Data
		{
			get
			{
				if (data != null && path == Host.PrefsPath) return data;
				path = Host.PrefsPath;
				data = new Dictionary<string, object>();
				if (File.Exists(path))
					foreach (string[] p in File.ReadAllLines(path).Select(l => l.Split('\t')).Where(p => p.Length == 3))
						data[Un(p[1])] = p[0] == "i" ? int.Parse(p[2], CultureInfo.InvariantCulture)
							: p[0] == "f" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)Un(p[2]);
				if (!hooked)
				{
					hooked = true;
					AppDomain.CurrentDomain.ProcessExit += (s, e) => Save();
				}
				return data;
			}
		}

		static string Esc(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		static string Un(string s)
		{
			var b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && ++i < s.Length) c = s[i] == 't' ? '\t' : s[i] == 'n' ? '\n' : s[i] == 'r' ? '\r' : s[i];
				b.Append(c);
			}
			return b.ToString();
		}

		// A new run (Host.Reset) reads the file again, as Unity does when the game starts.
		internal static void Forget() => data = null;

		public static void Save()
		{
			if (data == null) return;
			File.WriteAllLines(path, data.Select(kv =>
				(kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + Esc(kv.Key) + "\t" +
				(kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : kv.Value is int i ? i.ToString(CultureInfo.InvariantCulture) : Esc((string)kv.Value))));
		}

		public static void SetInt(string key, int value) => Data[key] = value;
		public static void SetFloat(string key, float value) => Data[key] = value;
		public static void SetString(string key, string value) => Data[key] = value;
		public static int GetInt(string key, int defaultValue = 0) => Data.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0) => Data.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		public static string GetString(string key, string defaultValue = "") => Data.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		public static bool HasKey(string key) => Data.ContainsKey(key);
		public static void DeleteKey(string key) => Data.Remove(key);
		public static void DeleteAll() => Data.Clear();
	}
}
