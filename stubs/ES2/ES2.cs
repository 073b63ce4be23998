// Stand-in for Easy Save 2: a file of tagged values (a JSON object tag -> value), encrypted when the path asks for it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

public static class ES2
{
	public static bool Exists(string path)
	{
		return File.Exists(ES2File.Parse(path).m_file);
	}
}

// The path "<file>?encrypt=true&password=XYZ": the file name and its settings.
internal sealed class ES2File
{
	internal string m_file;
	internal bool m_encrypt;
	internal string m_password = "";

	const int SaltSize = 16, NonceSize = 12, TagSize = 16, Iterations = 10000;

	internal static ES2File Parse(string path)
	{
		ES2File f = new ES2File();
		int q = path.IndexOf('?');
		f.m_file = q < 0 ? path : path.Substring(0, q);
		if (q >= 0)
			foreach (string pair in path.Substring(q + 1).Split('&'))
			{
				int eq = pair.IndexOf('=');
				string key = eq < 0 ? pair : pair.Substring(0, eq);
				string value = eq < 0 ? "" : Uri.UnescapeDataString(pair.Substring(eq + 1));
				if (key == "encrypt")
					f.m_encrypt = value == "true";
				else if (key == "password")
					f.m_password = value;
			}
		return f;
	}

	// The tags in the file, each as its JSON text. Throws when the file is damaged or the password is wrong.
	internal Dictionary<string, string> Load()
	{
		byte[] bytes = File.ReadAllBytes(m_file);
		if (m_encrypt)
			bytes = Decrypt(bytes);
		Dictionary<string, string> tags = new Dictionary<string, string>();
		using (JsonDocument doc = JsonDocument.Parse(bytes))
		{
			if (doc.RootElement.ValueKind != JsonValueKind.Object)
				throw new IOException("ES2: " + m_file + " is not an Easy Save file");
			foreach (JsonProperty p in doc.RootElement.EnumerateObject())
				tags[p.Name] = p.Value.GetRawText();
		}
		return tags;
	}

	internal void Store(Dictionary<string, string> tags)
	{
		byte[] bytes;
		using (MemoryStream stream = new MemoryStream())
		{
			using (Utf8JsonWriter writer = new Utf8JsonWriter(stream))
			{
				writer.WriteStartObject();
				foreach (KeyValuePair<string, string> t in tags)
				{
					writer.WritePropertyName(t.Key);
					writer.WriteRawValue(t.Value);
				}
				writer.WriteEndObject();
			}
			bytes = stream.ToArray();
		}
		if (m_encrypt)
			bytes = Encrypt(bytes);
		string dir = Path.GetDirectoryName(Path.GetFullPath(m_file));
		Directory.CreateDirectory(dir);
		File.WriteAllBytes(m_file, bytes);
	}

	// salt | nonce | tag | ciphertext, AES-GCM with a key made from the password by PBKDF2.
	byte[] Encrypt(byte[] plain)
	{
		byte[] salt = RandomNumberGenerator.GetBytes(SaltSize);
		byte[] nonce = RandomNumberGenerator.GetBytes(NonceSize);
		byte[] tag = new byte[TagSize];
		byte[] cipher = new byte[plain.Length];
		using (AesGcm aes = new AesGcm(Key(salt), TagSize))
			aes.Encrypt(nonce, plain, cipher, tag);
		byte[] result = new byte[SaltSize + NonceSize + TagSize + cipher.Length];
		Buffer.BlockCopy(salt, 0, result, 0, SaltSize);
		Buffer.BlockCopy(nonce, 0, result, SaltSize, NonceSize);
		Buffer.BlockCopy(tag, 0, result, SaltSize + NonceSize, TagSize);
		Buffer.BlockCopy(cipher, 0, result, SaltSize + NonceSize + TagSize, cipher.Length);
		return result;
	}

	// A wrong password or any changed byte fails the tag check and throws.
	byte[] Decrypt(byte[] data)
	{
		int head = SaltSize + NonceSize + TagSize;
		if (data.Length < head)
			throw new CryptographicException("ES2: " + m_file + " is too short to be an encrypted save");
		byte[] salt = new byte[SaltSize], nonce = new byte[NonceSize], tag = new byte[TagSize];
		byte[] cipher = new byte[data.Length - head];
		Buffer.BlockCopy(data, 0, salt, 0, SaltSize);
		Buffer.BlockCopy(data, SaltSize, nonce, 0, NonceSize);
		Buffer.BlockCopy(data, SaltSize + NonceSize, tag, 0, TagSize);
		Buffer.BlockCopy(data, head, cipher, 0, cipher.Length);
		byte[] plain = new byte[cipher.Length];
		using (AesGcm aes = new AesGcm(Key(salt), TagSize))
			aes.Decrypt(nonce, cipher, tag, plain);
		return plain;
	}

	byte[] Key(byte[] salt)
	{
		return Rfc2898DeriveBytes.Pbkdf2(Encoding.UTF8.GetBytes(m_password), salt, Iterations, HashAlgorithmName.SHA256, 32);
	}
}
