/*
 * Cycles through the img objects, showing one at a time for showTime seconds each.
 */
using UnityEngine;

public class UIShowRankScore : MonoBehaviour
{
    public GameObject[]     img;
    public float            showTime = 3f;

    float                   m_time;
    int                     m_index;


    public void SetImg( int _index )
    {
        m_time  = 0f;
        m_index = _index;

        // Out-of-range indices wrap: below 0 goes to the last image, and at or past the end goes
        // to 0, so three images show 0, 1, 2, 0.
        if( _index < 0 )
        { m_index   = img.Length-1; }

        if( _index >= img.Length  )
        { m_index   = 0; }

        for( int i = 0; i < img.Length; ++i )
        { img[i].SetActive( (i == m_index) ); }
    }


	void Start ()
    {
        SetImg(0);
	}
	
	void Update ()
    {
        m_time  += Time.deltaTime;
        if( showTime <= m_time )
        {
            SetImg(m_index+1);
        }
	}
}
