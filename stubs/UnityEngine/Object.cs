// Stand-in for the engine's base Object: name, the "destroyed equals null" comparisons, Instantiate
// (cloning an object tree as the serializer would), Destroy at the end of the frame and
// FindObjectsOfType; also the serializer's defaults for new components, the script attributes and
// the engine's exceptions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		internal static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.destroyed;
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b))
			{
				return IsNull(a) && IsNull(b);
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override string ToString()
		{
			return destroyed ? "null" : name + " (" + GetType().Name + ")";
		}

		// A GameObject is cloned with its whole tree; a Component clones the tree of its GameObject
		// and the matching component of the clone is returned. The clone is a scene root.
		public static Object Instantiate(Object original)
		{
			if (IsNull(original))
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject go = original as GameObject;
			Component component = original as Component;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject clone = Serializer.CloneTree(go ?? component.gameObject, map);
			return go != null ? clone : (Object)map[component];
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Instantiate((Object)original);
		}

		public static void Destroy(Object obj)
		{
			if (!IsNull(obj) && !Engine.destroyQueue.Contains(obj))
			{
				Engine.destroyQueue.Add(obj);
			}
		}

		// Live game objects of the scene only (no prefabs), active ones, in creation order.
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Engine.scene)
			{
				if (go.destroyed || !go.activeInHierarchy)
				{
					continue;
				}
				if (type.IsInstanceOfType(go))
				{
					found.Add(go);
				}
			}
			return found.ToArray();
		}
	}

	// What the engine's serializer does for the scripts: which fields it keeps, the values it gives
	// to new components, and the copies Instantiate makes.
	internal static class Serializer
	{
		const int MaxDepth = 7;
		static readonly Assembly engine = typeof(Object).Assembly;
		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

		// Fields kept by the serializer: for scripts and [Serializable] classes the public and
		// [SerializeField] ones of serializable types; for the engine's own components all of
		// their state (the base classes' bookkeeping excluded).
		internal static FieldInfo[] Fields(Type type)
		{
			FieldInfo[] fields;
			if (fieldCache.TryGetValue(type, out fields))
			{
				return fields;
			}
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				bool own = t.Assembly == engine;
				if (own && (t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)))
				{
					continue;
				}
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (own || ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && IsSerializable(f.FieldType, false)))
					{
						list.Add(f);
					}
				}
			}
			fields = list.ToArray();
			fieldCache[type] = fields;
			return fields;
		}

		static bool IsList(Type t)
		{
			return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
		}

		static bool IsSerializableClass(Type t)
		{
			return t.IsClass && !t.IsAbstract && !t.IsGenericType && t.Assembly != engine
				&& !typeof(Delegate).IsAssignableFrom(t) && !typeof(Object).IsAssignableFrom(t)
				&& (t.Namespace == null || !t.Namespace.StartsWith("System"))
				&& t.IsDefined(typeof(SerializableAttribute), false);
		}

		static bool IsSerializable(Type t, bool inCollection)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
			{
				return true;
			}
			if (t.IsArray)
			{
				return !inCollection && t.GetArrayRank() == 1 && IsSerializable(t.GetElementType(), true);
			}
			if (IsList(t))
			{
				return !inCollection && IsSerializable(t.GetGenericArguments()[0], true);
			}
			if (t.Assembly == engine)
			{
				return t.IsValueType;
			}
			return IsSerializableClass(t);
		}

		static object NewInstance(Type t)
		{
			ConstructorInfo ctor = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			return ctor != null ? ctor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(t);
		}

		// The serializer's part of AddComponent: null strings become "", null arrays and lists
		// empty, null [Serializable] class values a new instance (filled the same way).
		internal static void ApplyDefaults(object target, int depth)
		{
			if (depth > MaxDepth || target.GetType().Assembly == engine)
			{
				return;
			}
			foreach (FieldInfo f in Fields(target.GetType()))
			{
				Type t = f.FieldType;
				object value = f.GetValue(target);
				if (value == null)
				{
					if (t == typeof(string))
					{
						value = "";
					}
					else if (t.IsArray)
					{
						value = Array.CreateInstance(t.GetElementType(), 0);
					}
					else if (IsList(t))
					{
						value = Activator.CreateInstance(t);
					}
					else if (IsSerializableClass(t) && depth < MaxDepth)
					{
						value = NewInstance(t);
					}
					if (value != null)
					{
						f.SetValue(target, value);
					}
				}
				if (value != null && IsSerializableClass(value.GetType()))
				{
					ApplyDefaults(value, depth + 1);
				}
			}
		}

		// Clones the tree of root (a new scene root named "<name>(Clone)"), copies the kept fields
		// with references into the tree pointing at the clone's parts, then runs Awake/OnEnable.
		internal static GameObject CloneTree(GameObject root, Dictionary<object, object> map)
		{
			List<Component> pairs = new List<Component>();
			GameObject clone = CloneObject(root, null, map, pairs);
			clone.name = root.name + "(Clone)";
			foreach (Component original in pairs)
			{
				object copy = map[original];
				foreach (FieldInfo f in Fields(original.GetType()))
				{
					f.SetValue(copy, Copy(f.GetValue(original), map, 0));
				}
			}
			if (clone.activeSelf)
			{
				Engine.ActivationChanged(clone, true);
			}
			return clone;
		}

		static GameObject CloneObject(GameObject original, Transform parent, Dictionary<object, object> map, List<Component> pairs)
		{
			GameObject copy = new GameObject(original.name);
			copy.active = original.active;
			Transform from = original.transform;
			Transform to = copy.transform;
			to.localPosition = from.localPosition;
			to.localRotation = from.localRotation;
			to.localScale = from.localScale;
			if (parent != null)
			{
				to.parentTransform = parent;
				parent.children.Add(to);
			}
			map[original] = copy;
			map[from] = to;
			foreach (Component c in original.components)
			{
				if (c is Transform)
				{
					continue;
				}
				Component made = (Component)Activator.CreateInstance(c.GetType(), true);
				Behaviour b = c as Behaviour;
				if (b != null)
				{
					((Behaviour)made).enabledFlag = b.enabledFlag;
				}
				copy.Attach(made);
				map[c] = made;
				pairs.Add(c);
			}
			foreach (Transform child in from.children)
			{
				CloneObject(child.gameObject, to, map, pairs);
			}
			return copy;
		}

		static object Copy(object value, Dictionary<object, object> map, int depth)
		{
			if (value == null)
			{
				return null;
			}
			Object o = value as Object;
			if (!ReferenceEquals(o, null))
			{
				object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			Type t = value.GetType();
			if (t.IsValueType || value is string || depth > MaxDepth)
			{
				return value;
			}
			Array array = value as Array;
			if (array != null)
			{
				Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
				{
					copy.SetValue(Copy(array.GetValue(i), map, depth + 1), i);
				}
				return copy;
			}
			if (IsList(t))
			{
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)value)
				{
					copy.Add(Copy(item, map, depth + 1));
				}
				return copy;
			}
			if (IsSerializableClass(t) || t.Assembly == engine)
			{
				object copy = NewInstance(t);
				foreach (FieldInfo f in Fields(t))
				{
					f.SetValue(copy, Copy(f.GetValue(value), map, depth + 1));
				}
				return copy;
			}
			return value;
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		public RequireComponent(Type requiredComponent)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	public class MissingReferenceException : Exception
	{
		public MissingReferenceException(string message) : base(message)
		{
		}
	}

	public class MissingComponentException : Exception
	{
		public MissingComponentException(string message) : base(message)
		{
		}
	}
}
