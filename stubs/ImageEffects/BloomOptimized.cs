// Stand-in for Unity Standard Assets' BloomOptimized camera effect; nothing renders here, so it is only a switch (enabled).
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class BloomOptimized : MonoBehaviour
	{
	}
}
