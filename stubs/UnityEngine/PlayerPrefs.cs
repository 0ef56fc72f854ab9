// Stand-in for the Unity engine's PlayerPrefs: a key/value store kept in memory, loaded from and saved to the JSON file FilePath names.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, string> s_Data = new Dictionary<string, string>();
		static string s_FilePath;

		public static string FilePath
		{
			get { return s_FilePath; }
			set
			{
				s_FilePath = value;
				s_Data = new Dictionary<string, string>();
				if (value != null && File.Exists(value)) Read(File.ReadAllText(value));
			}
		}

		public static string[] AllKeys
		{
			get
			{
				var keys = new List<string>(s_Data.Keys);
				keys.Sort(System.StringComparer.Ordinal);
				return keys.ToArray();
			}
		}

		// File format: {"strings": {key: "s"}}.
		static void Read(string json)
		{
			if (json.Trim().Length == 0) return;
			foreach (JsonProperty section in JsonDocument.Parse(json).RootElement.EnumerateObject())
				foreach (JsonProperty p in section.Value.EnumerateObject()) s_Data[p.Name] = p.Value.GetString();
		}

		public static void Save()
		{
			if (s_FilePath == null) return;
			var file = new { strings = new SortedDictionary<string, string>(s_Data, System.StringComparer.Ordinal) };
			File.WriteAllText(s_FilePath, JsonSerializer.Serialize(file, new JsonSerializerOptions { WriteIndented = true, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
		}

		internal static void Reset() { s_FilePath = null; s_Data = new Dictionary<string, string>(); }

		public static bool HasKey(string key) { return s_Data.ContainsKey(key); }
		public static void DeleteKey(string key) { s_Data.Remove(key); }

		public static void SetString(string key, string value) { s_Data[key] = value; }

		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return s_Data.TryGetValue(key, out string v) && v != null ? v : defaultValue; }
	}
}
