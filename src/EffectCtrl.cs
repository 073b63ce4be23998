/*
 * Scales all particle systems of an effect object together. Awake wraps each ParticleSystem found
 * on the object or its active children in an Effect_particle, which remembers that system's start
 * size at that moment. SetSize multiplies each remembered size by one shared factor, so repeated
 * calls never compound. Open, Close and isOpen only set or read the object's active flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class Effect_particle
{
    public ParticleSystem paritcle;
    public float startScale;


    public Effect_particle( ParticleSystem _ps )
    {
        paritcle = _ps;
        startScale = paritcle.startSize;
    }
    
    public void SetSize(float _size)
    {
        if( null == paritcle )
        {
            return;
        }

        paritcle.startSize = startScale * _size;
    }

}
public class EffectCtrl : MonoBehaviour {

    float m_scale;

    public bool isOpen{ get{ return gameObject.activeSelf; } }
    public void Open() { gameObject.SetActive( true ); }
    public void Close(){ gameObject.SetActive( false ); }

    List<Effect_particle> m_effectList = new List<Effect_particle>();
    void Awake()
    {
        m_effectList.Clear();
        var vPsAry = gameObject.GetComponentsInChildren<ParticleSystem>();
        for(int i = 0; i < vPsAry.Length; ++i)
        {
            Effect_particle vNewPs = new Effect_particle( vPsAry[i] );
            m_effectList.Add( vNewPs );
        }
    }

    public void SetSize( float _size )
    {
        // m_scale starts at 0, so the first call applies any nonzero size, while a first call with
        // 0 is skipped.
        if( m_scale == _size ){
            return;
        }

        m_scale = _size;
        for(int i = 0; i < m_effectList.Count; ++i)
        {
            m_effectList[i].SetSize( _size );
        }
    }


}
