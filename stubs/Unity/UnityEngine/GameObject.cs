// Stand-in for UnityEngine (Unity engine): GameObject, with its components, active state, tag and
// layer, lookups by path and tag, and SendMessage/BroadcastMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		Transform ownTransform;
		bool active = true;
		internal bool isPrefab;
		internal bool dontDestroyOnLoad;
		/// <summary>
		/// layer is a plain field with no range check here; Unity's layer setter rejects values
		/// outside 0 to 31 with an error.
		/// </summary>
		public int layer;
		string ownTag = "Untagged";

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, false)
		{
		}

		public GameObject(string name, params Type[] components) : this(name, false)
		{
			foreach (Type t in components)
				AddComponent(t);
		}

		internal GameObject(string name, bool rectTransform)
		{
			this.name = name;
			ownTransform = rectTransform ? new RectTransform() : new Transform();
			Attach(ownTransform);
			EngineHost.Register(this);
		}

		public Transform transform
		{
			get { return ownTransform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public string tag
		{
			get { return ownTag; }
			// Any string is stored as the tag in this stub, while Unity throws a UnityException
			// when the tag is not defined in the tag manager.
			set { ownTag = value; }
		}

		public bool CompareTag(string tag)
		{
			// A tag that is not defined only gives false here; Unity also logs an error for it.
			return ownTag == tag;
		}

		public bool activeSelf
		{
			get { return active; }
		}

		public bool activeInHierarchy
		{
			get
			{
				if (!active || destroyed)
					return false;
				Transform parent = ownTransform.parent;
				return parent == null ? !isPrefab : parent.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (value == active)
				return;
			bool before = activeInHierarchy;
			active = value;
			EngineHost.ActiveChanged(this, before);
		}

		internal void SetActiveQuietly(bool value)
		{
			active = value;
		}

		internal void Attach(Component c)
		{
			c.attachedTo = this;
			components.Add(c);
			if (c is Collider2D)
				Physics2D.Register((Collider2D)c);
			if (c is RectTransform && ownTransform != null && ownTransform != c)
			{
				RectTransform rt = (RectTransform)c;
				rt.TakeOver(ownTransform);
				components.Remove(ownTransform);
				ownTransform = rt;
			}
		}

		public Component AddComponent(Type componentType)
		{
			if (componentType == typeof(Transform))
				return ownTransform;
			if (componentType == typeof(RectTransform) && ownTransform is RectTransform)
				return ownTransform;
			Component c = (Component)Activator.CreateInstance(componentType, true);
			Attach(c);
			EngineHost.Added(c);
			return c;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType(c))
					return c;
			return null;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in components)
				if (!c.destroyed && c.GetType().Name == type)
					return c;
			return null;
		}

		public Component[] GetComponents(Type type)
		{
			List<Component> found = new List<Component>();
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType(c))
					found.Add(c);
			return found.ToArray();
		}

		public Component GetComponentInChildren(Type type)
		{
			Component[] all = GetComponentsInChildren(type, false);
			return all.Length > 0 ? all[0] : null;
		}

		public T GetComponentInChildren<T>()
		{
			return (T)(object)GetComponentInChildren(typeof(T));
		}

		public Component[] GetComponentsInChildren(Type type)
		{
			return GetComponentsInChildren(type, false);
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> found = new List<Component>();
			CollectInChildren(type, includeInactive, found);
			return found.ToArray();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			Component[] all = GetComponentsInChildren(typeof(T), includeInactive);
			T[] typed = new T[all.Length];
			for (int i = 0; i < all.Length; i++)
				typed[i] = (T)(object)all[i];
			return typed;
		}

		void CollectInChildren(Type type, bool includeInactive, List<Component> found)
		{
			if (!includeInactive && !activeInHierarchy)
				return;
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType(c))
					found.Add(c);
			foreach (Transform child in ownTransform.children)
				child.gameObject.CollectInChildren(type, includeInactive, found);
		}

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!activeInHierarchy)
				return;
			bool received = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && !c.destroyed)
					received |= Messages.Send(c, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void BroadcastMessage(string methodName)
		{
			BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void BroadcastMessage(string methodName, object parameter)
		{
			BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver);
		}

		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			Component[] all = GetComponentsInChildren(typeof(MonoBehaviour), false);
			bool received = false;
			foreach (Component c in all)
				received |= Messages.Send(c, methodName, parameter);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			if (name.StartsWith("/"))
			{
				string[] parts = name.Substring(1).Split(new char[] { '/' }, 2);
				foreach (GameObject go in EngineHost.Objects())
					if (go.ownTransform.parent == null && go.name == parts[0] && go.activeInHierarchy)
					{
						if (parts.Length == 1)
							return go;
						Transform t = go.ownTransform.Find(parts[1]);
						if (t != null && t.gameObject.activeInHierarchy)
							return t.gameObject;
					}
				return null;
			}
			string[] path = name.Split(new char[] { '/' }, 2);
			foreach (GameObject go in EngineHost.Objects())
			{
				if (go.name != path[0] || !go.activeInHierarchy)
					continue;
				if (path.Length == 1)
					return go;
				Transform t = go.ownTransform.Find(path[1]);
				if (t != null && t.gameObject.activeInHierarchy)
					return t.gameObject;
			}
			return null;
		}

		public static GameObject FindWithTag(string tag)
		{
			// A tag that is not defined just gives null in this stub, unlike Unity, which throws a
			// UnityException.
			foreach (GameObject go in EngineHost.Objects())
				if (go.ownTag == tag && go.activeInHierarchy)
					return go;
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return FindWithTag(tag);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// A tag that is not defined gives an empty array here, where Unity throws a
			// UnityException.
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in EngineHost.Objects())
				if (go.ownTag == tag && go.activeInHierarchy)
					found.Add(go);
			return found.ToArray();
		}
	}
}
