using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Language choice from the options: button i sets languageList[i] as the game's language, saves
/// it with the game data and closes.
/// </summary>
public class UILanguageDlg : UIBaseDlg
{
    public Button[] btnLanguage = null;
    public SystemLanguage[] languageList = null;
    public Button btnClose = null;

    private void OnClick_Language(int _index)
    {
        XcSingleton<GameInfoMgr>.Instance.gameData.SetLanguage(languageList[_index]);
        XcSingleton<GameInfoMgr>.Instance.gameData.Save();
        Close();
    }

    void Awake()
    {
        for (int i = 0; i < btnLanguage.Length; i++)
        {
            // A copy per button, since the lambda would otherwise see the loop's last value.
            int _index = i;
            btnLanguage[i].onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnLanguage[i].onClick.AddListener(() => OnClick_Language(_index));
        }

        btnClose.onClick.AddListener(SoundMgr.Instance.PlaySoundKey);
        btnClose.onClick.AddListener(Close);
    }
}
