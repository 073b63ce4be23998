/*
 * Wires the play-screen control buttons. The rotate and zoom buttons get press actions, reset
 * restarts the game logic, and the active button shows or hides a group of input controls.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPlayInput : MonoBehaviour
{
	public UIButton btnRot_left;
	public UIButton btnRot_right;
	public UIButton btnZoom_add;
	public UIButton btnZoom_min;
    public Button btnReset;
    public Button btnActive;

    public GameObject   inputParent;


	void OnRot_Left()
	{
	}
	void OnRot_Right()
	{
	}
	void OnZoom_add()
	{
	}
	void OnZoom_min()
	{
	}
    /// <summary>
    /// Passes the reset straight to the game logic singleton.
    /// </summary>
    void OnClick_reset()
    {
        MonoSingletonBase<GameLogicMgr>.instance.Reset();
    }

    void OnClick_Active()
    {
        if (null == inputParent)
            return;
        inputParent.SetActive(!inputParent.activeSelf);
    }

    /// <summary>
    /// Every button is optional and is skipped when unassigned. The input group is hidden here, so
    /// the first press of the active button shows it.
    /// </summary>
    void Awake()
	{
		if(null != btnRot_left)
		{
			btnRot_left.pressedActionEvent = new UnityEngine.Events.UnityAction(OnRot_Left);
		}
		if (null != btnRot_right)
		{
			btnRot_right.pressedActionEvent = new UnityEngine.Events.UnityAction(OnRot_Right);
		}

		if (null != btnZoom_add)
		{
			btnZoom_add.pressedActionEvent = new UnityEngine.Events.UnityAction(OnZoom_add);
		}
		if (null != btnZoom_min)
		{
			btnZoom_min.pressedActionEvent = new UnityEngine.Events.UnityAction(OnZoom_min);
		}

		if(null != btnReset)
		{
			btnReset.onClick.AddListener( OnClick_reset );
		}

		if(null != btnActive)
		{
			btnActive.onClick.AddListener( OnClick_Active );
		}

        if(null != inputParent)
        {
            inputParent.SetActive( false );
        }
	}	

    // Use this for initialization
    void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
