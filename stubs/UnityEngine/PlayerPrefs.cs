// Stand-in for the Unity engine: PlayerPrefs, kept in a text file (Host.PrefsPath) that the next launch reads.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> data;
		static string path;

		// One line per key: kind (i, f, s), key and value, tab-separated.
		internal static Dictionary<string, object> Data
		{
			get
			{
				// Rereads the file whenever Host.PrefsPath changes, so values set but not saved
				// are lost; Unity keeps one store per company and product.
				if (data != null && path == Host.PrefsPath) return data;
				path = Host.PrefsPath;
				data = new Dictionary<string, object>();
				if (File.Exists(path))
					foreach (string[] p in File.ReadAllLines(path).Select(l => l.Split('\t')).Where(p => p.Length == 3))
						data[p[1]] = p[0] == "i" ? int.Parse(p[2], CultureInfo.InvariantCulture)
							: p[0] == "f" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)p[2];
				return data;
			}
		}

		public static void Save()
		{
			if (data == null) return;
			File.WriteAllLines(path, data.Select(kv =>
				(kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + kv.Key + "\t" +
				(kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : kv.Value is int i ? i.ToString(CultureInfo.InvariantCulture) : kv.Value)));
		}

		public static void SetInt(string key, int value) => Data[key] = value;
		public static void SetFloat(string key, float value) => Data[key] = value;
		public static void SetString(string key, string value) => Data[key] = value;
		public static int GetInt(string key, int defaultValue = 0) => Data.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0) => Data.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		public static bool HasKey(string key) => Data.ContainsKey(key);
	}
}
