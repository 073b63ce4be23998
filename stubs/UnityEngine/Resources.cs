// Stand-in for Unity's Resources (the engine is not available here): text from the build's Resources folder, placeholders for art.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		static Dictionary<string, Object> s_placeholders = new Dictionary<string, Object>();
		static readonly string[] s_textExtensions = { ".txt", ".json", ".bytes", ".csv", ".xml" };

		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type type)
		{
			GameObject prefab;
			if (typeof(GameObject).IsAssignableFrom(type) || type == typeof(Object) || typeof(Component).IsAssignableFrom(type))
			{
				if (EngineHost.s_prefabs.TryGetValue(path, out prefab) && prefab)
					return type == typeof(GameObject) || type == typeof(Object) ? prefab : prefab.GetComponent(type);
			}
			if (type == typeof(TextAsset) || type == typeof(Object))
			{
				foreach (string ext in s_textExtensions)
				{
					string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
					if (File.Exists(file)) return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
				}
				if (type == typeof(TextAsset)) return null;
			}
			if (typeof(Component).IsAssignableFrom(type)) return null;
			return Placeholder(path, type == typeof(Object) ? typeof(GameObject) : type);
		}

		// Missing art: one blank object per path and type, named after the path.
		static Object Placeholder(string path, Type type)
		{
			string key = type.Name + ":" + path;
			Object o;
			if (s_placeholders.TryGetValue(key, out o) && o) return o;
			string name = Path.GetFileName(path);
			if (type == typeof(GameObject))
			{
				GameObject go = new GameObject(name);
				EngineHost.MakeTemplate(go);
				o = go;
			}
			else if (type == typeof(Sprite)) o = new Sprite();
			else if (type == typeof(Texture2D) || type == typeof(Texture)) o = new Texture2D(1, 1);
			else if (type == typeof(Material)) o = new Material(Shader.Find("Standard"));
			else o = (Object)Activator.CreateInstance(type, true);
			o.name = name;
			s_placeholders[key] = o;
			return o;
		}

		internal static void Clear() { s_placeholders.Clear(); }
	}
}
