// Stand-in for CodeStage Anti-Cheat Toolkit's ObscuredPrefs: PlayerPrefs entries whose value is stored masked.
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public static class ObscuredPrefs
	{
		public static void SetInt(string key, int value)
		{
			PlayerPrefs.SetString(key, Mask(key, BitConverter.GetBytes(value)));
		}

		// The default when the key is missing or its stored value is not a masked int.
		public static int GetInt(string key, int defaultValue)
		{
			if (!PlayerPrefs.HasKey(key))
				return defaultValue;
			byte[] bytes = Unmask(key, PlayerPrefs.GetString(key, ""));
			if (bytes == null || bytes.Length != sizeof(int))
				return defaultValue;
			return BitConverter.ToInt32(bytes, 0);
		}

		// Base64 of the bytes XOR a mask made from the key.
		static string Mask(string key, byte[] plain)
		{
			byte[] mask = KeyMask(key);
			byte[] masked = new byte[plain.Length];
			for (int i = 0; i < plain.Length; i++)
				masked[i] = (byte)(plain[i] ^ mask[i % mask.Length]);
			return Convert.ToBase64String(masked);
		}

		static byte[] Unmask(string key, string stored)
		{
			byte[] masked;
			try { masked = Convert.FromBase64String(stored); }
			catch (FormatException) { return null; }
			byte[] mask = KeyMask(key);
			for (int i = 0; i < masked.Length; i++)
				masked[i] = (byte)(masked[i] ^ mask[i % mask.Length]);
			return masked;
		}

		static byte[] KeyMask(string key)
		{
			return SHA256.HashData(Encoding.UTF8.GetBytes("ObscuredPrefs:" + key));
		}
	}
}
