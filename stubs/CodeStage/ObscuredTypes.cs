// Stand-in for CodeStage Anti-Cheat Toolkit's obscured types: plain values, nothing is obscured.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredBool
    {
        private bool value;

        public static implicit operator ObscuredBool(bool value)
        {
            return new ObscuredBool { value = value };
        }

        public static implicit operator bool(ObscuredBool obscured)
        {
            return obscured.value;
        }
    }

    /// <summary>
    /// With no ToString override, ToString gives the type's name here, unlike the toolkit's
    /// ObscuredFloat, which formats the float.
    /// </summary>
    public struct ObscuredFloat
    {
        private float value;

        public static implicit operator ObscuredFloat(float value)
        {
            return new ObscuredFloat { value = value };
        }

        public static implicit operator float(ObscuredFloat obscured)
        {
            return obscured.value;
        }
    }

    public struct ObscuredLong
    {
        private long value;

        public static implicit operator ObscuredLong(long value)
        {
            return new ObscuredLong { value = value };
        }

        public static implicit operator long(ObscuredLong obscured)
        {
            return obscured.value;
        }

        public string ToString(string format, IFormatProvider provider)
        {
            return value.ToString(format, provider);
        }

        public override string ToString()
        {
            return value.ToString();
        }
    }
}
