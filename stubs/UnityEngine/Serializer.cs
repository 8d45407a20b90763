// Stand-in for Unity's serializer: Instantiate's deep copy, empty serializable fields, and the JSON prefabs of Resources.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace UnityEngine
{
	internal static class Serializer
	{
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

		internal static Type FindType(string name)
		{
			Type type;
			if (types.TryGetValue(name, out type)) return type;
			type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
				.Where(t => t.Name == name || t.FullName == name).OrderBy(t => typeof(Component).IsAssignableFrom(t) ? 0 : 1).FirstOrDefault();
			if (type == null) throw new ArgumentException("No type named " + name);
			return types[name] = type;
		}

		/// <summary>The fields Unity would serialize: public or [SerializeField], not static, readonly or [NonSerialized].</summary>
		static IEnumerable<FieldInfo> Fields(Type type)
		{
			for (var t = type; t != null && t != typeof(object) && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(Engine.AnyInstance | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && Serializable(f.FieldType))
						yield return f;
		}

		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			// Unity does not serialize nested collections such as List<List<int>> or int[][], but
			// here an array or list counts as serializable whenever its element type does, so such
			// fields are filled and copied.
			if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]);
			if (t.IsValueType) return t.Namespace != "System";
			return IsDataClass(t);
		}

		static bool IsDataClass(Type t)
		{
			return t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t) && !(t.Namespace ?? "").StartsWith("System");
		}

		static object Create(Type t)
		{
			try { return Activator.CreateInstance(t, true); }
			catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
		}

		/// <summary>Null serializable strings, lists, arrays and classes come out empty, as Unity deserializes them.</summary>
		internal static void FillEmpty(object target, int depth)
		{
			// Filling stops after eight nested levels, depth 0 to 7, where Unity's serializer goes
			// down ten levels.
			if (depth > 7) return;
			foreach (var f in Fields(target.GetType()))
			{
				object value = f.GetValue(target);
				Type t = f.FieldType;
				if (value == null)
				{
					if (t == typeof(string)) value = string.Empty;
					else if (t.IsArray) value = Array.CreateInstance(t.GetElementType(), 0);
					else if (t.IsGenericType || IsDataClass(t)) value = Create(t);
					if (value != null) f.SetValue(target, value);
				}
				if (value != null && IsDataClass(value.GetType())) FillEmpty(value, depth + 1);
			}
		}

		internal static Object Clone(Object original)
		{
			var source = original as GameObject ?? (original as Component)?.gameObject;
			// Unity's Instantiate clones any Object, such as a ScriptableObject or a Material, but
			// this one throws for anything that is neither a GameObject nor a Component.
			if (source == null) throw new ArgumentException("Instantiate takes a GameObject or a Component");
			var map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(source, null, map);
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = source.transform.position;
			copy.transform.localRotation = source.transform.rotation;
			foreach (var pair in map.ToArray())
				if (pair.Key is Component c && !(c is Transform))
				{
					foreach (var f in Fields(c.GetType())) f.SetValue(pair.Value, Copy(f.GetValue(c), map));
					FillEmpty(pair.Value, 0);
				}
			Engine.Instantiated(copy);
			return original is GameObject ? copy : map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name) { layer = source.layer, tag = source.tag, isStatic = source.isStatic };
			go.active = source.activeSelf;
			map[source] = go;
			map[source.transform] = go.transform;
			if (parent != null) go.transform.Attach(parent);
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			foreach (var c in source.components.Where(c => !(c is Transform)))
			{
				var made = (Component)Create(c.GetType());
				made.owner = go;
				if (made is Behaviour b) b.isEnabled = ((Behaviour)c).enabled;
				go.components.Add(made);
				map[c] = made;
			}
			foreach (Transform child in source.transform) CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		static object Copy(object value, Dictionary<Object, Object> map)
		{
			if (value == null) return null;
			if (value is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
			Type t = value.GetType();
			if (t.IsValueType || t == typeof(string)) return value;
			if (value is Array array)
			{
				var copy = Array.CreateInstance(t.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(Copy(array.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list)
			{
				var copy = (IList)Create(t);
				foreach (var item in list) copy.Add(Copy(item, map));
				return copy;
			}
			var made = Create(t);
			foreach (var f in Fields(t)) f.SetValue(made, Copy(f.GetValue(value), map));
			return made;
		}

		/// <summary>
		/// Builds a prefab asset from JSON: {"name", "active", "layer", "tag", "components": {type: {member: value}}, "children": [...]}.
		/// A value "#a/b" names an object (or its component) inside the prefab, "res:path" another Resources asset.
		/// </summary>
		internal static GameObject LoadPrefab(string json)
		{
			using (var doc = JsonDocument.Parse(json))
			{
				var pending = new List<KeyValuePair<object, JsonElement>>();
				GameObject root = Engine.Asset(() => Node(doc.RootElement, null, pending));
				foreach (var p in pending)
				{
					foreach (var member in p.Value.EnumerateObject()) Set(p.Key, member.Name, member.Value, root);
					if (!(p.Key is Transform)) FillEmpty(p.Key, 0);
				}
				return root;
			}
		}

		static GameObject Node(JsonElement e, Transform parent, List<KeyValuePair<object, JsonElement>> pending)
		{
			JsonElement v;
			var go = new GameObject(e.TryGetProperty("name", out v) ? v.GetString() : "GameObject");
			if (e.TryGetProperty("active", out v)) go.active = v.GetBoolean();
			if (e.TryGetProperty("layer", out v)) go.layer = v.GetInt32();
			if (e.TryGetProperty("tag", out v)) go.tag = v.GetString();
			if (parent != null) go.transform.Attach(parent);
			if (e.TryGetProperty("components", out v))
				foreach (var c in v.EnumerateObject())
				{
					Type type = FindType(c.Name);
					object component = type == typeof(Transform) ? go.transform : go.AddComponent(type);
					pending.Add(new KeyValuePair<object, JsonElement>(component, c.Value));
				}
			if (e.TryGetProperty("children", out v))
				foreach (var child in v.EnumerateArray()) Node(child, go.transform, pending);
			return go;
		}

		static void Set(object target, string name, JsonElement value, GameObject root)
		{
			for (var t = target.GetType(); t != null; t = t.BaseType)
			{
				var f = t.GetField(name, Engine.AnyInstance | BindingFlags.DeclaredOnly);
				if (f != null) { f.SetValue(target, Convert(value, f.FieldType, root)); return; }
				var p = t.GetProperty(name, Engine.AnyInstance | BindingFlags.DeclaredOnly);
				if (p != null && p.CanWrite) { p.SetValue(target, Convert(value, p.PropertyType, root)); return; }
			}
			throw new ArgumentException(target.GetType().Name + " has no member " + name);
		}

		static object Convert(JsonElement v, Type t, GameObject root)
		{
			switch (v.ValueKind)
			{
				case JsonValueKind.Null:
					return null;
				case JsonValueKind.True:
				case JsonValueKind.False:
					return v.GetBoolean();
				case JsonValueKind.Array:
					Type item = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
					var values = v.EnumerateArray().Select(e => Convert(e, item, root)).ToArray();
					if (t.IsArray)
					{
						var array = Array.CreateInstance(item, values.Length);
						Array.Copy(values, array, values.Length);
						return array;
					}
					var list = (IList)Create(t);
					foreach (var x in values) list.Add(x);
					return list;
				case JsonValueKind.Object:
					object made = Create(t);
					foreach (var member in v.EnumerateObject()) Set(made, member.Name, member.Value, root);
					return made;
				case JsonValueKind.Number:
					if (t.IsEnum) return Enum.ToObject(t, v.GetInt64());
					if (t.IsPrimitive) return System.Convert.ChangeType(v.GetDouble(), t, CultureInfo.InvariantCulture);
					var implicitFrom = t.GetMethods(BindingFlags.Public | BindingFlags.Static)
						.First(m => m.Name == "op_Implicit" && m.ReturnType == t && m.GetParameters()[0].ParameterType.IsPrimitive);
					Type from = implicitFrom.GetParameters()[0].ParameterType;
					return implicitFrom.Invoke(null, new[] { System.Convert.ChangeType(v.GetDouble(), from, CultureInfo.InvariantCulture) });
			}
			string s = v.GetString();
			if (s.StartsWith("#"))
			{
				Transform found = s.Length == 1 ? root.transform : root.transform.Find(s.Substring(1));
				if (found == null) throw new ArgumentException("No object " + s + " in prefab " + root.name);
				return t == typeof(GameObject) ? found.gameObject : (object)found.gameObject.GetComponent(t);
			}
			if (s.StartsWith("res:")) return Resources.Load(s.Substring(4), t);
			if (t.IsEnum) return Enum.Parse(t, s);
			return System.Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
		}
	}
}
