/*
 * IDLE state. Each frame it runs its gesture checks in order, drag-or-move detection before tap
 * detection, and stops at the first one that reports a match. Enter resets every check so that
 * nothing carries over from an earlier gesture.
 */
using UnityEngine;
using System.Collections.Generic;

public class InputAction_Idle : InputActionBase
{
    protected List<InputCheckBase>  m_checkList = new List<InputCheckBase>();
    public InputAction_Idle() : base(eINPUT_ACTION.IDLE)
    {
        m_checkList.Add(new InputCheck_ClickRotate());
        m_checkList.Add(new InputCheck_Click());
    }

    public override void Enter()
    {
        for (int i = 0; i < m_checkList.Count; ++i)
        {
            m_checkList[i].Init();
        }
    }

    public override void Update()
    {
        base.Update();

        for (int i = 0; i < m_checkList.Count; ++i)
        {
            m_checkList[i].Update();

            if (m_checkList[i].isCheck)
                break;
        }
    }

    public override void End()
    {
        base.End();
    }
}
