/*
 * Maps an object's fields by reflection to and from the nested dictionaries, lists and scalars
 * that MiniJSON handles. Save and Load apply SaveFields and LoadFields to this object, and
 * SaveableMonobehaviour reuses the same static pair. ToJson and FromJson recurse through lists,
 * arrays and nested serializable objects, and they store obscured numbers as plain numbers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

/// <summary>
/// Saves and loads the fields Unity would serialize as MiniJSON values (numbers, strings, bools, lists, dictionaries).
/// </summary>
public class SerializableClass : ObreDor.ISerializable
{
	/// <summary>
	/// DeclaredOnly makes each type report only its own fields, private ones included, while the
	/// loops below walk BaseType.
	/// </summary>
	private const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

	public virtual Dictionary<string, object> Save()
	{
		return SaveFields(this);
	}

	public virtual void Load(Dictionary<string, object> data)
	{
		LoadFields(this, data);
	}

	public void LoadFromDictionary(Dictionary<string, object> data)
	{
		if (data != null)
		{
			Load(data);
		}
	}

	/// <summary>
	/// The serialized fields of target (public or [SerializeField], not static, readonly, [NonSerialized], objects or delegates).
	/// </summary>
	public static Dictionary<string, object> SaveFields(object target)
	{
		var data = new Dictionary<string, object>();
		// The walk stops at MonoBehaviour, so Unity's own component fields are left out. A base
		// field with the same name as a derived one overwrites that key.
		for (Type t = target.GetType(); t != null && t != typeof(object) && t != typeof(MonoBehaviour); t = t.BaseType)
		{
			foreach (FieldInfo field in t.GetFields(AnyInstance))
			{
				if (!field.IsInitOnly && !field.IsDefined(typeof(NonSerializedAttribute), false) && (field.IsPublic || field.IsDefined(typeof(SerializeField), false)) && IsSaved(field.FieldType))
				{
					data[field.Name] = ToJson(field.GetValue(target));
				}
			}
		}
		return data;
	}

	/// <summary>
	/// Sets every field of target (any visibility, base classes too) named in data; other keys are ignored.
	/// </summary>
	public static void LoadFields(object target, Dictionary<string, object> data)
	{
		if (data == null)
		{
			return;
		}
		foreach (KeyValuePair<string, object> pair in data)
		{
			// The walk takes the first type, most derived first, that declares the key, so a
			// same-named base field is not set.
			for (Type t = target.GetType(); t != null && t != typeof(object); t = t.BaseType)
			{
				FieldInfo field = t.GetField(pair.Key, AnyInstance);
				if (field != null)
				{
					// FromJson converts MiniJSON's types, e.g. a long 3 into an int field or a
					// double into a float field.
					field.SetValue(target, FromJson(pair.Value, field.FieldType));
					break;
				}
			}
		}
	}

	private static bool IsSaved(Type type)
	{
		// Obscured numbers count as scalars because ToJson unwraps them.
		if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(ObscuredInt) || type == typeof(ObscuredFloat))
		{
			return true;
		}
		if (type.IsArray)
		{
			return IsSaved(type.GetElementType());
		}
		if (type.IsGenericType)
		{
			// Of generic types only List<T> with a saved element type is kept, e.g. List<string>
			// but not Dictionary<string, int>.
			return type.GetGenericTypeDefinition() == typeof(List<>) && IsSaved(type.GetGenericArguments()[0]);
		}
		// Other classes must derive from SerializableClass or carry [Serializable]. Structs such
		// as Vector3 fall through here and are skipped.
		return type.IsClass && !typeof(UnityEngine.Object).IsAssignableFrom(type) && !typeof(Delegate).IsAssignableFrom(type)
			&& (typeof(SerializableClass).IsAssignableFrom(type) || type.IsDefined(typeof(SerializableAttribute), false));
	}

	private static object ToJson(object value)
	{
		if (value is ObscuredInt)
		{
			return (int)(ObscuredInt)value;
		}
		if (value is ObscuredFloat)
		{
			return (float)(ObscuredFloat)value;
		}
		if (value is SerializableClass)
		{
			return ((SerializableClass)value).Save();
		}
		if (value is IList)
		{
			return ((IList)value).Cast<object>().Select(ToJson).ToList();
		}
		if (value == null || value is string || value.GetType().IsPrimitive || value is Enum)
		{
			return value;
		}
		// A [Serializable] class that is not a SerializableClass is saved field by field.
		return SaveFields(value);
	}

	private static object FromJson(object value, Type type)
	{
		if (value == null)
		{
			return null;
		}
		if (type == typeof(ObscuredInt))
		{
			// MiniJSON numbers arrive as long or double, so Convert is used instead of a cast.
			return (ObscuredInt)Convert.ToInt32(value, CultureInfo.InvariantCulture);
		}
		if (type == typeof(ObscuredFloat))
		{
			return (ObscuredFloat)Convert.ToSingle(value, CultureInfo.InvariantCulture);
		}
		if (type.IsEnum)
		{
			// Accepts either the enum's name, with case ignored, or its number.
			return value is string ? Enum.Parse(type, (string)value, true) : Enum.ToObject(type, Convert.ToInt64(value, CultureInfo.InvariantCulture));
		}
		if (type.IsPrimitive || type == typeof(string))
		{
			return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}
		if (type.IsArray)
		{
			var items = (List<object>)value;
			Array array = Array.CreateInstance(type.GetElementType(), items.Count);
			for (int i = 0; i < items.Count; i++)
			{
				array.SetValue(FromJson(items[i], type.GetElementType()), i);
			}
			return array;
		}
		if (typeof(IList).IsAssignableFrom(type))
		{
			// Needs a parameterless constructor and takes the first generic argument as the
			// element type.
			var list = (IList)Activator.CreateInstance(type);
			foreach (object item in (List<object>)value)
			{
				list.Add(FromJson(item, type.GetGenericArguments()[0]));
			}
			return list;
		}
		var data = value as Dictionary<string, object>;
		if (data == null)
		{
			return value;
		}
		// The true argument lets a non-public parameterless constructor be used.
		object made = Activator.CreateInstance(type, true);
		if (made is SerializableClass)
		{
			((SerializableClass)made).Load(data);
		}
		else
		{
			LoadFields(made, data);
		}
		return made;
	}
}
