/*
 * Base for gesture detectors polled by the IDLE state: isCheck reports whether the detector has
 * fired since the last Init, which resets it.
 */
using UnityEngine;

public class InputCheckBase
{
    protected bool  m_isCheck   = false; // 체크값.

    public InputCheckBase()
    {             
    }

    public virtual void Init()
    {
        m_isCheck   = false;
    }

    public virtual void Update()
    {
    }

    public bool isCheck
    {
        get
        {
            return m_isCheck;
        }
    }
}
