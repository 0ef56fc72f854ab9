// Stand-in for the Unity engine's player loop: object registry, lifetime calls, messages, frames, scene loading (the host drives it).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static TextWriter Log = Console.Out;
		public static bool QuitRequested;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static int hold;
		static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
		static readonly List<Object> s_Destroy = new List<Object>();
		static readonly List<KeyValuePair<string, bool>> s_Loads = new List<KeyValuePair<string, bool>>();
		static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();

		public static void RegisterScene(string name, Action build) { s_Scenes[name] = build; }

		public static void MakePrefab(GameObject go)
		{
			go.assetRoot = true;
			go.transform.SetParent(null, false);
		}

		// Runs action in building mode: no Awake/OnEnable until it returns, then every active new object wakes.
		public static void Build(Action action)
		{
			hold++;
			try { action(); }
			finally { hold--; }
			if (hold == 0) WakeAll();
		}

		public static List<GameObject> Roots
		{
			get
			{
				var list = new List<GameObject>();
				foreach (GameObject go in objects)
					if (!go.destroyed && !go.isAsset && go.transform.parent == null) list.Add(go);
				return list;
			}
		}

		public static GameObject Find(string path)
		{
			string[] parts = path.Split(new[] { '/' }, 2);
			foreach (GameObject go in Roots)
			{
				if (go.name != parts[0]) continue;
				if (parts.Length == 1) return go;
				Transform t = go.transform.Find(parts[1]);
				if (t != null) return t.gameObject;
			}
			return null;
		}

		public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }

		public static void Frame()
		{
			Time.Advance();
			Input.Advance();
			WWW.Advance();
			RunStarts();
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (mb.started && mb.live && !mb.destroyed) Call(mb, "Update");
			Coroutine.Resume(false);
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (mb.started && mb.live && !mb.destroyed) Call(mb, "LateUpdate");
			Coroutine.Resume(true);
			DestroyPending();
			while (s_Loads.Count > 0)
			{
				var load = s_Loads[0];
				s_Loads.RemoveAt(0);
				ApplyLoad(load.Key, load.Value);
				DestroyPending();
			}
		}

		static void RunStarts()
		{
			while (true)
			{
				var due = behaviours.FindAll(mb => !mb.started && mb.live);
				if (due.Count == 0) return;
				foreach (MonoBehaviour mb in due)
				{
					if (mb.started || !mb.live || mb.destroyed) continue;
					mb.started = true;
					if (Call(mb, "Start") is IEnumerator routine) mb.StartCoroutine(routine);
				}
			}
		}

		internal static void QueueLoad(string name, bool additive)
		{
			if (!s_Scenes.ContainsKey(name))
			{
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			s_Loads.Add(new KeyValuePair<string, bool>(name, additive));
		}

		static void ApplyLoad(string name, bool additive)
		{
			if (!additive)
			{
				foreach (GameObject go in Roots)
					if (!go.dontDestroy && !go.destroyed) DestroyNow(go);
				Application.s_LoadedLevelName = name;
			}
			Build(s_Scenes[name]);
		}

		static void WakeAll()
		{
			foreach (MonoBehaviour mb in behaviours.ToArray()) Sync(mb);
		}

		// Brings one behaviour's lifetime state in line with its object: Awake on first activity, OnEnable/OnDisable on changes.
		internal static void Sync(MonoBehaviour mb)
		{
			GameObject go = mb.gameObject;
			if (mb.destroyed || go.isAsset) return;
			if (!mb.awoken)
			{
				if (hold > 0 || !go.activeInHierarchy) return;
				mb.awoken = true;
				Call(mb, "Awake");
				if (mb.destroyed) return;
			}
			bool should = go.activeInHierarchy && mb.enabled;
			if (should && !mb.live) { mb.live = true; Call(mb, "OnEnable"); }
			else if (!should && mb.live) { mb.live = false; Call(mb, "OnDisable"); }
		}

		internal static void SyncTree(GameObject go)
		{
			if (go.destroyed || go.isAsset) return;
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour mb)) continue;
				Sync(mb);
				if (!go.activeInHierarchy && mb.routines.Count > 0) mb.StopAllCoroutines();
			}
			foreach (Transform t in go.transform.children.ToArray()) SyncTree(t.gameObject);
		}

		internal static void QueueDestroy(Object obj) { s_Destroy.Add(obj); }

		static void DestroyPending()
		{
			while (s_Destroy.Count > 0)
			{
				Object o = s_Destroy[0];
				s_Destroy.RemoveAt(0);
				DestroyNow(o);
			}
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				Disable(go);
				Kill(go);
				Transform p = go.transform.parent;
				if (p != null) p.children.Remove(go.transform);
			}
			else if (obj is Transform)
				Debug.LogError("Can't destroy Transform component of '" + obj.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
			else if (obj is Component c)
			{
				KillComponent(c);
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		static void Disable(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb && mb.live) { mb.live = false; Call(mb, "OnDisable"); }
			foreach (Transform t in go.transform.children.ToArray()) Disable(t.gameObject);
		}

		static void Kill(GameObject go)
		{
			foreach (Component c in go.components.ToArray()) KillComponent(c);
			go.destroyed = true;
			objects.Remove(go);
			foreach (Transform t in go.transform.children.ToArray()) Kill(t.gameObject);
		}

		static void KillComponent(Component c)
		{
			if (c is MonoBehaviour mb)
			{
				if (mb.live) { mb.live = false; Call(mb, "OnDisable"); }
				mb.StopAllCoroutines();
				if (mb.awoken) Call(mb, "OnDestroy");
				mb.StopAllCoroutines();
				behaviours.Remove(mb);
			}
			c.destroyed = true;
		}

		// Finds an instance method by name on t or its base types (private ones too) that takes 0 parameters, or 1 when an argument is given.
		internal static MethodInfo FindMethod(Type t, string name, bool hasArg, object arg)
		{
			MethodInfo none = null;
			for (; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 0) { if (!hasArg) return m; none = none ?? m; }
					else if (ps.Length == 1 && hasArg && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg))) return m;
				}
			}
			return none;
		}

		static object Call(MonoBehaviour mb, string name)
		{
			string key = mb.GetType().FullName + ":" + name;
			if (!s_Methods.TryGetValue(key, out MethodInfo m)) s_Methods[key] = m = FindMethod(mb.GetType(), name, false, null);
			return m == null ? null : Invoke(mb, m, null);
		}

		internal static object Invoke(object target, MethodInfo m, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { LogException(e.InnerException); return null; }
		}

		internal static void LogException(Exception e)
		{
			string where = e.StackTrace == null ? "" : " " + e.StackTrace.Split('\n')[0].Trim();
			Debug.LogError(e.GetType().Name + ": " + e.Message + where);
		}

		// SendMessage/BroadcastMessage: every MonoBehaviour on active objects whose method matches; IEnumerator results start as coroutines.
		internal static void Send(GameObject go, string name, bool hasArg, object arg, SendMessageOptions options, bool broadcast)
		{
			int received = SendTo(go, name, hasArg, arg, broadcast);
			if (received == 0 && options == SendMessageOptions.RequireReceiver)
				Debug.LogError((broadcast ? "BroadcastMessage " : "SendMessage ") + name + " has no receiver!");
		}

		static int SendTo(GameObject go, string name, bool hasArg, object arg, bool broadcast)
		{
			if (go.destroyed || !go.activeInHierarchy) return 0;
			int received = 0;
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
				MethodInfo m = FindMethod(mb.GetType(), name, hasArg, arg);
				if (m == null) continue;
				received++;
				object r = Invoke(mb, m, m.GetParameters().Length == 1 ? new[] { arg } : null);
				if (r is IEnumerator routine) mb.StartCoroutine(routine);
			}
			if (broadcast)
				foreach (Transform t in go.transform.children.ToArray()) received += SendTo(t.gameObject, name, hasArg, arg, true);
			return received;
		}

		public static void Reset()
		{
			// Dropped objects compare equal to null, as destroyed ones do (no OnDestroy: the old world is gone, not torn down).
			foreach (GameObject go in objects)
			{
				foreach (Component c in go.components) c.destroyed = true;
				go.destroyed = true;
			}
			objects.Clear();
			behaviours.Clear();
			s_Scenes.Clear();
			s_Destroy.Clear();
			s_Loads.Clear();
			Coroutine.all.Clear();
			hold = 0;
			QuitRequested = false;
			Application.s_LoadedLevelName = "";
			Time.Reset();
			Input.Reset();
			WWW.Reset();
			PlayerPrefs.Reset();
			Screen.width = 960;
			Screen.height = 640;
			Random.Reset();
		}
	}
}
