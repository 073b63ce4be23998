// Stand-in for Easy Save 2's ES2Reader: reads the tagged values of a file.
using System;
using System.Collections.Generic;
using System.Text.Json;

public sealed class ES2Reader : IDisposable
{
	Dictionary<string, string> m_tags;

	ES2Reader(Dictionary<string, string> tags) { m_tags = tags; }

	// Reads the whole file; throws when it is missing, damaged or the password is wrong.
	public static ES2Reader Create(string path) { return new ES2Reader(ES2File.Parse(path).Load()); }

	// Throws when the tag is not in the file or its value is not a T.
	public T Read<T>(string tag)
	{
		string json;
		if (!m_tags.TryGetValue(tag, out json))
			throw new KeyNotFoundException("ES2: no tag '" + tag + "' in the file");
		return JsonSerializer.Deserialize<T>(json);
	}

	public void Dispose() { m_tags = null; }
}
