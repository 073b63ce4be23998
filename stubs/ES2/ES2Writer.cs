// Stand-in for Easy Save 2's ES2Writer: collects tagged values, written to the file by Save.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

public sealed class ES2Writer : IDisposable
{
	readonly ES2File m_file;
	readonly Dictionary<string, string> m_tags = new Dictionary<string, string>();

	ES2Writer(ES2File file) { m_file = file; }

	public static ES2Writer Create(string path) { return new ES2Writer(ES2File.Parse(path)); }

	// A tag written twice keeps the last value.
	public void Write<T>(T value, string tag)
	{
		m_tags[tag] = JsonSerializer.Serialize(value);
	}

	// keepOtherTags: tags already in the file that were not written here are kept; otherwise the file holds only these tags.
	public void Save(bool keepOtherTags)
	{
		Dictionary<string, string> tags = m_tags;
		if (keepOtherTags && File.Exists(m_file.m_file))
		{
			tags = m_file.Load();
			foreach (KeyValuePair<string, string> t in m_tags)
				tags[t.Key] = t.Value;
		}
		m_file.Store(tags);
	}

	// Nothing is written without Save.
	public void Dispose() { m_tags.Clear(); }
}
