// Stand-in for the engine's GameObject: a named object of the scene with a Transform and a list of
// components; activation (with the life-cycle calls it causes), component look-up in the object
// and its children, AddComponent (with the serializer's defaults) and SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool asset;
		readonly Transform ownTransform;

		public GameObject(string name)
		{
			this.name = name;
			ownTransform = new Transform();
			Attach(ownTransform);
			Engine.scene.Add(this);
		}

		public Transform transform { get { return ownTransform; } }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get
			{
				return active && (ownTransform.parentTransform == null || ownTransform.parentTransform.gameObject.activeInHierarchy);
			}
		}

		internal bool live { get { return !asset && !destroyed; } }

		internal void Attach(Component c)
		{
			c.owner = this;
			components.Add(c);
		}

		public void SetActive(bool value)
		{
			if (active == value)
			{
				return;
			}
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy)
			{
				Engine.ActivationChanged(this, !was);
			}
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
			{
				if (c is T)
				{
					return (T)(object)c;
				}
			}
			return default(T);
		}

		// Depth first, the object itself first; only active objects are searched.
		public T GetComponentInChildren<T>()
		{
			T[] found = GetComponentsInChildren<T>(false);
			return found.Length > 0 ? found[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> found = new List<T>();
			Collect(this, includeInactive, found);
			return found.ToArray();
		}

		static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
		{
			if (!includeInactive && !go.activeInHierarchy)
			{
				return;
			}
			foreach (Component c in go.components)
			{
				if (c is T)
				{
					found.Add((T)(object)c);
				}
			}
			foreach (Transform child in go.ownTransform.children)
			{
				Collect(child.gameObject, includeInactive, found);
			}
		}

		public T AddComponent<T>() where T : Component
		{
			T c;
			try
			{
				c = (T)Activator.CreateInstance(typeof(T), true);
				Serializer.ApplyDefaults(c, 0);
			}
			catch (Exception e)
			{
				Engine.PrintException(e);
				return null;
			}
			Attach(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && live && activeInHierarchy && !Engine.loading)
			{
				Engine.Awaken(mb);
			}
			return c;
		}

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		// Every component of the (active) object with a method of that name gets the call, disabled
		// behaviours too.
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			if (!destroyed && activeInHierarchy)
			{
				foreach (Component c in components.ToArray())
				{
					received |= Engine.Deliver(c, methodName, value);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}
	}
}
