// Stand-in for the Stan's Assets plugin singleton (SA.Common.Pattern.Singleton); the native plugins are not available here.
using UnityEngine;

namespace SA.Common.Pattern
{
    // Made on first access on its own object that survives scene loads.
    public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        static T ms_instance = null;

        public static T Instance
        {
            get
            {
                if (null == ms_instance)
                {
                    GameObject go = new GameObject(typeof(T).Name);
                    Object.DontDestroyOnLoad(go);
                    ms_instance = go.AddComponent<T>();
                }
                return ms_instance;
            }
        }
    }
}
