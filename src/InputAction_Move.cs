/*
 * MOVE state. Until release, each frame passes the vertical pointer change since the last frame to
 * GameLogicMgr as camera movement, negated and scaled by 15 over the screen width. Example: 72 px
 * up on a 1080-wide screen gives -1. Release returns to IDLE.
 */
using UnityEngine;

public class InputAction_Move : InputActionBase
{
    protected Vector3 m_begin_t0 = Vector3.zero;

    public InputAction_Move() : base(eINPUT_ACTION.MOVE)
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
        else
        {
            Vector3 delta   = Input.mousePosition - m_begin_t0;
            m_begin_t0      = Input.mousePosition;

            MonoSingletonBase<GameLogicMgr>.instance.SetCameraMove(0, -delta.y /Screen.width * 15f);
        }
    }

    public override void End()
    {
        base.End();
    }
}
