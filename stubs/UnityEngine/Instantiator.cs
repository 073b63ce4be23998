// Stand-in for Unity's Object.Instantiate copying (the engine is not available here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Instantiator
	{
		static readonly MethodInfo s_memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		internal static Object Copy(Object original, Transform parent)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcRoot = original as GameObject;
			if (srcRoot == null && original is Component comp) srcRoot = comp.gameObject;
			if (srcRoot == null)
			{
				Object o = original.CloneRaw();
				o.name = original.name + "(Clone)";
				return o;
			}

			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<GameObject> made = new List<GameObject>();
			GameObject root = CopyTree(srcRoot, map, made);
			root.name = srcRoot.name + "(Clone)";
			foreach (GameObject go in made)
				foreach (Component c in go.m_components) Remap(c, map, Activator.CreateInstance(c.GetType(), true));
			foreach (KeyValuePair<object, object> p in map)
				if (p.Value is Component c) c.EngineCopied((Component)p.Key);

			Transform t = root.transform;
			Transform src = srcRoot.transform;
			bool srcInScene = !srcRoot.m_isPrefab;
			if (parent == null && srcInScene)
			{
				t.m_localPosition = src.position;
				t.m_localRotation = src.rotation;
			}
			else Attach(t, parent);

			foreach (GameObject go in made) EngineHost.Register(go);
			if (root.activeInHierarchy) EngineHost.Activate(root);
			return (Object)map[original];
		}

		static void Attach(Transform t, Transform parent)
		{
			if (parent == null) return;
			t.m_parent = parent;
			parent.m_children.Add(t);
		}

		static GameObject CopyTree(GameObject src, Dictionary<object, object> map, List<GameObject> made)
		{
			GameObject go = new GameObject(src.name, true);
			go.m_activeSelf = src.m_activeSelf;
			go.layer = src.layer;
			go.tag = src.tag;
			map[src] = go;
			made.Add(go);
			foreach (Component c in src.m_components)
			{
				if (c.m_destroyed) continue;
				Component cc = (Component)c.CloneRaw();
				cc.m_awoken = false;
				if (cc is Transform t)
				{
					t.m_parent = null;
					t.m_children = new List<Transform>();
					go.SetTransform(t);
				}
				else
				{
					cc.m_gameObject = go;
					go.m_components.Add(cc);
				}
				map[c] = cc;
			}
			foreach (Transform ch in src.transform.m_children)
			{
				GameObject cg = CopyTree(ch.gameObject, map, made);
				cg.transform.m_parent = go.transform;
				go.transform.m_children.Add(cg.transform);
			}
			return go;
		}

		// Engine-internal fields (object model state) are set up by CopyTree; the rest are remapped here.
		static bool IsCore(Type t)
		{
			return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Transform);
		}

		// A game script's field that the engine would not serialize (private without SerializeField,
		// or of a type it can't save) gets the value a new instance starts with, as in Unity.
		static void Remap(object obj, Dictionary<object, object> map, object fresh = null)
		{
			for (Type t = obj.GetType(); t != null && t != typeof(object) && !IsCore(t); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (fresh != null && t.Assembly != typeof(Object).Assembly && !IsSerialized(f))
					{
						f.SetValue(obj, f.GetValue(fresh));
						continue;
					}
					if (f.FieldType.IsPrimitive || f.FieldType.IsEnum || f.FieldType == typeof(string)) continue;
					object v = f.GetValue(obj);
					object nv = CopyValue(v, map);
					if (!ReferenceEquals(v, nv)) f.SetValue(obj, nv);
				}
		}

		static bool IsSerialized(FieldInfo f)
		{
			if (f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField), true))) return false;
			return IsSerializedType(f.FieldType);
		}

		static bool IsSerializedType(Type t)
		{
			// Every value type counts as serialized here, so a public field of a struct without
			// [Serializable] is copied, whereas Unity does not serialize such a field and the
			// clone gets the new instance's value.
			if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return IsSerializedType(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializedType(t.GetGenericArguments()[0]);
			return t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && (t.Namespace == null || !t.Namespace.StartsWith("System"));
		}

		// References into the copied tree point at the copies; arrays, lists, dictionaries and
		// [Serializable] plain objects are copied so the copy does not share them with the original.
		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null || v is string || v is Delegate || v is Type) return v;
			object mapped;
			// An object reached from several fields yields one shared copy here, whereas Unity's
			// serializer without [SerializeReference] gives each field its own copy.
			if (map.TryGetValue(v, out mapped)) return mapped;
			Type type = v.GetType();
			if (v is Object || type.IsValueType) return v;
			if (v is Array arr)
			{
				Array na = (Array)arr.Clone();
				map[v] = na;
				if (!type.GetElementType().IsPrimitive)
					for (int i = 0; i < na.Length; i++) na.SetValue(CopyValue(na.GetValue(i), map), i);
				return na;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList nl = (IList)Activator.CreateInstance(type);
				map[v] = nl;
				foreach (object e in (IList)v) nl.Add(CopyValue(e, map));
				return nl;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>))
			{
				IDictionary nd = (IDictionary)Activator.CreateInstance(type);
				map[v] = nd;
				foreach (DictionaryEntry e in (IDictionary)v) nd[CopyValue(e.Key, map)] = CopyValue(e.Value, map);
				return nd;
			}
			if (type.IsSerializable && (type.Namespace == null || !type.Namespace.StartsWith("System")))
			{
				// The nested object is cloned with all its fields, private and non-serializable
				// ones included, whereas Unity carries over only the fields it serializes.
				object c = s_memberwiseClone.Invoke(v, null);
				map[v] = c;
				Remap(c, map);
				return c;
			}
			return v;
		}
	}
}
