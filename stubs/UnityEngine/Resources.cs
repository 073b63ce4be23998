// Stand-in for Unity's Resources (the engine is not available here): text from the build's Resources folder, placeholders for art.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		static Dictionary<string, Object> s_placeholders = new Dictionary<string, Object>();

		// Tables as .txt files from the build's Resources folder; prefabs the host registered; else a placeholder.
		public static T Load<T>(string path) where T : Object
		{
			GameObject prefab;
			if (typeof(T) == typeof(GameObject) && EngineHost.s_prefabs.TryGetValue(path, out prefab) && prefab)
				return (T)(Object)prefab;
			if (typeof(T) == typeof(TextAsset))
			{
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
				return File.Exists(file) ? (T)(Object)new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) } : null;
			}
			return (T)Placeholder(path, typeof(T));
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
			else o = (Object)Activator.CreateInstance(type, true);
			o.name = name;
			s_placeholders[key] = o;
			return o;
		}

		internal static void Clear() { s_placeholders.Clear(); }
	}
}
