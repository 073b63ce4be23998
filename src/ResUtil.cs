using UnityEngine;

public static class ResUtil
{
	/// <summary>
	/// Instantiates the prefab at Resources/_path, attached under _parent when one is given.
	/// Returns null when the prefab can't be loaded.
	/// </summary>
	public static GameObject CreateGameObject(string _path, Transform _parent = null)
	{
		GameObject prefab = Resources.Load<GameObject>(_path);
		if (null == prefab)
		{
			Debug.LogError("ResUtil::CreateGameObject()[no prefab " + _path + "]");
			return null;
		}

		GameObject go = Object.Instantiate(prefab);
		if (null != _parent)
			SetAttach(go.transform, _parent);
		return go;
	}

	/// <summary>
	/// Depth-first search of _root and its descendants for a transform named _name.
	/// </summary>
	public static Transform FindName(Transform _root, string _name)
	{
		if (_root.name == _name)
			return _root;

		for (int i = 0; i < _root.childCount; ++i)
		{
			Transform found = FindName(_root.GetChild(i), _name);
			if (null != found)
				return found;
		}
		return null;
	}

	/// <summary>
	/// Puts _root and all its descendants on the named layer.
	/// </summary>
	public static void SetChildLayer(Transform _root, string _layerName)
	{
		int layer = LayerMask.NameToLayer(_layerName);
		SetLayer(_root, layer);
	}

	static void SetLayer(Transform _t, int _layer)
	{
		_t.gameObject.layer = _layer;
		for (int i = 0; i < _t.childCount; ++i)
			SetLayer(_t.GetChild(i), _layer);
	}

	/// <summary>
	/// Parents _child to _parent with a reset local position, rotation and scale.
	/// </summary>
	public static void SetAttach(Transform _child, Transform _parent)
	{
		_child.parent = _parent;
		_child.localPosition = Vector3.zero;
		_child.localRotation = Quaternion.identity;
		_child.localScale = Vector3.one;
	}

	public static Sprite LoadSprite(string _path)
	{
		return Resources.Load<Sprite>(_path);
	}
}
