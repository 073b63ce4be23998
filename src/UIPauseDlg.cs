/*
 * Pause dialog driven by a small state machine in Update. Open pauses the game logic and closes
 * the play-screen curtain. Button clicks only start the dialog's out animation; Update waits for
 * the animations to finish before it resumes play or loads the main or room scene. Each entry
 * point returns unless the state is NONE, so a request made during a transition is ignored.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPauseDlg : MonoBehaviour
{
    public enum eSTATE
    {
        NONE,
        OPEN,
        CLOSE,
        CLOSE_END,
        MENU,
        MENU_END,
        ROOM,
        ROOM_END,
    }

    public Button                   btnClose;
    public Button                   btnMenu;
    public Button                   btnRoom;
    public Animation                ani;

    /// <summary>
    /// NONE means idle and ready for input. Every other value marks a transition that Update is
    /// waiting on.
    /// </summary>
    eSTATE m_eState = eSTATE.NONE;
    public eSTATE getState { get { return m_eState; } }


    public bool isOpen { get { return gameObject.activeSelf; } }
    public void Close()
    {
        gameObject.SetActive( false );
    }
    /// <summary>
    /// Pauses the logic at once. Input stays blocked in the OPEN state until the curtain and dialog
    /// animations finish.
    /// </summary>
    public void Open()
    {
        if (m_eState != eSTATE.NONE)
            return;
        m_eState = eSTATE.OPEN;

        gameObject.SetActive(true);
        UIPlayDlg.instance.CloseCurtain();
        MonoSingletonBase<GameLogicMgr>.instance.SetPause( true );
    }

    /// <summary>
    /// Only plays the out animation. Unpausing happens in Update once both this animation and the
    /// reopening curtain have finished.
    /// </summary>
    public void OnClick_Close()
    {
        if (m_eState != eSTATE.NONE)
            return;
        
        m_eState = eSTATE.CLOSE;
        ani.Play( "out" );
    }
    public void OnClick_Menu()
    {
        if (m_eState != eSTATE.NONE)
            return;

        m_eState = eSTATE.MENU;
        ani.Play("out");
    }
    public void OnClick_Room()
    {
        if (m_eState != eSTATE.NONE)
            return;

        m_eState = eSTATE.ROOM;
        ani.Play("out");
    }

    void    Awake()
    {
        if( null != btnClose )
        {
            btnClose.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnClose.onClick.AddListener( OnClick_Close );
        }
        if (null != btnMenu)
        {
            btnMenu.onClick.AddListener(OnClick_Menu);
            btnMenu.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
        }
        if (null != btnRoom)
        {
            btnRoom.onClick.AddListener(OnClick_Room);
            btnRoom.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
        }
    }
    void    Update()
    {
        switch( m_eState )
        {
            // Opening ends when the curtain and the dialog's own animation have both stopped. The
            // curtain is then put in its idle pose.
            case eSTATE.OPEN:
                if( UIPlayDlg.instance.IsCurtainAniStop() && false == ani.isPlaying )
                {
                    m_eState = eSTATE.NONE;
                    UIPlayDlg.instance.IdleCurtain();
                }
                break;
            // Closing takes two steps: after the out animation the curtain opens, and once it
            // stops the logic is unpaused and the dialog hidden.
            case eSTATE.CLOSE:
                if( false == ani.isPlaying )
                {
                    UIPlayDlg.instance.OpenCurtain();
                    m_eState = eSTATE.CLOSE_END;
                }
                break;
            case eSTATE.CLOSE_END:
                if( UIPlayDlg.instance.IsCurtainAniStop() )
                {
                    MonoSingletonBase<GameLogicMgr>.instance.SetPause( false );
                    m_eState = eSTATE.NONE;
                    Close();
                }
                break;
            // For menu and room, the scene loads as soon as the out animation stops, without
            // unpausing the logic or reopening the curtain.
            case eSTATE.MENU:
                if( true == ani.isPlaying )
                {
                    return;
                }
                GameBaseMgr.Instance.OpenMainScene();
                m_eState = eSTATE.NONE;
                break;
            case eSTATE.ROOM:
                if (true == ani.isPlaying)
                {
                    return;
                }
                GameBaseMgr.Instance.OpenRoomScene();
                m_eState = eSTATE.NONE;
                break;
        }
    }
}
