/*
 * Singleton that spawns message boxes and a single loading overlay under its own transform and
 * destroys them again; UIMsgBox instances call back into CloseMsgBox when one of their buttons is
 * pressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMsgBoxMgr : MonoSingletonBase<UIMsgBoxMgr>
{
    #region [Variable]

    public GameObject loading = null;
    public enum eMSG_BOX_TYPE
    {
        normal = 0,
        levelup,
        gold,
    }

    #endregion

    public UIMsgBox OpenMsgBox(string strText, UIMsgBox.eBTN_TYPE eBtnType = UIMsgBox.eBTN_TYPE.OK_BTN, eMSG_BOX_TYPE _boxType = eMSG_BOX_TYPE.normal, UnityEngine.Events.UnityAction _onOk = null, UnityEngine.Events.UnityAction _onCancel = null, string strTitle = null)
    {
        string resPath = "UI/MsgBox";
        // Box type only picks the prefab: gold and levelup have their own resource paths, while
        // normal and any other value keep UI/MsgBox.
        switch (_boxType)
        {
            case eMSG_BOX_TYPE.gold:
                resPath = "UI/MsgBox_gold";
                break;
            case eMSG_BOX_TYPE.levelup:
                resPath = "UI/MsgBox_levelup";
                break;
        }

        var go = ResUtil.CreateGameObject(resPath, this.gameObject.transform);
        if (null == go)
            return null;

        var msgBox = go.gameObject.GetComponent<UIMsgBox>();
        // A prefab without a UIMsgBox component is destroyed at once so no inert object stays in
        // the scene, and the caller gets null.
        if (null == msgBox)
        {
            GameObject.Destroy(go);
            Debug.LogError("UIMsgBoxMgr::OpenMsgBox()[null == msgBox] : UI/MsgBox ");
            return null;
        }

        msgBox.Open(eBtnType, strTitle, strText, _onOk, _onCancel);

        // Puts the box at local z -1000 under this manager, the same offset OpenLoading uses for
        // the overlay.
        msgBox.transform.localPosition = new Vector3(0, 0, -1000);

        return msgBox;
    }

    public void CloseMsgBox(UIMsgBox _msgBox)
    {
        if (null == _msgBox)
            return;

        GameObject.Destroy(_msgBox.gameObject);
        _msgBox = null;
    }

    public void OpenLoading()
    {
        // The loading field doubles as the open flag: a second call while one exists does nothing,
        // and CloseLoading clears it so a later call can create a new overlay.
        if (loading != null)
            return;

        var resPath = "UI/loading";

        loading = ResUtil.CreateGameObject(resPath, this.gameObject.transform);
        loading.transform.localPosition = new Vector3(0, 0, -1000);
    }

    public void CloseLoading()
    {
        if (null == loading)
            return;

        GameObject.Destroy(loading);
        loading = null;
    }
}
