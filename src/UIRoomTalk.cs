/*
 * Speech bubble showing a random talkList line until maxTime seconds pass; RoomUpdate is a shared
 * static timer that says when the next one should appear.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIRoomTalk : UIBaseDlg
{
    public Text textTalk = null;

    public int[] talkList = null;

    private float m_time = 0.0f;
    public float maxTime = 5.0f;

    private SystemLanguage m_language = SystemLanguage.Unknown;

    private static float roomtime = 0.0f;
    private static float maxroomtime = 5.0f;

    public override void Open()
    {
        base.Open();

        textTalk.text = XcSingleton<TableMgr>.Instance.stringTable.GetText(talkList[Random.Range(0, talkList.Length)]);

        m_language = XcSingleton<GameInfoMgr>.Instance.gameData.getLanguage;

        m_time = 0.0f;
    }

    void Update()
    {
        // A language change calls Open again, which picks a new random line and restarts the
        // timer.
        if (XcSingleton<GameInfoMgr>.Instance.gameData.getLanguage != m_language)
        {
            Open();
            return;
        }

        m_time += Time.deltaTime;
        if (m_time > maxTime)
            Close();
    }

    public static bool RoomUpdate()
    {
        // roomtime is static and shared by all instances; after each true result the next wait is
        // a random 5 to 10 seconds, the first one being 5.
        roomtime += Time.deltaTime;
        if (roomtime > maxroomtime)
        {
            roomtime = 0.0f;
            maxroomtime = Random.Range(5.0f, 10.0f);
            return true;
        }
        return false;
    }


}
