/*
 * Drives camera control and tapping on the play field every frame. A press that does not start on
 * the UI begins tracking. While the button is held, DownUpdate sums pointer travel per axis to
 * pick horizontal mode (camera rotation) or vertical mode (camera move), and feeds each frame's
 * pointer delta, scaled by the rates from ResetDelta, to GameLogicMgr. A release counts as a tap
 * only if the pointer never moved past the EventSystem drag threshold; the tap goes to
 * RoomStageMgr when it exists, otherwise to StageInput. Multi-touch cancels the gesture.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class InputActionMgr : FsmClass<eINPUT_ACTION>
{
    /// <summary>
    /// Which axis the current drag controls; it stays NONE until one axis has accumulated more
    /// travel than the other.
    /// </summary>
    public enum eSTATE
    {
        NONE,
        MOVE_X,
        MOVE_Y,
    }

    /// <summary>
    /// Created on first access to instance, whose constructor also reads the sensitivity settings.
    /// </summary>
    static InputActionMgr       m_instnace  = null;
    /// <summary>
    /// Pointer position at the previous frame, used for per-frame deltas; m_downMousePos keeps the
    /// press point for the tap test.
    /// </summary>
    Vector3                     m_mousePos  = Vector3.zero;
    Vector3                     m_downMousePos = Vector3.zero;

    eSTATE                      m_eState        = eSTATE.NONE;
    float                       m_distance_x    = 0.0f;
    float                       m_distance_y    = 0.0f;
    /// <summary>
    /// Seconds the button has been held in this gesture; from 0.2 s on, the axis totals are clamped
    /// every frame.
    /// </summary>
    float m_changeTime  = 0.0f;
    bool                        m_isDownEvent   = false;
    /// <summary>
    /// Pixel-to-camera scale factors computed by ResetDelta.
    /// </summary>
    float                       _rate_x         = 1f;
    float                       _rate_y         = 1f;
    /// <summary>
    /// Cleared once the pointer strays beyond the drag threshold, so that the release is not
    /// treated as a tap.
    /// </summary>
    bool                        m_isClickUpEnable = true;

    public static InputActionMgr instance
    {
        get
        {
            if (null == m_instnace)
                m_instnace = new InputActionMgr();
            return m_instnace;
        }
    }

    public InputActionMgr()
    {
        ResetDelta();
    }

    /// <summary>
    /// Called once by the constructor; the rates reflect the stored settings and the screen size at
    /// that moment until ResetDelta is called again.
    /// </summary>
    public void ResetDelta ()
    {
        int move_delta = ObscuredPrefs.GetInt("movedelta", 2);
        int rot_delta = ObscuredPrefs.GetInt("rotDelta", 2);

        float moveDeltaPer = 1;
        float rotDeltaPer = 1;
        float deltaPer = 0.30f;

        // Levels 0 to 4 (default 2) map in steps of 0.3 to multipliers of 0.4, 0.7, 1, 1.3 and
        // 1.6; a stored value outside 0 to 4 keeps 1.
        switch ( move_delta )
        {
            case 0: moveDeltaPer = 1 - deltaPer* 2.0f; break;
            case 1: moveDeltaPer = 1 - deltaPer; break;
            case 2: moveDeltaPer = 1; break;
            case 3: moveDeltaPer = 1 + deltaPer; break;
            case 4: moveDeltaPer = 1 + deltaPer * 2.0f; break;
        }

        switch ( rot_delta )
        {
            case 0: rotDeltaPer = 1 - deltaPer * 2.0f; break;
            case 1: rotDeltaPer = 1 - deltaPer; break;
            case 2: rotDeltaPer = 1; break;
            case 3: rotDeltaPer = 1 + deltaPer; break;
            case 4: rotDeltaPer = 1 + deltaPer * 2.0f; break;
        }

        // Dividing by the screen size keeps a given fractional swipe equally strong: a
        // 1500-pixel-wide screen at level 2 gives _rate_x = 7500/1500 = 5, and an 800-pixel-tall
        // screen at level 4 gives _rate_y = 2 * 1.6 = 3.2.
        _rate_x = (7500f / Screen.width) * rotDeltaPer;
        _rate_y = (1600f / Screen.height) * moveDeltaPer;
    }

    /// <summary>
    /// Returns true when a ray from the active dialog's UI camera through the pointer hits a
    /// UI-layer collider within 6000 units. UIPlayDlg takes priority over UIRoomDlg, and with
    /// neither present the result is false.
    /// </summary>
    public static bool IsCheckUIRect()
    {
        // ui판단.
        Camera ui_camera    = null;
        if (null != UIPlayDlg.instance)
        {
            ui_camera = UIPlayDlg.instance.uiCamera;
        }
        else if (null != MonoSingletonBase<UIRoomDlg>.instance)
        {
            ui_camera = MonoSingletonBase<UIRoomDlg>.instance.uiCamera;
        }

        if (null == ui_camera)
            return false;

        Ray ray = ui_camera.ScreenPointToRay(Input.mousePosition);
        RaycastHit rayhit;
        if (Physics.Raycast(ray, out rayhit, 6000f, 1 << LayerMask.NameToLayer("UI")))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Abandons the current gesture: it clears the axis totals, the mode, the hold time and the
    /// down flag, and re-enables tap-on-release.
    /// </summary>
    void EndEvent()
    {
        m_distance_x    = 0.0f;
        m_distance_y    = 0.0f;
        m_eState        = eSTATE.NONE;
        m_isDownEvent   = false;
        m_changeTime    = 0.0f;
        m_isClickUpEnable = true;
    }

    public override void Update()
    {
        // Two or more touches cancel the gesture on every frame they persist.
        if (Input.touchCount > 1)
        {
            EndEvent();
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            // A press that starts over the UI is not tracked at all.
            if (InputActionMgr.IsCheckUIRect())
            {
                EndEvent();
                return;
            }

            // A fresh press restarts every gesture accumulator from the press point.
            m_changeTime    = 0.0f;
            m_distance_x    = 0.0f;
            m_distance_y    = 0.0f;
            m_mousePos      = Input.mousePosition;
            m_downMousePos  = Input.mousePosition;


            m_isDownEvent   = true;
            m_isClickUpEnable = true;
        }

        if (false == m_isDownEvent)
            return;

        DownUpdate();

        // When the release is not a tap, m_isDownEvent stays true until the next press resets it;
        // DownUpdate does nothing in that time because the button is up.
        if (Input.GetMouseButtonUp(0) && m_isClickUpEnable)
        {
            m_isDownEvent   = false;
            // Room-scene taps go to RoomStageMgr; otherwise the UI is checked again at release
            // time before the tap reaches the stage.
            if (null != MonoSingletonBase<RoomStageMgr>.instance)
            {
                MonoSingletonBase<RoomStageMgr>.instance.Update_InputClick();
            }
            else
            {
                if (false == InputActionMgr.IsCheckUIRect())
                    StageInput();
            }
        }
    }

    public void DownUpdate()
    {
        if (Input.GetMouseButton(0))
        {
            // Travel is summed as absolute per-axis distance since the last frame, so
            // back-and-forth motion keeps accumulating.
            float xDistance = Mathf.Abs(m_mousePos.x - Input.mousePosition.x);
            float yDistance = Mathf.Abs(m_mousePos.y - Input.mousePosition.y);

            m_distance_x += xDistance;
            m_distance_y += yDistance;

            // The mode switches only when the other axis's total strictly overtakes. Equal totals
            // keep the current mode, and starting from NONE they leave it NONE, as with a
            // stationary hold.
            if (eSTATE.MOVE_X == m_eState)
            {
                if (m_distance_x < m_distance_y)
                {
                    m_eState = eSTATE.MOVE_Y;
                }
            }
            else if (eSTATE.MOVE_Y == m_eState)
            {
                if (m_distance_x > m_distance_y)
                {
                    m_eState = eSTATE.MOVE_X;
                }
            }
            else
            {
                if (m_distance_x > m_distance_y)
                {
                    m_eState = eSTATE.MOVE_X;
                }
                else if (m_distance_x < m_distance_y)
                {
                    m_eState = eSTATE.MOVE_Y;
                }
            }

            m_changeTime += Time.deltaTime;
            // Past 0.2 s the totals are reset each frame to 10 on the leading axis and 0 on the
            // other, so switching needs a single frame to beat that margin. Example: with X
            // leading, a frame with dx 2 and dy 15 gives 12 against 15, the mode becomes MOVE_Y,
            // and Y is reset to 10.
            if (m_changeTime >= 0.2f)
            {
                if (m_distance_x > m_distance_y)
                    {m_distance_x = 10; m_distance_y = 0;}
                else
                    {m_distance_y = 10; m_distance_x = 0;}
            }

            // The camera is driven by this frame's delta, not by the totals, scaled by the rate
            // and the frame time. Example: 20 px at _rate_x 5 and 0.016 s passes 1.6 to
            // SetCameraRot. The vertical move is negated.
            Vector3 delta = Input.mousePosition - m_mousePos;

            if (eSTATE.MOVE_X == m_eState)
            {
                delta.x = delta.x * _rate_x * Time.deltaTime;
                MonoSingletonBase<GameLogicMgr>.instance.SetCameraRot(delta.x, 0);
            }


            if (eSTATE.MOVE_Y == m_eState)
            {
                delta.y = delta.y * _rate_y * Time.deltaTime;
                MonoSingletonBase<GameLogicMgr>.instance.SetCameraMove(0, -delta.y);
            }

            m_mousePos = Input.mousePosition;

            // Requires an EventSystem in the scene. The straight-line distance from the press
            // point, not the path length, decides whether the release can still count as a tap.
            if (Vector3.Distance(m_downMousePos, Input.mousePosition) >= UnityEngine.EventSystems.EventSystem.current.pixelDragThreshold)
            {
                m_isClickUpEnable = false;
            }
        }
    }

    /// <summary>
    /// With the time gauge unusable, a tap plays a limit sound and marks the spot as no-select.
    /// Otherwise it casts up to 37 rays: first the tap point, then 19 points on a 16-pixel ring at
    /// 20-degree steps, then 17 points on a 10-pixel ring offset by 10 degrees. It stops at the
    /// first Default-layer hit that carries a StageSlotCollider.
    /// </summary>
    public void StageInput()
    {
        Vector3 mousePos = Input.mousePosition;
        Camera cam     = Camera.main;

        RaycastHit hit;
        // This path requires the play dialog to exist, since its camera is used before any null
        // check.
        Vector3 mouseWorldPos = UIPlayDlg.instance.uiCamera.ScreenToWorldPoint(mousePos);

        if (UIPlayDlg.instance != null && !UIPlayDlg.instance.timegauage.isUseEnable)
        {
            SoundMgr.Instance.PlayEffectSound("sound/play_touch_limit");
            UIPlayDlg.instance.SetNoSelectTime(mouseWorldPos);
        }
        else
        {
            UIPlayDlg.instance.SetSelectTime(mouseWorldPos);

            bool isFind = false;
            int dirCount = 0;
            int dirType = 0;
            for (int i = 0; i < 37; ++i)
            {
                Vector3 dir = Vector3.zero;
                if (i != 0)
                {
                    if (dirType == 0)
                    {
                        dir = Quaternion.AngleAxis(dirCount * 20f, Vector3.forward) * Vector3.left * 16f;
                        dirCount++;
                        if (dirCount >= 19)
                        {
                            dirCount = 0;
                            dirType  = 1;
                        }
                    } else
                    {
                        dir = Quaternion.AngleAxis(dirCount * 20f + 10f, Vector3.forward) * Vector3.left * 10f;
                        dirCount++;
                    }
                }

                dir = mousePos + dir;

                Ray ray = cam.ScreenPointToRay(dir);
         

                if (Physics.Raycast(ray, out hit, 10000f, 1 << LayerMask.NameToLayer("Default")))
                {
                    StageSlotCollider stageSlotCollider = hit.collider.gameObject.GetComponent<StageSlotCollider>();
                    if (null != stageSlotCollider)
                    {
                        if (MonoSingletonBase<GameLogicMgr>.instance.IsFindEnable(stageSlotCollider.slot))
                        {
                            isFind = stageSlotCollider.slot.SetFind();
                        }

                        // The first slot collider hit ends the search even when that slot cannot
                        // be found, so it shadows any neighbouring slots.
                        break;
                    }
                }
            }

            // A tap that finds nothing, either no slot or SetFind returning false, costs time on
            // the gauge and plays the fail sound.
            if (UIPlayDlg.instance != null && !isFind)
            {
                // 시간감소.
                UIPlayDlg.instance.timegauage.SetClick();

                SoundMgr.Instance.PlayEffectSound("sound/play_touch_fail");
            }
        }
    }
}
