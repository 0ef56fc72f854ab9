// Stand-in for the Unity engine's WWW and WWWForm: no network; a URL is answered on the next frame by a handler registered for its prefix, else error "offline".
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly Dictionary<string, string> fields = new Dictionary<string, string>();

		public void AddField(string fieldName, string value) { fields[fieldName] = value; }
	}

	public class WWW : IDisposable
	{
		static readonly List<KeyValuePair<string, Func<string, Dictionary<string, string>, string>>> s_Handlers = new List<KeyValuePair<string, Func<string, Dictionary<string, string>, string>>>();
		static readonly List<WWW> s_Pending = new List<WWW>();

		readonly Dictionary<string, string> m_Fields;
		readonly int m_Frame;
		Texture2D m_Texture;

		internal string url { get; private set; }
		internal bool isDone { get; private set; }
		public string error { get; private set; }
		public string text { get; private set; }

		public WWW(string url) : this(url, null) { }

		public WWW(string url, WWWForm form)
		{
			this.url = url;
			m_Fields = form == null ? null : new Dictionary<string, string>(form.fields);
			m_Frame = Time.frameCount;
			text = "";
			s_Pending.Add(this);
		}

		public Texture2D texture
		{
			get
			{
				if (!isDone || error != null) return null;
				return m_Texture ?? (m_Texture = new Texture2D(50, 50, TextureFormat.ARGB32, false));
			}
		}

		public void Dispose() { }

		public static void AddHandler(string urlPrefix, Func<string, Dictionary<string, string>, string> handler)
		{
			s_Handlers.Add(new KeyValuePair<string, Func<string, Dictionary<string, string>, string>>(urlPrefix, handler));
		}

		public static void ClearHandlers() { s_Handlers.Clear(); }

		internal static void Reset() { s_Handlers.Clear(); s_Pending.Clear(); }

		// Answers the requests made before the current frame.
		internal static void Advance()
		{
			foreach (WWW w in s_Pending.ToArray())
			{
				if (w.m_Frame >= Time.frameCount) continue;
				s_Pending.Remove(w);
				w.Answer();
			}
		}

		void Answer()
		{
			Func<string, Dictionary<string, string>, string> handler = null;
			int best = -1;
			foreach (var h in s_Handlers)
				if (url.StartsWith(h.Key, StringComparison.Ordinal) && h.Key.Length > best) { handler = h.Value; best = h.Key.Length; }
			if (handler == null) error = "offline";
			else
			{
				try
				{
					string answer = handler(url, m_Fields ?? new Dictionary<string, string>());
					if (answer == null) error = "404 Not Found";
					else text = answer;
				}
				catch (Exception e) { error = e.Message; }
			}
			isDone = true;
		}
	}
}
