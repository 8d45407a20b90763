// Stand-in for UnityEngine.Resources and TextAsset: assets read from the Resources folder beside the program (JSON prefabs, text, blank textures).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public TextAsset(byte[] bytes) { this.bytes = bytes; }
		public byte[] bytes { get; private set; }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
		static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type type)
		{
			string dir = Path.Combine(Root, Path.GetDirectoryName(path) ?? string.Empty);
			if (!Directory.Exists(dir)) return null;
			string name = Path.GetFileName(path);
			return Directory.GetFiles(dir).Where(f => Path.GetFileNameWithoutExtension(f) == name).OrderBy(f => f, StringComparer.Ordinal)
				.Select(f => FromFile(f, type)).FirstOrDefault(a => a != null);
		}

		/// <summary>Every asset of the type in the folder and below it, in path order.</summary>
		public static T[] LoadAll<T>(string path) where T : Object
		{
			string dir = Path.Combine(Root, path);
			if (!Directory.Exists(dir)) return new T[0];
			return Directory.GetFiles(dir, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal)
				.Select(f => FromFile(f, typeof(T)) as T).Where(a => a != null).ToArray();
		}

		/// <summary>
		/// Empty here, while Unity's UnloadUnusedAssets frees unreferenced assets and returns an
		/// AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets() { }

		static Object FromFile(string file, Type type)
		{
			bool asText = type == typeof(TextAsset);
			string key = file + (asText ? "#text" : string.Empty);
			Object asset;
			if (!cache.TryGetValue(key, out asset))
			{
				string ext = Path.GetExtension(file).ToLowerInvariant();
				// Image files become blank 2 by 2 textures here, while Unity keeps the image's own
				// pixels and size.
				if (asText || ext == ".txt" || ext == ".csv" || ext == ".bytes") asset = new TextAsset(File.ReadAllBytes(file));
				else if (ext == ".json") asset = Serializer.LoadPrefab(File.ReadAllText(file));
				else if (ext == ".png" || ext == ".jpg") asset = new Texture2D(2, 2);
				else return null;
				asset.name = Path.GetFileNameWithoutExtension(file);
				cache[key] = asset;
			}
			if (type.IsInstanceOfType(asset)) return asset;
			var go = asset as GameObject;
			return go != null && typeof(Component).IsAssignableFrom(type) ? go.GetComponent(type) : null;
		}

		internal static void Reset() { cache.Clear(); }
	}
}
