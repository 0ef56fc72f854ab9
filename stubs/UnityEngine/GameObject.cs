// Stand-in for the Unity engine's GameObject: components, active flags, tags, messages and lookups.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		internal bool assetRoot;
		internal bool dontDestroy;
		Transform m_Transform;

		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
			m_Transform = (Transform)AddComponentInternal(typeof(Transform), false);
		}

		// A prefab asset is a hierarchy that Engine.MakePrefab took out of the scene.
		internal bool isAsset { get { return m_Transform.root.gameObject.assetRoot; } }

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return activeSelfFlag; } }
		public bool activeInHierarchy { get { return activeSelfFlag && (m_Transform.parent == null || m_Transform.parent.gameObject.activeInHierarchy); } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			if (activeSelfFlag == value) return;
			activeSelfFlag = value;
			Engine.SyncTree(this);
		}

		public void SetActiveRecursively(bool state)
		{
			SetFlags(this, state);
			Engine.SyncTree(this);
		}

		static void SetFlags(GameObject go, bool state)
		{
			go.activeSelfFlag = state;
			foreach (Transform c in go.transform.children) SetFlags(c.gameObject, state);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType) { return AddComponentInternal(componentType, true); }

		internal Component AddComponentInternal(Type type, bool sync)
		{
			if (sync)
				foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
					if (GetComponent(req.m_Type) == null) AddComponentInternal(req.m_Type, true);
			var c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			if (c is MonoBehaviour mb)
			{
				Engine.behaviours.Add(mb);
				if (sync) Engine.Sync(mb);
			}
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public T GetComponentInChildren<T>() where T : Component
		{
			var list = new List<T>();
			Collect(this, list, false, true);
			return list.Count > 0 ? list[0] : null;
		}

		public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			var list = new List<T>();
			Collect(this, list, includeInactive, false);
			return list.ToArray();
		}

		static bool Collect<T>(GameObject go, List<T> list, bool includeInactive, bool first) where T : Component
		{
			if (!includeInactive && !go.activeInHierarchy) return false;
			foreach (Component c in go.components)
			{
				if (c is T t && !c.destroyed)
				{
					list.Add(t);
					if (first) return true;
				}
			}
			foreach (Transform child in go.transform.children)
				if (Collect(child.gameObject, list, includeInactive, first)) return true;
			return false;
		}

		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public void SendMessage(string methodName) { Engine.Send(this, methodName, false, null, SendMessageOptions.RequireReceiver, false); }
		public void SendMessage(string methodName, object value) { Engine.Send(this, methodName, true, value, SendMessageOptions.RequireReceiver, false); }
		public void SendMessage(string methodName, SendMessageOptions options) { Engine.Send(this, methodName, false, null, options, false); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Engine.Send(this, methodName, true, value, options, false); }
		public void BroadcastMessage(string methodName) { Engine.Send(this, methodName, false, null, SendMessageOptions.RequireReceiver, true); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { Engine.Send(this, methodName, false, null, options, true); }

		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in Engine.objects.ToArray())
				if (go.tag == tag && !go.destroyed && !go.isAsset && go.activeInHierarchy) return go;
			return null;
		}
	}
}
