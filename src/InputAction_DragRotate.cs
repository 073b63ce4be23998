/*
 * DRAG state: it records the pointer position on entry and waits for release to return to IDLE; it
 * drives no camera motion itself.
 */
using UnityEngine;

public class InputAction_DragRotate : InputActionBase
{
    protected Vector3 m_begin_t0    = Vector3.zero;
    public InputAction_DragRotate() : base(eINPUT_ACTION.DRAG)
    {
    }

    public override void Enter()
    {
        m_begin_t0  = Input.mousePosition;
    }

    public override void Update()
    {
        base.Update();

        if (Input.GetMouseButtonUp(0))
        {
            InputActionMgr.instance.SetState(eINPUT_ACTION.IDLE);
        }
    }

    public override void End()
    {
        base.End();
    }
}
