// Stand-in for UnityEngine (Unity engine): Object, the base of every engine object, with Unity's
// null semantics, Instantiate (a deep copy of a whole hierarchy) and Destroy (at the end of the frame).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int nextInstanceId = 1;
		internal readonly int instanceId = nextInstanceId++;
		internal bool destroyed;
		internal bool destroyPending;
		string objectName = "";

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		public int GetInstanceID()
		{
			return instanceId;
		}

		public override string ToString()
		{
			return name + " (" + GetType().Name + ")";
		}

		static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.destroyed;
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = IsNull(a), bNull = IsNull(b);
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			Object o = other as Object;
			if (o == null && other != null)
				return false;
			return this == o;
		}

		public override int GetHashCode()
		{
			return instanceId;
		}

		public static Object Instantiate(Object original)
		{
			return Cloner.Clone(original, null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Cloner.Clone(original, position, rotation);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Cloner.Clone(original, null, null);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Cloner.Clone(original, position, rotation);
		}

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float delay)
		{
			if (IsNull(obj) || obj.destroyPending)
				return;
			EngineHost.ScheduleDestroy(obj, delay);
		}

		public static void DestroyObject(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (go == null && target is Component)
				go = ((Component)target).gameObject;
			if (go != null)
				go.transform.root.gameObject.dontDestroyOnLoad = true;
		}
	}

	// Instantiate: copies a GameObject hierarchy (or a component's), copying every component's
	// serialized fields and pointing references inside the copied hierarchy at the copies.
	static class Cloner
	{
		public static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject sourceRoot = original as GameObject;
			if (sourceRoot == null && original is Component)
				sourceRoot = ((Component)original).gameObject;
			if (sourceRoot == null)
				return CloneAsset(original);

			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copyRoot = CopyHierarchy(sourceRoot, null, map);
			copyRoot.name = sourceRoot.name + "(Clone)";
			if (position.HasValue)
				copyRoot.transform.position = position.Value;
			if (rotation.HasValue)
				copyRoot.transform.rotation = rotation.Value;
			foreach (KeyValuePair<object, object> pair in map)
			{
				Component source = pair.Key as Component;
				if (source != null && !(source is Transform))
					CopyFields(source, pair.Value, source.GetType(), map, 0);
			}
			EngineHost.Activate(copyRoot);
			object copy;
			map.TryGetValue(original, out copy);
			return (Object)copy;
		}

		static Object CloneAsset(Object original)
		{
			Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
			CopyFields(original, copy, original.GetType(), new Dictionary<object, object>(ReferenceEqualityComparer.Instance), 0);
			copy.name = original.name + "(Clone)";
			return copy;
		}

		static GameObject CopyHierarchy(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(source.name, source.transform is RectTransform);
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.SetActiveQuietly(source.activeSelf);
			Transform t = copy.transform;
			if (source.transform is RectTransform)
				CopyFields(source.transform, t, typeof(RectTransform), map, 0);
			if (parent != null)
				t.SetParentQuietly(parent);
			t.localPosition = source.transform.localPosition;
			t.localRotation = source.transform.localRotation;
			t.localScale = source.transform.localScale;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed)
					continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Attach(cc);
				map[c] = cc;
			}
			foreach (Transform child in source.transform.children)
				CopyHierarchy(child.gameObject, t, map);
			return copy;
		}

		static bool EngineType(Type type)
		{
			return type.Assembly == typeof(Object).Assembly;
		}

		internal static bool Serialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsNotSerialized || f.IsLiteral)
				return false;
			// Only public fields count as serialized in this stub; Unity also serializes private
			// fields marked [SerializeField], so Instantiate there copies them and here it does
			// not.
			return f.IsPublic;
		}

		internal static IEnumerable<FieldInfo> Fields(Type type, Type stopAt)
		{
			for (Type t = type; t != null && t != stopAt && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					yield return f;
		}

		internal static void CopyFields(object source, object copy, Type type, Dictionary<object, object> map, int depth)
		{
			Type stopAt = typeof(Component);
			if (source is Transform)
				stopAt = typeof(Transform);
			else if (!(source is Component))
				stopAt = typeof(Object);
			foreach (FieldInfo f in Fields(type, stopAt))
			{
				if (!EngineType(f.DeclaringType) && !Serialized(f))
					continue;
				if (f.IsInitOnly || f.IsStatic)
					continue;
				f.SetValue(copy, CopyValue(f.GetValue(source), map, depth, EngineType(f.DeclaringType)));
			}
		}

		static object CopyValue(object value, Dictionary<object, object> map, int depth, bool shallow)
		{
			if (value == null)
				return null;
			object mapped;
			if (value is Object)
				return map.TryGetValue(value, out mapped) ? mapped : value;
			Type type = value.GetType();
			if (type.IsValueType || value is string || shallow || depth > 7)
				return value;
			if (type.IsArray)
			{
				Array source = (Array)value;
				Array copy = Array.CreateInstance(type.GetElementType(), source.Length);
				for (int i = 0; i < source.Length; i++)
					copy.SetValue(CopyValue(source.GetValue(i), map, depth + 1, false), i);
				return copy;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList source = (IList)value;
				IList copy = (IList)Activator.CreateInstance(type);
				foreach (object item in source)
					copy.Add(CopyValue(item, map, depth + 1, false));
				return copy;
			}
			if (type.IsSerializable && !typeof(Delegate).IsAssignableFrom(type) && !(value is IEnumerable))
			{
				object copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
				ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				if (ctor != null)
					ctor.Invoke(copy, null);
				foreach (FieldInfo f in Fields(type, null))
					if (Serialized(f))
						f.SetValue(copy, CopyValue(f.GetValue(value), map, depth + 1, false));
				return copy;
			}
			// A field holding a dictionary or a class without [Serializable] is handed to the copy
			// as the same reference; Unity does not serialize such fields, so its clone never
			// shares them with the original.
			return value;
		}
	}
}
