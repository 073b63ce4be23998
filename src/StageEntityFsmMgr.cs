using UnityEngine;

/// <summary>
/// Stage Entity FSM 매니저 여라분들의 입맛대로 넣으면 됩니다.
/// </summary>
[System.Serializable]
public class StageEntityFsmMgr : FsmClass<eSTAGE_ENTITY_STATE> {
}
