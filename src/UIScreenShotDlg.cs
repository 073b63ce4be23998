using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Screenshot mode: hides the room UI in hideList so the room can be shot (UIRoomDlg.btnScreen
/// takes and shares the shot); Close shows again what it hid.
/// </summary>
public class UIScreenShotDlg : MonoBehaviour
{
    #region Public Inspector Members

    public GameObject[] hideList;
    public Button btnClose;

    #endregion

    private List<GameObject> m_hiddenList = new List<GameObject>();

    public void Open()
    {
        gameObject.SetActive(true);

        for (int i = 0; i < hideList.Length; i++)
        {
            if (hideList[i].activeSelf)
            {
                hideList[i].SetActive(false);
                m_hiddenList.Add(hideList[i]);
            }
        }
    }

    public void Close()
    {
        gameObject.SetActive(false);

        // Only what Open hid comes back.
        for (int i = 0; i < m_hiddenList.Count; i++)
        {
            m_hiddenList[i].SetActive(true);
        }
        m_hiddenList.Clear();
    }

    private void Awake()
    {
        btnClose.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
        btnClose.onClick.AddListener(Close);
    }
}
