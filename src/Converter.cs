using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Reads a typed value from a loaded save dictionary (values are strings such as "12", "True",
/// "English", or JSON numbers/bools); a missing or unreadable key gives the default.
/// </summary>
public static class Converter
{
	public static T Get<T>(Dictionary<string, object> _data, string _key, T _default)
	{
		object value;
		if (null == _data || false == _data.TryGetValue(_key, out value) || null == value)
			return _default;

		if (value is T)
			return (T)value;

		try
		{
			Type type = typeof(T);
			if (type.IsEnum)
			{
				string text = Convert.ToString(value, CultureInfo.InvariantCulture);
				return (T)Enum.Parse(type, text, true);
			}
			return (T)Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}
		catch (Exception)
		{
			return _default;
		}
	}
}
