/*
 * FSM state entered when a short tap is confirmed while the time gauge is usable. Enter probes
 * nine points for a StageSlotCollider and records its slot; when none is found, the gauge is
 * charged a click. Update returns the machine to IDLE in three cases: while still pressed, after
 * refreshing the select-time marker; on release; or when the held pointer drifts 50 pixels from
 * where it went down.
 */
using UnityEngine;

public class InputAction_Action : InputActionBase
{
    Vector2 m_mouseDownPos = Vector2.zero;
    float   m_selectTime    = 0.0f;
    StageSlot m_select      = null;
    bool m_isPress          = false;

    public InputAction_Action() : base(eINPUT_ACTION.ACTION)
    {
    
    }

    /// <summary>
    /// Clears the selection first, so a null collider or a collider without a slot leaves nothing
    /// selected.
    /// </summary>
    public void SetSelect(StageSlotCollider _stageSlot)
    {
        m_select = null;
        if (null == _stageSlot)
            return;

        if (null == _stageSlot.slot)
            return;

        m_select = _stageSlot.slot;
    }

    void SetPress(bool _isPress)
    {
        m_isPress = _isPress;
    }

    public override void Enter()
    {
        Camera cam = Camera.main;
        Vector2 mousePos = Input.mousePosition;

        SetPress(true);
        m_mouseDownPos = mousePos;
        m_selectTime = Time.realtimeSinceStartup;

        RaycastHit hit;
        // Eight points on a 5-pixel ring at 45-degree steps are tried before the tap point itself,
        // so a slot under the ring wins over the one directly under the tap.
        for (int i = 0; i < 9; ++i)
        {
            Vector2 dir = Quaternion.AngleAxis(i * 45f, Vector3.forward) * Vector3.left * 5f;
            dir = mousePos + dir;
            if (8 == i)
            {
                dir = mousePos;
            }

            Ray ray = cam.ScreenPointToRay(dir);

            if (Physics.Raycast(ray, out hit, 10000f, 1 << LayerMask.NameToLayer("Default")))
            {
                StageSlotCollider stageSlotCollider = hit.collider.gameObject.GetComponent<StageSlotCollider>();
                if (null != stageSlotCollider)
                {
                    SetSelect(stageSlotCollider);
                    break;
                }
            }
        }
        
        // No slot near the tap costs time on the gauge.
        if (null == m_select)
        {
            // 시간감소.
            UIPlayDlg.instance.timegauage.SetClick();
        }
    }

    public override void Update()
    {
        base.Update();

        Vector3 mousePos = Input.mousePosition;

        // A new press over an EventSystem UI object skips this frame's handling entirely and
        // leaves the state unchanged.
        if(Input.GetMouseButtonDown (0) 
            && null != UnityEngine.EventSystems.EventSystem.current
            && UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
        {
            return;
        }

        if (m_isPress)
        {
            if(Input.GetMouseButton(0))
            {
                if (Vector2.Distance(m_mouseDownPos, Input.mousePosition) >= 50)
                {
                    SetPress(false);
                    InputActionMgr.instance.SetState(eINPUT_ACTION.IDLE);
                }
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            SetPress(false);
            InputActionMgr.instance.SetState(eINPUT_ACTION.IDLE);   
        }

        // While still pressed, the select-time marker is moved to the pointer and toggled off then
        // on, and the state exits at once, so this state normally lasts a single Update.
        if (m_isPress)
        {
            Vector3 mouseWorldPos = UIPlayDlg.instance.uiCamera.ScreenToWorldPoint(mousePos);
            UIPlayDlg.instance.SetSelectTime(mouseWorldPos);

            UIPlayDlg.instance.ShowSelectTime(false);
            UIPlayDlg.instance.ShowSelectTime(true);
            SetPress(false);
            InputActionMgr.instance.SetState(eINPUT_ACTION.IDLE);
            m_select = null;
        }
    }

    public override void End()
    {
        base.End();

        m_select    = null;
    }
}
