using UnityEngine;

/// <summary>
/// Base of the dialogs: a dialog is open while its object is active.
/// </summary>
public class UIBaseDlg : MonoBehaviour
{
	public bool isOpen
	{
		get { return gameObject.activeSelf; }
	}

	public virtual void Open()
	{
		gameObject.SetActive(true);
	}

	public virtual void Close()
	{
		gameObject.SetActive(false);
	}
}
