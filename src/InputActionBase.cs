/*
 * Common base for input FSM states: Enter does nothing, while Update and End defer to FsmState, so
 * subclasses call base and add their own behavior.
 */
using UnityEngine;

public class InputActionBase : FsmState<eINPUT_ACTION>
{
    public InputActionBase(eINPUT_ACTION _state) : base(_state)
    {
        
    }

    public override void Enter()
    {
        
    }

    public override void Update()
    {
        base.Update();
    }

    public override void End()
    {
        base.End();
    }
}
