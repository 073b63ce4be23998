using UnityEngine;

/// <summary>
/// Light trap overlay: smoke (imgSmog) hides the stage. SetImgSmog(true) opens it.
/// </summary>
public class UILightAction : UIBaseDlg
{
	public GameObject imgSmog;

	public void SetImgSmog(bool _isShow)
	{
		if (_isShow)
			Open();
		imgSmog.SetActive(_isShow);
	}
}
