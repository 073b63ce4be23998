/*
 * Drag detector: after a press outside the UI, it fires once the pointer is at least 0.05 screen
 * fraction from the press point, choosing DRAG when horizontal travel dominates and MOVE
 * otherwise.
 */
using UnityEngine;

public class InputCheck_ClickRotate : InputCheckBase
{
    protected bool m_isbegin = false;
    protected Vector3 m_begin_t0 = Vector3.zero;

    public InputCheck_ClickRotate()
    {
    }

    protected void Checking ()
    {
        if (false == m_isbegin)
            return;

        Vector3 delta = Input.mousePosition - m_begin_t0;
        Vector2 vClickRange = new Vector2(delta.x / Screen.width, delta.y / Screen.height);
        // Example: on a 1000x500 screen, 40 px right and 10 px up is (0.04, 0.02), a length of
        // about 0.045, below 0.05, so it is not yet a drag.
        if (vClickRange.magnitude < 0.05f)
        {
            return;
        }

        m_isCheck   = true;

        // 이전과 delta 가 X 가 Y 보다 크면 rotate
        if (Mathf.Abs(delta.x) > Mathf.Abs(delta.y))
        {
            // Equal horizontal and vertical travel goes to MOVE.
            InputActionMgr.instance.SetState(eINPUT_ACTION.DRAG);
        }
        else
        {
            InputActionMgr.instance.SetState(eINPUT_ACTION.MOVE);
        }
    }

    public override void Init()
    {
        base.Init();

        m_isbegin = false;
    }

    public override void Update()
    {
        base.Update();

        // Check ui
        // uiball 클릭.
        if (UnityEngine.EventSystems.EventSystem.current && UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
        {
            // A pointer over the UI cancels tracking, so a drag that passes over UI elements must
            // start again with a new press.
            m_isbegin = false;
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            m_isbegin = true;
            m_begin_t0 = Input.mousePosition;
        }

        if (Input.GetMouseButtonUp(0))
        {
            // Release clears tracking before Checking runs, so movement on the release frame alone
            // never triggers a drag.
            m_isbegin = false;
        }

        Checking();
    }
}
