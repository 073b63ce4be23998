/*
 * Tap detector. It starts tracking on a press outside the UI and fires on release if the pointer
 * ended within 0.01 screen fraction of the press point; it switches to ACTION only when the time
 * gauge is usable.
 */
using UnityEngine;

public class InputCheck_Click : InputCheckBase
{
    protected bool  m_isbegin   = false;
    protected float m_time      = 0.0f;
    protected Vector3 m_begin_t0 = Vector3.zero;

    public InputCheck_Click()
    {
    }

    public override void Init()
    {
        base.Init();

        m_isbegin   = false;
        m_time      = 0.0f;
    }

    public override void Update()
    {
        base.Update();

        // Does nothing without the play dialog, which Checking relies on.
        if (null == UIPlayDlg.instance)
            return;

        // uiball 클릭.
        if (UnityEngine.EventSystems.EventSystem.current && UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
            return;

        if (Input.GetMouseButtonDown(0))
        {
            m_begin_t0 = Input.mousePosition;
            m_isbegin = true;
            m_time = Time.realtimeSinceStartup;
        }

        // Checking runs before the release clears m_isbegin, so the release frame itself is
        // evaluated.
        Checking();

        if (Input.GetMouseButtonUp(0))
        {
            m_isbegin = false;
        }
    }

    protected void Checking()
    {
        if (false == m_isbegin)
            return;

        Vector3 delta = Input.mousePosition - m_begin_t0;
        // The offset is measured in screen fractions per axis. On a 1000x500 screen, 6 px right
        // and 3 px up gives (0.006, 0.006), a length of about 0.0085, which still counts as a tap.
        Vector2 vClickRange = new Vector2(delta.x / Screen.width, delta.y / Screen.height);
        if (vClickRange.magnitude > 0.010f)
        {
            return;
        }

        if (Input.GetMouseButtonUp(0))
        {
            m_isCheck = true;

            if (UIPlayDlg.instance.timegauage.isUseEnable)
            {
                InputActionMgr.instance.SetState(eINPUT_ACTION.ACTION);
            }
        }
    }
}
