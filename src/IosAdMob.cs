/*
 * iOS AdMob back end that adds nothing to AdMobBase, so every call takes the base no-op behavior.
 */
using UnityEngine;

public class IosAdMob : AdMobBase
{
    public IosAdMob()
    {
    }
}
