using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Wiring helpers: what the engine's editor did by hand (child objects, components, field links).
/// </summary>
static class SceneKit
{
	// Field types a dialog's own child of that name stands for; Auto creates them.
	static readonly Type[] s_autoTypes = { typeof(Button), typeof(Toggle), typeof(Text), typeof(Image), typeof(InputField),
		typeof(Animation), typeof(UIButton), typeof(GameObject), typeof(Transform) };

	/// <summary>
	/// A root that stays asleep (no Awake runs below it) until it is activated: the scene's
	/// fields are set first, as in a saved scene.
	/// </summary>
	public static GameObject Root(string name, bool ui = false)
	{
		GameObject go = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// A child; under a UI object (RectTransform) it gets a RectTransform too.
	/// </summary>
	public static GameObject Node(string name, GameObject parent, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = parent.transform is RectTransform ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
		go.transform.SetParent(parent.transform, false);
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	public static T Add<T>(string name, GameObject parent) where T : Component
	{
		return Node(name, parent).AddComponent<T>();
	}

	/// <summary>
	/// A component on its own child, with its plain UI fields wired to children named like them.
	/// </summary>
	public static T Dlg<T>(string name, GameObject parent, params string[] keepNull) where T : Component
	{
		return Auto(Add<T>(name, parent), keepNull);
	}

	/// <summary>
	/// Fills every empty public field of a plain UI type (button, text, image, animation, object)
	/// with a child of the field's name.
	/// </summary>
	public static T Auto<T>(T c, params string[] keepNull) where T : Component
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (Array.IndexOf(s_autoTypes, f.FieldType) < 0 || Array.IndexOf(keepNull, f.Name) >= 0)
				continue;
			object v = f.GetValue(c);
			if (v is UnityEngine.Object o && o)
				continue;
			GameObject child = Node(f.Name, c.gameObject);
			if (f.FieldType == typeof(GameObject))
				f.SetValue(c, child);
			else if (f.FieldType == typeof(Transform))
				f.SetValue(c, child.transform);
			else
				f.SetValue(c, child.AddComponent(f.FieldType));
		}
		return c;
	}

	/// <summary>
	/// One child per name, each with a T (GameObject: the bare children).
	/// </summary>
	public static T[] Many<T>(GameObject parent, params string[] names) where T : class
	{
		T[] list = new T[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			GameObject go = Node(names[i], parent);
			list[i] = typeof(T) == typeof(GameObject) ? go as T : go.AddComponent(typeof(T)) as T;
		}
		return list;
	}

	public static string[] Names(string prefix, int count, int first = 0)
	{
		string[] names = new string[count];
		for (int i = 0; i < count; i++)
			names[i] = prefix + (first + i);
		return names;
	}

	/// <summary>
	/// An orthographic camera looking along +z from z = -distance.
	/// </summary>
	public static Camera Cam(string name, GameObject parent, float size, float distance, string tag)
	{
		Camera cam = Add<Camera>(name, parent);
		cam.orthographic = true;
		cam.orthographicSize = size;
		cam.transform.localPosition = new Vector3(0, 0, -distance);
		cam.gameObject.tag = tag;
		return cam;
	}

	/// <summary>
	/// An Animation holding looping clips of these names (the first is its default clip).
	/// </summary>
	public static Animation Clips(GameObject go, params string[] clips)
	{
		Animation ani = go.AddComponent<Animation>();
		foreach (string name in clips)
			ani.AddClip(new AnimationClip { name = name, wrapMode = WrapMode.Loop }, name);
		return ani;
	}

	public static BoxCollider Box(GameObject go, float size, float centerY = 0)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(size, size, size);
		box.center = new Vector3(0, centerY, 0);
		return box;
	}

	/// <summary>
	/// The scene's UI (RectTransforms) with its own orthographic camera, one unit a pixel.
	/// </summary>
	public static GameObject UiRoot(GameObject root, out Camera uiCamera)
	{
		GameObject ui = new GameObject("UI", typeof(RectTransform));
		ui.transform.SetParent(root.transform, false);
		uiCamera = Cam("UICamera", ui, Screen.height * 0.5f, 100f, "Untagged");
		return ui;
	}
}
