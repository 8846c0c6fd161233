// Stand-in for the xBase runtime's value types (no registry serves that runtime): the members that
// the parts call, written from their callers.
using System;
using System.Globalization;

namespace Vulcan
{
    /// <summary>A value of any type, as the runtime passes it around.</summary>
    public struct __Usual
    {
        private readonly object oValue;

        private __Usual(object o)
        {
            oValue = o is __Usual u ? u.oValue : o;
        }

        /// <summary>The held value, or null for NIL.</summary>
        public object Value => oValue;

        /// <summary>Wraps any object; C# cannot declare a conversion from object as an operator.</summary>
        public static __Usual op_Implicit(object o) => new __Usual(o);

        public static implicit operator __Usual(string s) => new __Usual(s);
        public static implicit operator __Usual(int n) => new __Usual(n);
        public static implicit operator __Usual(uint n) => new __Usual(n);
        public static implicit operator __Usual(long n) => new __Usual(n);
        public static implicit operator __Usual(double n) => new __Usual(n);
        public static implicit operator __Usual(bool l) => new __Usual(l);
        public static implicit operator __Usual(DateTime d) => new __Usual(d);

        public static explicit operator int(__Usual u) => u.oValue == null ? 0 : Convert.ToInt32(u.oValue, CultureInfo.InvariantCulture);
        public static explicit operator uint(__Usual u) => u.oValue == null ? 0u : Convert.ToUInt32(u.oValue, CultureInfo.InvariantCulture);
        public static explicit operator double(__Usual u) => u.oValue == null ? 0d : Convert.ToDouble(u.oValue, CultureInfo.InvariantCulture);
        public static explicit operator __VOFloat(__Usual u) => (double)u;
        public static explicit operator string(__Usual u) => u.oValue?.ToString();
        public static explicit operator DateTime(__Usual u) => u.oValue is __VODate d ? (DateTime)d : u.oValue == null ? DateTime.MinValue : (DateTime)u.oValue;

        /// <summary>Dates show without a time, as the runtime's dates have none; NIL shows empty.</summary>
        public override string ToString()
        {
            if (oValue is DateTime d)
            {
                return d == DateTime.MinValue ? "" : d.ToString("d");
            }
            return oValue?.ToString() ?? "";
        }
    }

    /// <summary>A floating point number with its display width and decimals.</summary>
    public struct __VOFloat
    {
        private readonly double fValue;

        public __VOFloat(double f, int nLength, int nDecimals)
        {
            fValue = f;
        }

        public static implicit operator __VOFloat(double f) => new __VOFloat(f, 0, 0);
        public static implicit operator double(__VOFloat f) => f.fValue;
    }

    /// <summary>A date without time; day 0 is the empty date.</summary>
    public struct __VODate
    {
        private readonly DateTime dValue;

        /// <summary>n counts days from 1 January of year 1; 0 gives the empty date.</summary>
        public __VODate(long n)
        {
            dValue = DateTime.MinValue.AddDays(n);
        }

        private __VODate(DateTime d)
        {
            dValue = d.Date;
        }

        public bool IsEmpty => dValue == DateTime.MinValue;

        public static explicit operator __VODate(DateTime d) => new __VODate(d);
        public static explicit operator DateTime(__VODate d) => d.dValue;
        public static __VODate operator +(__VODate d, long n) => new __VODate(d.dValue.AddDays(n));
        public static int operator -(__VODate d1, __VODate d2) => (int)(d1.dValue - d2.dValue).TotalDays;
    }

    /// <summary>A pointer to a zero-terminated string; only named in a marshalling attribute.</summary>
    public struct __Psz
    {
    }
}

namespace Vulcan.Internal
{
    /// <summary>Names the runtime type that a raw parameter stands for.</summary>
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class ActualTypeAttribute : Attribute
    {
        public ActualTypeAttribute(Type oType)
        {
        }
    }

    /// <summary>An exception that carries any value that was thrown.</summary>
    public class VulcanWrappedException : Exception
    {
        public VulcanWrappedException(object oValue) : base("Value thrown: " + oValue)
        {
        }
    }
}

namespace Vulcan.Runtime
{
    /// <summary>Settings that a program hands the runtime before its start-up calls.</summary>
    public static class State
    {
        public static System.Reflection.Module AppModule { get; set; }
        public static bool CompilerOptionVO11 { get; set; }
    }
}
