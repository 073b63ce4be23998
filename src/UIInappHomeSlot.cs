using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of the in-app shop home slots: btnClick runs OnClick_Enter, SetDisable greys the button.
/// </summary>
public class UIInappHomeSlot : MonoBehaviour
{
    public Button btnClick;

    public virtual void Open()
    {
        gameObject.SetActive(true);
    }

    /// <summary>
    /// A plain slot is always usable; slots with data refresh it after this.
    /// </summary>
    public virtual void ResetData()
    {
        SetDisable(false);
    }

    public virtual void SetDisable(bool _isDisable)
    {
        btnClick.interactable = !_isDisable;
    }

    public virtual void OnClick_Enter()
    {
        SoundMgr.Instance.PlayBtnSound();
    }

    protected virtual void Awake()
    {
        btnClick.onClick.AddListener(OnClick_Enter);
    }
}
