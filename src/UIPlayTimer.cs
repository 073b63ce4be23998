/*
 * Draws the play-time gauge and the markers placed along it. SetTime shrinks the fill, slides the
 * bar, shifts the hue and speeds up the bar animation as time runs out. Start captures the
 * starting color before the first SetTime. Reset places the star marker and spawns one trap icon
 * for each selected item, positioned along the gauge width. Update plays the star-fail feedback
 * once when the star condition is lost.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPlayTimer : MonoBehaviour
{
    public Image            imgTime;
    public Image            imgTimeBar;
    public GameObject       imgStar;
    public Animation        starAni;
    public Animation        barAni;

    public GameObject[]     imgTrap_ice;
    public GameObject[]     imgTrap_poison;
    public GameObject[]     imgTrap_light;

    /// <summary>
    /// Holds the hue, saturation and value of imgTime's initial color in x, y and z; these stay
    /// zero until Start reads them.
    /// </summary>
    Vector3                 m_startColor    = Vector3.zero;
    RectTransform           imgTimeRect     = null;
    /// <summary>
    /// Latches the star failure so the sound and animation fire once per Reset.
    /// </summary>
    bool                    m_isStarFailed  = false;
    AnimationState          m_barState      = null;

    public void SetTime( float _percent )
    {
        if( null == imgTime )
        { return; }

        imgTime.fillAmount  = _percent;

        if( null == imgTimeRect )
        { imgTimeRect = imgTime.gameObject.GetComponent<RectTransform>(); }

        // Places the bar at half the width minus the filled width. With width 400 and fill 0.25
        // that is x = 200 - 100 = 100; a full fill gives -200.
        imgTimeBar.transform.localPosition  = new Vector3( imgTimeRect.rect.width*0.5f - imgTimeRect.rect.width*imgTime.fillAmount
                                                          ,-15f
                                                          ,0f);
        // Hue moves from the starting hue toward 1 as percent drops: a start hue of 0.3 at percent
        // 0.5 gives 0.65. Saturation and value keep their starting levels.
        float hue   = Mathf.Lerp( m_startColor.x, 1f, 1f - _percent );
        imgTime.color   = Color.HSVToRGB( hue, m_startColor.y, m_startColor.z ) ;

        if( null != m_barState )
        {
            // Speed rises from 1 at a full gauge to 2 at an empty one; Max holds any percent above
            // 1 at speed 1.
            m_barState.speed    = 1f + Mathf.Max(0f, (1f-_percent) );
        }
    }

    public void Reset()
    {
        if( null == imgTimeRect )
        { imgTimeRect = imgTime.gameObject.GetComponent<RectTransform>(); }

        m_isStarFailed              = false;

        // Event stages hide the star marker; Update also skips star checks on those maps.
        if( GameBaseMgr.Instance.getMapRecord.type_kind == eMAP_KIND.event_stage )
        {
            imgStar.SetActive(false);
        }
        else
        { imgStar.SetActive(true); }

        starAni.Play("heart_reset");
        // Fractions are measured from the gauge's left edge: width 400 and star_percent 0.3 give x
        // = -200 + 120 = -80.
        imgStar.transform.localPosition = new Vector3( -imgTimeRect.rect.width*0.5f + imgTimeRect.rect.width*GameLogicMgr.instance.curSelectRecord.star_percent
                                                       , 0f
                                                       , 0f);

        for( int i = 0; i < GameLogicMgr.instance.curSelectDataList.Count; ++i )
        {
            // Suffixes _1 to _3 pick array entries 0 to 2. A kind outside these nine cases keeps
            // the icon it already had, which is still attached and positioned below.
            switch( GameLogicMgr.instance.curSelectDataList[i].kind )
            {
            case SelectDataRecord.eKIND.ice_1:
                GameLogicMgr.instance.curSelectDataList[i].icon = Instantiate( imgTrap_ice[0] );
                break;
            case SelectDataRecord.eKIND.ice_2:
                GameLogicMgr.instance.curSelectDataList[i].icon = Instantiate( imgTrap_ice[1] );
                break;
            case SelectDataRecord.eKIND.ice_3:
                GameLogicMgr.instance.curSelectDataList[i].icon = Instantiate( imgTrap_ice[2] );
                break;
            case SelectDataRecord.eKIND.light_1:
                GameLogicMgr.instance.curSelectDataList[i].icon = Instantiate( imgTrap_light[0] );
                break;
            case SelectDataRecord.eKIND.light_2:
                GameLogicMgr.instance.curSelectDataList[i].icon = Instantiate( imgTrap_light[1] );
                break;
            case SelectDataRecord.eKIND.light_3:
                GameLogicMgr.instance.curSelectDataList[i].icon = Instantiate( imgTrap_light[2] );
                break;
            case SelectDataRecord.eKIND.poison_1:
                GameLogicMgr.instance.curSelectDataList[i].icon = Instantiate( imgTrap_poison[0] );
                break;
            case SelectDataRecord.eKIND.poison_2:
                GameLogicMgr.instance.curSelectDataList[i].icon = Instantiate( imgTrap_poison[1] );
                break;
            case SelectDataRecord.eKIND.poison_3:
                GameLogicMgr.instance.curSelectDataList[i].icon = Instantiate( imgTrap_poison[2] );
                break;
            }

            ResUtil.SetAttach( GameLogicMgr.instance.curSelectDataList[i].icon.transform, transform );
            GameLogicMgr.instance.curSelectDataList[i].icon.transform.localPosition = new Vector3( -imgTimeRect.rect.width*0.5f + imgTimeRect.rect.width*GameLogicMgr.instance.curSelectDataList[i].appear_percent
                                                                                                    , 0f
                                                                                                    , 0f );

        }
    }

    void Start()
    {
        if( null != imgTime )
        { Color.RGBToHSV( imgTime.color, out m_startColor.x, out m_startColor.y, out m_startColor.z ); }

        // Runs after the HSV capture so the first hue comes from the real starting color.
        // m_barState is still null at this point, so bar speed is not set.
        SetTime( 1f );

        if( null != barAni )
        { m_barState    = barAni["scale02"]; }
    }

    void Update()
    {
        if( GameLogicMgr.instance.getLogicMgr.getCurStateType != eGAME_LOGIC.play )
        { return; }

        if( GameBaseMgr.Instance.getMapRecord.type_kind == eMAP_KIND.event_stage )
        { return; }

        if( !m_isStarFailed && !GameLogicMgr.instance.IsSuccStar() )
        {
            m_isStarFailed  = true;
            SoundMgr.Instance.PlayEffectSound("sound/play_heart_fall");
            starAni.Play("heart_fail");
        }
    }
}
