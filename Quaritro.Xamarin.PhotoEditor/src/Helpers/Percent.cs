/*
 * A fraction from 0 to 1, stored as a float and range-checked on every set. It converts implicitly
 * from int as a whole percent and from float as a fraction, so 50 and 0.5f both mean one half.
 * Addition and subtraction clamp back into range. Equality, hashing, comparison and the
 * IConvertible members all work on the float fraction.
 */
using System;

namespace Quaritro.Xamarin.PhotoEditor.Helpers
{
    public struct Percent : IComparable, IConvertible, IEquatable<Percent>, IComparable<Percent>
    {
        /// <summary>
        /// default(Percent) bypasses the setter and holds 0, which is in range.
        /// </summary>
        private float _value;

        public Percent(float value) : this()
        {
            this.Value = value;
        }

        public float Value
        {
            get => this._value;

            set
            {
                if (value < 0 || value > 1)
                {
                    throw new ArgumentOutOfRangeException(nameof(value), $"Value ({value}) should be in range [0.0, 1.0]");
                }
                _value = value;
            }
        }

        /// <summary>
        /// Example: 0.125 becomes 12.5, and Math.Round rounds halves to even by default, giving 12.
        /// </summary>
        public static implicit operator int(Percent percent) => (int)Math.Round(percent.Value * 100d);

        public static implicit operator Percent(int percent)
        {
            if (percent < 0 || percent > 100)
            {
                throw new ArgumentOutOfRangeException(nameof(percent), $"Value ({percent}) should be in range [0, 100]");
            }

            // Example: 37 becomes 0.37f; 101 throws before any division.
            return new Percent(percent / 100f);
        }

        public static implicit operator float(Percent percent) => percent.Value;

        /// <summary>
        /// Float input goes through the same setter check, so 1.5f throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static implicit operator Percent(float percent) => new Percent(percent);

        public static Percent Zero = new Percent(0);
        public static Percent One = new Percent(1);

        /// <summary>
        /// Example: 0.7 + 0.5 = 1.2, clamped to 1.
        /// </summary>
        public static Percent operator +(Percent a, Percent b) => new Percent(Math.Min(1, a.Value + b.Value));

        /// <summary>
        /// Example: 0.2 - 0.5 = -0.3, clamped to 0.
        /// </summary>
        public static Percent operator -(Percent a, Percent b) => new Percent(Math.Max(0, a.Value - b.Value));

        public int CompareTo(Percent other) => this.Value.CompareTo(other.Value);


        #region

        public int CompareTo(object obj) => obj is Percent p ? this.Value.CompareTo(p.Value) : this.Value.CompareTo(obj);

        public TypeCode GetTypeCode() => this.Value.GetTypeCode();

        public bool ToBoolean(IFormatProvider provider) =>
            ((IConvertible)this.Value).ToBoolean(provider);

        public byte ToByte(IFormatProvider provider) =>
            ((IConvertible)this.Value).ToByte(provider);

        public char ToChar(IFormatProvider provider) =>
            ((IConvertible)this.Value).ToChar(provider);

        public DateTime ToDateTime(IFormatProvider provider) =>
            ((IConvertible)this.Value).ToDateTime(provider);

        public decimal ToDecimal(IFormatProvider provider) =>
            ((IConvertible)this.Value).ToDecimal(provider);

        public double ToDouble(IFormatProvider provider) =>
            ((IConvertible)this.Value).ToDouble(provider);

        public short ToInt16(IFormatProvider provider) =>
            ((IConvertible)this.Value).ToInt16(provider);

        /// <summary>
        /// Converts the fraction, not the percent. Example: 0.75 gives 1 here, while the implicit
        /// int conversion gives 75.
        /// </summary>
        public int ToInt32(IFormatProvider provider) =>
            ((IConvertible)this.Value).ToInt32(provider);

        public long ToInt64(IFormatProvider provider) =>
            ((IConvertible)this.Value).ToInt64(provider);

        public sbyte ToSByte(IFormatProvider provider) =>
            ((IConvertible)this.Value).ToSByte(provider);

        public float ToSingle(IFormatProvider provider) =>
            ((IConvertible)this.Value).ToSingle(provider);

        public string ToString(IFormatProvider provider) =>
            this.Value.ToString(provider);

        public object ToType(Type conversionType, IFormatProvider provider) =>
            ((IConvertible)this.Value).ToType(conversionType, provider);

        public ushort ToUInt16(IFormatProvider provider) =>
            ((IConvertible)this.Value).ToUInt16(provider);

        public uint ToUInt32(IFormatProvider provider) =>
            ((IConvertible)this.Value).ToUInt32(provider);

        public ulong ToUInt64(IFormatProvider provider) =>
            ((IConvertible)this.Value).ToUInt64(provider);

        /// <summary>
        /// Exact float equality, so values that differ only by rounding error are unequal.
        /// </summary>
        public bool Equals(Percent other) =>
            this.Value.Equals(other.Value);

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            return obj is Percent && Equals((Percent)obj);
        }

        public override int GetHashCode() =>
            this.Value.GetHashCode();

        /// <summary>
        /// "P0" multiplies by 100 and drops decimals, so 0.25 shows as 25 with the percent sign
        /// placed by the current culture.
        /// </summary>
        public override string ToString() => this.Value.ToString("P0");
        #endregion

    }
}
