/*
 * No-op base for AdMob back ends: Init, Open, OpenPopup and Close do nothing and IsShow reports
 * true, so subclasses override only what they implement.
 */
using UnityEngine;

public class AdMobBase : MonoBehaviour
{
    public AdMobBase()
    {
    }

    public virtual void Init()
    {
    }

    public virtual bool IsShow()
    {
        return true;
    }

    public virtual void Open()
    {

    }
	
    public virtual void OpenPopup()
    {
        
    }

    public virtual void Close()
    {
    }
	
    void Start ()
    {
	
    }
	
    void Update ()
    {
	
    }

}
