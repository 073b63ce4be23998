using UnityEngine;

/// <summary>
/// MonoBehaviour singleton: the object registers itself in Awake and clears the slot when it is
/// destroyed, so a scene without it reads null.
/// </summary>
public class MonoSingletonBase<T> : MonoBehaviour where T : MonoBehaviour
{
	public static T instance = null;

	public virtual void Awake()
	{
		instance = this as T;
	}

	public virtual void OnDestroy()
	{
		if (instance == this)
			instance = null;
	}
}
