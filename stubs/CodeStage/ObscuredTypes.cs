// Stand-in for CodeStage Anti-Cheat Toolkit's obscured types: the value is kept XOR-masked with a random key in memory.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	internal static class ObscuredKey
	{
		// A new key for every stored value; default(struct) has key 0 and masked 0, which reads as 0 / false.
		internal static int NewInt() { return Random.Shared.Next(1, int.MaxValue); }
		internal static long NewLong() { return Random.Shared.NextInt64(1, long.MaxValue); }
	}

	[Serializable]
	public struct ObscuredInt
	{
		int m_key;
		int m_masked;

		ObscuredInt(int value) { m_key = ObscuredKey.NewInt(); m_masked = value ^ m_key; }

		int Value { get { return m_masked ^ m_key; } }

		public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
		public static implicit operator int(ObscuredInt value) { return value.Value; }
		/// <summary>
		/// In this stub only ++ is defined on ObscuredInt and only -- on ObscuredFloat, whereas
		/// Anti-Cheat Toolkit's ObscuredInt and ObscuredFloat define both.
		/// </summary>
		public static ObscuredInt operator ++(ObscuredInt value) { return new ObscuredInt(value.Value + 1); }

		public override string ToString() { return Value.ToString(); }
	}

	[Serializable]
	public struct ObscuredLong
	{
		long m_key;
		long m_masked;

		ObscuredLong(long value) { m_key = ObscuredKey.NewLong(); m_masked = value ^ m_key; }

		long Value { get { return m_masked ^ m_key; } }

		public static implicit operator ObscuredLong(long value) { return new ObscuredLong(value); }
		public static implicit operator long(ObscuredLong value) { return value.Value; }

		public override string ToString() { return Value.ToString(); }
	}

	// The float's bits are masked.
	[Serializable]
	public struct ObscuredFloat
	{
		int m_key;
		int m_masked;

		ObscuredFloat(float value) { m_key = ObscuredKey.NewInt(); m_masked = BitConverter.SingleToInt32Bits(value) ^ m_key; }

		float Value { get { return BitConverter.Int32BitsToSingle(m_masked ^ m_key); } }

		public static implicit operator ObscuredFloat(float value) { return new ObscuredFloat(value); }
		public static implicit operator float(ObscuredFloat value) { return value.Value; }
		public static ObscuredFloat operator --(ObscuredFloat value) { return new ObscuredFloat(value.Value - 1f); }

		public override string ToString() { return Value.ToString(); }
	}

	[Serializable]
	public struct ObscuredBool
	{
		int m_key;
		int m_masked;

		ObscuredBool(bool value) { m_key = ObscuredKey.NewInt(); m_masked = (value ? 1 : 0) ^ m_key; }

		bool Value { get { return (m_masked ^ m_key) != 0; } }

		public static implicit operator ObscuredBool(bool value) { return new ObscuredBool(value); }
		public static implicit operator bool(ObscuredBool value) { return value.Value; }

		public override string ToString() { return Value.ToString(); }
	}

	// Each character is masked; a null string stays null.
	[Serializable]
	public sealed class ObscuredString
	{
		readonly char m_key;
		readonly char[] m_masked;

		ObscuredString(string value)
		{
			m_key = (char)Random.Shared.Next(1, char.MaxValue);
			m_masked = new char[value.Length];
			for (int i = 0; i < value.Length; i++)
				m_masked[i] = (char)(value[i] ^ m_key);
		}

		string Value
		{
			get
			{
				char[] plain = new char[m_masked.Length];
				for (int i = 0; i < plain.Length; i++)
					plain[i] = (char)(m_masked[i] ^ m_key);
				return new string(plain);
			}
		}

		public static implicit operator ObscuredString(string value) { return value == null ? null : new ObscuredString(value); }
		public static implicit operator string(ObscuredString value) { return ReferenceEquals(value, null) ? null : value.Value; }
	}
}
