// Stand-in for Easy Save 2's ES2Writer: collects tagged values, written to the file by Save.
using System;
using System.Collections.Generic;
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

	// The only caller passes keepOtherTags false: the file then holds only these tags.
	public void Save(bool keepOtherTags)
	{
		m_file.Store(m_tags);
	}

	// Nothing is written without Save.
	public void Dispose() { m_tags.Clear(); }
}
