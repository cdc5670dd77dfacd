// Stand-in for UnityEngine (Unity engine): Component, Behaviour and MonoBehaviour. MonoBehaviour
// declares none of Unity's messages (Awake, Start, Update, ...): they are found by name, as Unity does.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Component reaches its GameObject through attachedTo and forwards tag checks, component
	/// lookups and messages to it. Behaviour adds an enabled flag that reports each actual change
	/// to EngineHost. MonoBehaviour passes Invoke scheduling, cancelling and queries to EngineHost,
	/// and print writes through Debug.Log.
	/// </summary>
	public class Component : Object
	{
		internal GameObject attachedTo;
		internal bool awoken;
		internal bool started;

		public GameObject gameObject
		{
			get { return attachedTo; }
		}

		public Transform transform
		{
			get { return attachedTo == null ? null : attachedTo.transform; }
		}

		public override string name
		{
			get { return attachedTo == null ? base.name : attachedTo.name; }
			set
			{
				if (attachedTo == null)
					base.name = value;
				else
					attachedTo.name = value;
			}
		}

		public string tag
		{
			get { return attachedTo.tag; }
			set { attachedTo.tag = value; }
		}

		public bool CompareTag(string tag)
		{
			return attachedTo.CompareTag(tag);
		}

		public Component GetComponent(Type type)
		{
			return attachedTo.GetComponent(type);
		}

		public T GetComponent<T>()
		{
			return attachedTo.GetComponent<T>();
		}

		public Component GetComponent(string type)
		{
			return attachedTo.GetComponent(type);
		}

		public Component[] GetComponents(Type type)
		{
			return attachedTo.GetComponents(type);
		}

		public Component GetComponentInChildren(Type type)
		{
			return attachedTo.GetComponentInChildren(type);
		}

		public T GetComponentInChildren<T>()
		{
			return attachedTo.GetComponentInChildren<T>();
		}

		public Component[] GetComponentsInChildren(Type type)
		{
			return attachedTo.GetComponentsInChildren(type, false);
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			return attachedTo.GetComponentsInChildren(type, includeInactive);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return attachedTo.GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return attachedTo.GetComponentsInChildren<T>(includeInactive);
		}

		public void SendMessage(string methodName)
		{
			attachedTo.SendMessage(methodName);
		}

		public void SendMessage(string methodName, object value)
		{
			attachedTo.SendMessage(methodName, value);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			attachedTo.SendMessage(methodName, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			attachedTo.SendMessage(methodName, value, options);
		}

		public void BroadcastMessage(string methodName)
		{
			attachedTo.BroadcastMessage(methodName);
		}

		public void BroadcastMessage(string methodName, object parameter)
		{
			attachedTo.BroadcastMessage(methodName, parameter);
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (value == isEnabled)
					return;
				isEnabled = value;
				EngineHost.EnabledChanged(this);
			}
		}

		public bool isActiveAndEnabled
		{
			get { return isEnabled && attachedTo != null && attachedTo.activeInHierarchy; }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time)
		{
			EngineHost.AddInvoke(this, methodName, time, -1f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			EngineHost.AddInvoke(this, methodName, time, repeatRate);
		}

		public void CancelInvoke()
		{
			EngineHost.CancelInvokes(this, null);
		}

		public void CancelInvoke(string methodName)
		{
			EngineHost.CancelInvokes(this, methodName);
		}

		public bool IsInvoking()
		{
			return EngineHost.IsInvoking(this, null);
		}

		public bool IsInvoking(string methodName)
		{
			return EngineHost.IsInvoking(this, methodName);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}
}
