/// <summary>
/// Plain (non-MonoBehaviour) singleton: the instance is made on first access and kept.
/// </summary>
public class XcSingleton<T> where T : class, new()
{
	static T m_instance = null;

	public static T Instance
	{
		get
		{
			if (null == m_instance)
				m_instance = new T();
			return m_instance;
		}
	}
}
