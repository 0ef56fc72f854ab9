// Stand-in for the Unity engine's Resources and TextAsset: text files under <app dir>/Resources.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		string m_Text = "";

		internal TextAsset(string name, string text) { this.name = name; m_Text = text; }

		public string text { get { return m_Text; } }
	}

	public static class Resources
	{
		static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return null;
			int slash = path.LastIndexOf('/');
			string dir = Dir(slash < 0 ? "" : path.Substring(0, slash));
			if (dir == null) return null;
			string file = path.Substring(slash + 1);
			foreach (string f in Files(dir))
				if (string.Equals(Path.GetFileName(f), file, StringComparison.OrdinalIgnoreCase)) return Text(f, file);
			foreach (string f in Files(dir))
				if (string.Equals(Path.GetFileNameWithoutExtension(f), file, StringComparison.OrdinalIgnoreCase)) return Text(f, file);
			return null;
		}

		public static Object[] LoadAll(string path)
		{
			var list = new List<Object>();
			string dir = Dir(path);
			if (dir != null)
				foreach (string f in Files(dir)) list.Add(Text(f, Path.GetFileNameWithoutExtension(f)));
			return list.ToArray();
		}

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }

		static TextAsset Text(string file, string name) { return new TextAsset(name, File.ReadAllText(file)); }

		static string[] Files(string dir)
		{
			string[] files = Directory.GetFiles(dir);
			Array.Sort(files, StringComparer.Ordinal);
			return files;
		}

		// Resolves a folder under Resources, matching each part case-insensitively (Unity's paths are).
		static string Dir(string path)
		{
			string dir = Root;
			if (!Directory.Exists(dir)) return null;
			foreach (string part in path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string next = null;
				foreach (string d in Directory.GetDirectories(dir))
					if (string.Equals(Path.GetFileName(d), part, StringComparison.OrdinalIgnoreCase)) { next = d; break; }
				if (next == null) return null;
				dir = next;
			}
			return dir;
		}
	}
}
