/*
 * Shows a countdown that displays one number per second and hides itself after the last number.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIReadyCount : MonoBehaviour
{
    public Animation        ani;
    public Text             textText;

    float                   m_time      = 0f;
    int                     m_count     = 0;

    public void Open( int _count )
    {
        gameObject.SetActive(true);
        m_count     = _count;       
        m_time      = 0f;
        Action();
    }

    public bool isOpen
    {
        get
        {
            return this.gameObject.activeSelf;
        }
    }
    public void Close()
    {
        gameObject.SetActive(false);
    }

    public void Action()
    {
        ani.CrossFade("scaleheart");
        textText.text   = m_count.ToString();

        // The count drops after it is displayed. Open(3) shows 3, then 2 and 1 at one-second
        // steps, and closes one second after showing 1.
        m_count--;
    }

    void Update()
    {
        m_time  += Time.deltaTime;
        if( 1f <= m_time )
        {
            if( m_count <= 0 )
            {
                Close();
                return;
            }
            // Resetting the timer to zero discards any time past one second.
            m_time  = 0f;
            Action();
        }
    }
}
