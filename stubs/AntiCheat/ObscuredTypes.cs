// Stand-in for Anti-Cheat Toolkit's ObscuredInt/ObscuredFloat: the value is kept XOR-ed with a random per-value key.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	/// <summary>
	/// Anti-Cheat Toolkit's obscured types keep a second copy of the value and report a mismatch to
	/// ObscuredCheatingDetector. These keep no such copy, so nothing here ever triggers detection.
	/// </summary>
	[Serializable]
	public struct ObscuredInt : IEquatable<ObscuredInt>
	{
		int key;
		int hidden;

		ObscuredInt(int value)
		{
			key = Random.Shared.Next(1, int.MaxValue);
			hidden = value ^ key;
		}

		int Value { get { return hidden ^ key; } }

		public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
		public static implicit operator int(ObscuredInt value) { return value.Value; }

		public static ObscuredInt operator ++(ObscuredInt a) { return new ObscuredInt(a.Value + 1); }
		public static ObscuredInt operator --(ObscuredInt a) { return new ObscuredInt(a.Value - 1); }
		public static ObscuredInt operator +(ObscuredInt a, ObscuredInt b) { return new ObscuredInt(a.Value + b.Value); }
		public static ObscuredInt operator -(ObscuredInt a, ObscuredInt b) { return new ObscuredInt(a.Value - b.Value); }
		public static bool operator <(ObscuredInt a, ObscuredInt b) { return a.Value < b.Value; }
		public static bool operator >(ObscuredInt a, ObscuredInt b) { return a.Value > b.Value; }
		public static bool operator ==(ObscuredInt a, ObscuredInt b) { return a.Value == b.Value; }
		public static bool operator !=(ObscuredInt a, ObscuredInt b) { return a.Value != b.Value; }

		public bool Equals(ObscuredInt other) { return Value == other.Value; }
		public override bool Equals(object obj) { return obj is ObscuredInt && Equals((ObscuredInt)obj); }
		public override int GetHashCode() { return Value.GetHashCode(); }
		public override string ToString() { return Value.ToString(); }
	}

	[Serializable]
	public struct ObscuredFloat : IEquatable<ObscuredFloat>
	{
		int key;
		int hidden;

		ObscuredFloat(float value)
		{
			key = Random.Shared.Next(1, int.MaxValue);
			hidden = BitConverter.SingleToInt32Bits(value) ^ key;
		}

		float Value { get { return BitConverter.Int32BitsToSingle(hidden ^ key); } }

		public static implicit operator ObscuredFloat(float value) { return new ObscuredFloat(value); }
		public static implicit operator float(ObscuredFloat value) { return value.Value; }

		public static ObscuredFloat operator +(ObscuredFloat a, ObscuredFloat b) { return new ObscuredFloat(a.Value + b.Value); }
		public static bool operator <(ObscuredFloat a, ObscuredFloat b) { return a.Value < b.Value; }
		public static bool operator >(ObscuredFloat a, ObscuredFloat b) { return a.Value > b.Value; }

		public bool Equals(ObscuredFloat other) { return Value.Equals(other.Value); }
		public override bool Equals(object obj) { return obj is ObscuredFloat && Equals((ObscuredFloat)obj); }
		public override int GetHashCode() { return Value.GetHashCode(); }
		public override string ToString() { return Value.ToString(); }
	}
}
