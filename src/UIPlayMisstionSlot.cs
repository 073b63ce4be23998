/*
 * Shows one stage slot's 3D model in the UI and moves it through a small state machine each frame.
 * Open clones the slot's animated object under attachParent, starts its animation and resets the
 * idle swing. While IDLE, the model swings between yaw 135 and 225, and a button press reverses
 * the swing. When mapwavedata reports isFinded, the model runs to closeMovePos and then the slot
 * closes. START_MOVE walks the model to startPos and returns it to IDLE.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPlayMisstionSlot : MonoBehaviour
{    
    public enum eSTATE
    {
        START_MOVE = 0,
        IDLE = 1, 
        MOVE = 2,
        CLOSE = 3,
    }

    public eSTATE         m_state = eSTATE.IDLE;
    public  Button        btnClick;
    public GameObject     attachParent;
    public GameObject     model;
    public Animation      model_ani;
    public StageSlot      mapwavedata;
    public GameObject     imgFind;

    public Vector3  startPos;
    public Vector3  closeMovePos;

    /// <summary>
    /// Holds the idle yaw. Open and InitModelRot configure it, and Update advances it only in IDLE.
    /// </summary>
    TargetValue               m_rotvalue      = new TargetValue();

#region vars

    [SerializeField]
    protected AnimationState m_animState;

#endregion

#region protected Method

    void OnClick_Action()
    {
        // Presses are ignored while m_rotvalue reports movement, so the target flips only after a
        // swing has finished.
        if( m_rotvalue.isMoveing )
        { return; }

        // Targets are set here only to the literals 135 and 225, so an exact comparison against
        // 135 picks the opposite end.
        if( m_rotvalue.getTarget == 135f )
        { m_rotvalue.SetTarget( 225f ); }
        else
        { m_rotvalue.SetTarget( 135f ); }
    }

    public void Close()
    {
        if( null != model )
        { Destroy( model ); }

        model_ani = null;

        if( null != imgFind )
        { imgFind.SetActive( false ); }
    }

    public void Open( StageSlot _slot )
    {
        m_state      = eSTATE.IDLE;
        mapwavedata  = _slot;

        if( null != model )
        { Destroy( model ); }

        // Clones the slot's Animation object when there is one, otherwise the whole slot object,
        // under attachParent (Awake defaults this to this object).
        model   = Instantiate( ( null != _slot.ani ) ? _slot.ani.gameObject : _slot.gameObject, attachParent.transform );
        if( null == model )
        { return; }

        ResUtil.SetChildLayer( model.transform, "UI" );

        model.transform.localRotation = Quaternion.AngleAxis(135f, Vector3.up );
        model.transform.position      = Vector3.zero;
        // localPosition is assigned last, so the model ends at the parent's origin whatever the
        // world-space assignment before it did.
        model.transform.localPosition = Vector3.zero;
        model.transform.localScale    = new Vector3(50f, 50f, 50f);

        model_ani = model.GetComponentInChildren<Animation>();
        // Without an Animation, Open stops here, so imgFind is left as it was and the idle
        // rotation is not reset.
        if( null == model_ani )
        {
            Debug.LogError("UIMsisstionSlot::Open()[ null == Animation ]");
            return;
        }
        model_ani.Play();

        if( null != imgFind )
        { imgFind.SetActive( false ); }

        InitModelRot();
    }

    public void InitModelRot()
    {
        m_rotvalue.SetValue( 135f );
        m_rotvalue.SetTarget( 225f );
        m_rotvalue.SetSpeed( 70f );

    }

    void Awake()
    {
        if( null == attachParent )
        { attachParent = gameObject; }

        if( null != btnClick )
        { btnClick.onClick.AddListener(OnClick_Action); }
    }

    public void RunAniPlay()
    {
        if( null == model_ani )
        { return; }

        if( null != model_ani.GetClip("run01_01") )
        { model_ani.CrossFade("run01_01"); }
        else
        { Debug.LogError("no have run01_01"); }
    }

    void Update()
    {
        if( null == mapwavedata )
        { return; }

        if( eSTATE.START_MOVE == m_state && null != model_ani )
        {
            // y is zeroed so the walk to startPos stays on the horizontal plane; the MOVE branch
            // keeps the vertical difference.
            Vector3 dist    = startPos - model_ani.transform.position;
            dist.y          = 0f;

            // The model moves 2 units per second. At deltaTime 0.02 the step is 0.04, and once
            // 0.04 or less remains it snaps onto the target rather than overshooting.
            float movedist  = 2f * Time.deltaTime;

            model_ani.transform.rotation = Mover.GetRotateY( model_ani.transform.rotation, dist.normalized, 10f );

            if( movedist < dist.magnitude )
            {
                Vector3 movedir                 = dist.normalized * movedist;
                model_ani.transform.position   += movedir;
            }
            else
            {
                model_ani.transform.position   += dist;
                m_state = eSTATE.IDLE;
                InitModelRot();
                model_ani.CrossFade( model_ani.clip.name );
            }
        }
        else if( m_state == eSTATE.IDLE )
        {
            // The slot data's isFinded flag ends idling: the run clip starts and the state changes
            // in the same frame.
            if( mapwavedata.isFinded )
            {
                RunAniPlay();
                m_state = eSTATE.MOVE;
            }
            else
            {
                m_rotvalue.Update();
                model.transform.localRotation = Quaternion.AngleAxis(m_rotvalue.getValue, Vector3.up );
            }
        }
        else if( m_state == eSTATE.MOVE && null != model_ani )
        {
            Vector3 dist    = closeMovePos - model_ani.transform.position;
            float movedist  = 2f * Time.deltaTime;

            model_ani.transform.rotation = Mover.GetRotateY( model_ani.transform.rotation, dist.normalized, 10f );

            if( movedist < dist.magnitude )
            {
                Vector3 movedir                 = dist.normalized * movedist;
                model_ani.transform.position   += movedir;
            }
            else
            {
                model_ani.transform.position   += dist;
                m_state = eSTATE.CLOSE;
            }
        }
        else if( m_state == eSTATE.CLOSE )
        {
            // The state stays CLOSE, so Close is called again on every later frame.
            Close();
        }
    }

#endregion
}
