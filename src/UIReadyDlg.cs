/*
 * Runs the sequence before play starts. Open resets the play view, and Update then steps through
 * the sprite array on timers. Once past the last sprite, SetState switches game logic to play and
 * closes the dialog.
 */
using UnityEngine;

public class UIReadyDlg : MonoBehaviour
{
    public GameObject[]     sprite;
    public float            readyTime = 2f;
    public float            goTime = 1f;
    float                   m_time;
    int                     m_index;

    public bool isOpen
    {
        get
        { return gameObject.activeSelf; }
    }

    public void Open()
    {
        gameObject.SetActive(true);
        UIPlayDlg.instance.StopTrap();

        GameLogicMgr.instance.SetCameraTargetZoom( GameLogicMgr.instance.zoom_play );
        SetState(0);
        m_time  = 0f;
        UIPlayDlg.instance.playTimer.SetTime(1f);
    }

    public void Close()
    { gameObject.SetActive(false); }


    public void SetState( int _index )
    {
        m_index = _index;

        // With an empty sprite array, the SetState(0) call in Open starts play at once.
        if( m_index >= sprite.Length )
        {
            GameLogicMgr.instance.getLogicMgr.SetState( eGAME_LOGIC.play );
            Close();
            return;
        }

        for( int i = 0; i < sprite.Length; ++i )
        { sprite[i].SetActive( (_index == i) ); }
    }

	void Start ()
    {
	}
	
	void Update ()
    {
        m_time += Time.deltaTime;
        // Only indices 0 and 1 advance on time, after readyTime and goTime respectively. With two
        // sprites, the second advance ends the sequence.
        if( 0 == m_index )
        {
            if( readyTime <= m_time )
            {
                m_time  = 0f;
                SetState( m_index+1 );
            }
        }
        if( 1 == m_index )
        {
            if( goTime <= m_time )
            {
                m_time  = 0f;
                SetState( m_index+1 );

            }
        }

	}
}
