// Stands in for the Unity engine: Instantiate's copy of an object with its children, scripts and their serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	static class Cloning
	{
		/// <summary>
		/// Nesting deeper than seven levels is dropped in this stub, whereas Unity's limit is ten.
		/// </summary>
		const int MaxDepth = 7;
		const BindingFlags InstanceMembers = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly object Skip = new object();

		internal static bool IsSerialized(FieldInfo field)
		{
			return !field.IsStatic && !field.IsInitOnly && (field.Attributes & FieldAttributes.NotSerialized) == 0 && (field.IsPublic || field.IsDefined(typeof(SerializeField), false));
		}

		internal static Object Instantiate(Object original)
		{
			if (original == null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original is Component ? ((Component)original).gameObject : original as GameObject;
			if (source == null)
				return original.CopyAsset();
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyObject(source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<object, object> pair in map.ToList())
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields(pair.Key, pair.Value, map, 0);
			if (copy.activeInHierarchy)
				EngineHost.Activate(copy);
			return (Object)map[original];
		}

		static GameObject CopyObject(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(source.name, true);
			copy.isAsset = false;
			copy.isBlank = source.isBlank;
			copy.wakesFirst = source.wakesFirst;
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.SetActiveQuietly(false);
			EngineHost.Register(copy);
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.SetParent(parent, false);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component component in source.components.Skip(1).ToList())
			{
				Component copiedComponent = copy.AddComponent(component.GetType());
				if (component is Behaviour)
					((Behaviour)copiedComponent).enabledFlag = ((Behaviour)component).enabledFlag;
				map[component] = copiedComponent;
			}
			foreach (Transform child in source.transform.children.ToList())
				CopyObject(child.gameObject, copy.transform, map);
			copy.SetActiveQuietly(source.activeSelf);
			return copy;
		}

		static void CopyFields(object source, object target, Dictionary<object, object> map, int depth)
		{
			for (Type type = source.GetType(); type != null && type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component) && type != typeof(object); type = type.BaseType)
			{
				bool engineType = type.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo field in type.GetFields(InstanceMembers))
				{
					if (field.IsInitOnly || !engineType && !IsSerialized(field))
						continue;
					object value = engineType ? Remap(field.GetValue(source), map) : Copy(field.GetValue(source), map, depth);
					if (value != Skip)
						field.SetValue(target, value);
				}
			}
		}

		static object Remap(object value, Dictionary<object, object> map)
		{
			object mapped;
			return value != null && map.TryGetValue(value, out mapped) ? mapped : value;
		}

		static object Copy(object value, Dictionary<object, object> map, int depth)
		{
			// A null field whose type is a serializable class stays null in this stub, unlike
			// Unity, which fills it with a new instance when it copies.
			if (value == null || value is Object || value is string || value.GetType().IsValueType)
				return Remap(value, map);
			if (depth >= MaxDepth)
				return Skip;
			Type type = value.GetType();
			if (value is Array)
			{
				Array array = (Array)value;
				Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
				{
					object element = Copy(array.GetValue(i), map, depth + 1);
					copy.SetValue(element == Skip ? null : element, i);
				}
				return copy;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(type);
				foreach (object element in (IList)value)
				{
					object copiedElement = Copy(element, map, depth + 1);
					copy.Add(copiedElement == Skip ? null : copiedElement);
				}
				return copy;
			}
			if (!type.IsDefined(typeof(SerializableAttribute), false) || type.Assembly == typeof(object).Assembly)
				return Skip;
			// The copy takes the value's runtime type. Unity's default serialization builds the
			// field's declared type instead, so it loses derived-class data.
			object copied = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
			CopyFields(value, copied, map, depth + 1);
			return copied;
		}
	}
}
