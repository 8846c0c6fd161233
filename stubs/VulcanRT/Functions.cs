// Stand-in for the xBase runtime's function library (no registry serves it): the functions that the
// parts call, written from their callers. Positions are 1-based, as in xBase.
using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using Vulcan;

namespace VulcanRTFuncs
{
    public static class Functions
    {
        private static uint nDecimals = 2;
        private static bool lFixed;
        private static bool lScience;
        private static bool lCentury = true;

        /// <summary>Runtime start-up: the century setting follows the current culture's short date.</summary>
        public static void __n9f7b49565799606c48825301()
        {
            lCentury = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.Contains("yyyy");
        }

        // Settings: each setter returns the value it replaces.
        public static uint SetDecimal() => nDecimals;

        public static uint SetDecimal(uint n)
        {
            uint nOld = nDecimals;
            nDecimals = n;
            return nOld;
        }

        public static bool SetFixed(bool l)
        {
            bool lOld = lFixed;
            lFixed = l;
            return lOld;
        }

        public static bool SetScience(bool l)
        {
            bool lOld = lScience;
            lScience = l;
            return lOld;
        }

        public static bool SetCentury() => lCentury;

        // Strings
        private static string SubStrOf(string c, long nStart, long nCount)
        {
            c = c ?? "";
            if (nStart < 0)
            {
                nStart = Math.Max(c.Length + nStart + 1, 1);
            }
            nStart = Math.Max(nStart, 1);
            nCount = Math.Min(nCount, c.Length - nStart + 1);
            return nCount <= 0 ? "" : c.Substring((int)nStart - 1, (int)nCount);
        }

        /// <summary>SubStr(string, start [, count]).</summary>
        public static string SubStr(params __Usual[] aArgs) =>
            SubStrOf((string)aArgs[0], (int)aArgs[1], aArgs.Length > 2 ? (int)aArgs[2] : int.MaxValue);

        public static string SubStr2(string c, uint nStart) => SubStrOf(c, nStart, int.MaxValue);

        public static string SubStr3(string c, uint nStart, uint nCount) => SubStrOf(c, nStart, nCount);

        public static string Left(string c, uint n) => SubStrOf(c, 1, n);

        public static string Right(string c, uint n) => n >= c.Length ? c : c.Substring(c.Length - (int)n);

        public static string LTrim(string c) => c.TrimStart(' ');

        public static string Upper(string c) => c.ToUpper();

        public static string Space(uint n) => new string(' ', (int)n);

        public static string Replicate(string c, uint n)
        {
            StringBuilder oResult = new StringBuilder();
            for (uint i = 0; i < n; i++)
            {
                oResult.Append(c);
            }
            return oResult.ToString();
        }

        public static string StrTran(string c, string cSearch, string cReplace) =>
            string.IsNullOrEmpty(cSearch) ? c : c.Replace(cSearch, cReplace);

        /// <summary>The value as text, cut or filled with blanks on the right to n characters.</summary>
        public static string Pad(object o, int n)
        {
            string c = __Usual.op_Implicit(o).ToString();
            return c.Length >= n ? c.Substring(0, n) : c.PadRight(n);
        }

        /// <summary>True when cSearch occurs in c (xBase's $ operator).</summary>
        public static bool InStr(string cSearch, string c) => cSearch.Length > 0 && c.IndexOf(cSearch, StringComparison.Ordinal) >= 0;

        public static uint At(string cSearch, string c) => cSearch.Length == 0 ? 0u : (uint)(c.IndexOf(cSearch, StringComparison.Ordinal) + 1);

        public static uint Len(string c) => (uint)c.Length;

        public static string ChrW(uint n) => ((char)n).ToString();

        // Numbers
        /// <summary>The number that the text starts with, 0 if none.</summary>
        public static double Val(string c)
        {
            var oMatch = System.Text.RegularExpressions.Regex.Match(c ?? "", @"^\s*[-+]?(\d+\.?\d*|\.\d+)");
            return oMatch.Success ? double.Parse(oMatch.Value, NumberStyles.Float, CultureInfo.InvariantCulture) : 0;
        }

        public static double Integer(__Usual n) => Math.Truncate((double)n);

        public static double Min(object o1, object o2)
        {
            double n1 = (double)__Usual.op_Implicit(o1), n2 = (double)__Usual.op_Implicit(o2);
            return Math.Min(n1, n2);
        }

        public static double SqRt(double n) => Math.Sqrt(n);

        private static string StrOf(double n, int nLength, int nDecs)
        {
            string c = Math.Round(n, Math.Min(nDecs, 15), MidpointRounding.AwayFromZero).ToString("F" + nDecs, CultureInfo.InvariantCulture);
            return c.Length > nLength ? new string('*', nLength) : c.PadLeft(nLength);
        }

        /// <summary>
        /// Str(number [, length [, decimals]]): right-aligned. Without a length, whole numbers take 10
        /// places and other numbers 10 plus the SetDecimal places; a number that does not fit gives
        /// asterisks.
        /// </summary>
        public static string Str(params __Usual[] aArgs)
        {
            object oValue = aArgs[0].Value;
            bool lWhole = oValue is int || oValue is uint || oValue is long;
            int nDecs = aArgs.Length > 2 ? (int)aArgs[2] : aArgs.Length > 1 || lWhole ? 0 : (int)nDecimals;
            int nLength = aArgs.Length > 1 ? (int)aArgs[1] : 10 + (nDecs > 0 ? nDecs + 1 : 0);
            return StrOf((double)aArgs[0], nLength, nDecs);
        }

        public static string Str3(__VOFloat f, uint nLength, uint nDecs) => StrOf(f, (int)nLength, (int)nDecs);

        public static string StrZero(__Usual n, int nLength) => Str(n, nLength, 0).Replace(' ', '0');

        public static string NTrim(__Usual n) => Str(n).Trim();

        // Values
        public static bool IsNil(__Usual u) => u.Value == null;

        /// <summary>True for NIL, blank text, zero, false and the empty date.</summary>
        public static bool Empty(__Usual u)
        {
            switch (u.Value)
            {
                case null:
                    return true;
                case string c:
                    return c.Trim(' ', '\t', '\r', '\n').Length == 0;
                case bool l:
                    return !l;
                case DateTime d:
                    return d == DateTime.MinValue;
                case __VODate d:
                    return d.IsEmpty;
                case IConvertible n when n.GetTypeCode() >= TypeCode.SByte && n.GetTypeCode() <= TypeCode.Decimal:
                    return Convert.ToDouble(n) == 0;
                default:
                    return false;
            }
        }

        public static bool Empty(object o) => Empty(__Usual.op_Implicit(o));

        /// <summary>True when o has a readable public property of that name, in any case.</summary>
        public static bool IsAccess(object o, string cName)
        {
            try
            {
                return o?.GetType().GetProperty(cName, BindingFlags.IgnoreCase | BindingFlags.Public | BindingFlags.Instance)?.CanRead == true;
            }
            catch (AmbiguousMatchException)
            {
                return true;
            }
        }

        /// <summary>
        /// Text as shown through a picture turned back into a value of type N, D, L or C: numbers drop
        /// everything but digits, sign and decimal point (CR marks a positive, DB or parentheses a
        /// negative number); character values drop the template's literal positions.
        /// </summary>
        public static __Usual Unformat(string cText, string cPicture, string cType)
        {
            cText = cText ?? "";
            string cTemplate = cPicture ?? "";
            if (cTemplate.StartsWith("@"))
            {
                int nSpace = cTemplate.IndexOf(' ');
                cTemplate = nSpace < 0 ? "" : cTemplate.Substring(nSpace + 1);
            }
            switch (Upper(cType))
            {
                case "N":
                    NumberFormatInfo oFormat = NumberFormatInfo.CurrentInfo;
                    StringBuilder oNumber = new StringBuilder();
                    bool lNegative = cText.Contains("-") || cText.Contains("(") || cText.Contains("DB");
                    for (int i = 0; i < cText.Length; i++)
                    {
                        if (char.IsDigit(cText[i]))
                        {
                            oNumber.Append(cText[i]);
                        }
                        else if (string.Compare(cText, i, oFormat.NumberDecimalSeparator, 0, oFormat.NumberDecimalSeparator.Length) == 0
                            || cText[i] == '.' && oFormat.NumberGroupSeparator != ".")
                        {
                            oNumber.Append('.');
                        }
                    }
                    double.TryParse(oNumber.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out double nValue);
                    return lNegative ? -nValue : nValue;
                case "D":
                    return DateTime.TryParse(cText.Trim(), CultureInfo.CurrentCulture, DateTimeStyles.None, out DateTime dValue) ? dValue.Date : DateTime.MinValue;
                case "L":
                    string cLogic = cText.Trim().TrimStart('.').ToUpper();
                    return cLogic.StartsWith("T") || cLogic.StartsWith("Y");
                default:
                    if (cTemplate.Length == 0)
                    {
                        return cText;
                    }
                    StringBuilder oResult = new StringBuilder();
                    for (int i = 0; i < cText.Length; i++)
                    {
                        if (i >= cTemplate.Length || "ANX9#!LY".IndexOf(cTemplate[i]) >= 0)
                        {
                            oResult.Append(cText[i]);
                        }
                    }
                    return oResult.ToString();
            }
        }

        // Dates
        /// <summary>The current culture's short date as a picture: DD, MM and YY or YYYY with SetCentury.</summary>
        public static string GetDateFormat()
        {
            DateTimeFormatInfo oFormat = DateTimeFormatInfo.CurrentInfo;
            StringBuilder oResult = new StringBuilder();
            string cPattern = oFormat.ShortDatePattern;
            for (int i = 0; i < cPattern.Length; i++)
            {
                char c = cPattern[i];
                if (i > 0 && c == cPattern[i - 1] && "dMy".IndexOf(c) >= 0)
                {
                    continue;
                }
                oResult.Append(c == 'd' ? "DD" : c == 'M' ? "MM" : c == 'y' ? (lCentury ? "YYYY" : "YY") : c == '/' ? oFormat.DateSeparator : c.ToString());
            }
            return oResult.ToString();
        }

        /// <summary>A date from "yyyy/mm/dd" text (any separators); the empty date if it is none.</summary>
        public static __VODate CToDAnsi(string c)
        {
            string[] aParts = System.Text.RegularExpressions.Regex.Split(c.Trim(), @"\D+");
            try
            {
                return (__VODate)new DateTime(int.Parse(aParts[0]), int.Parse(aParts[1]), int.Parse(aParts[2]));
            }
            catch (Exception)
            {
                return new __VODate(0L);
            }
        }

        public static string CDoW(__VODate d) => d.IsEmpty ? "" : ((DateTime)d).ToString("dddd");

        /// <summary>Day of the week, Sunday = 1; 0 for the empty date.</summary>
        public static uint DoW(__VODate d) => d.IsEmpty ? 0u : (uint)((DateTime)d).DayOfWeek + 1;

        public static int Day(__VODate d) => d.IsEmpty ? 0 : ((DateTime)d).Day;

        public static int Month(__VODate d) => d.IsEmpty ? 0 : ((DateTime)d).Month;

        public static int Year(__VODate d) => d.IsEmpty ? 0 : ((DateTime)d).Year;

        public static string Time() => DateTime.Now.ToString("HH:mm:ss", CultureInfo.InvariantCulture);

        /// <summary>Seconds since midnight.</summary>
        public static double Seconds() => DateTime.Now.TimeOfDay.TotalSeconds;

        // Console
        /// <summary>A new line, then the values separated by blanks.</summary>
        public static void QOut(params __Usual[] aValues)
        {
            Console.WriteLine();
            Console.Write(string.Join(" ", Array.ConvertAll(aValues, u => u.ToString())));
        }

        /// <summary>Waits for one key, or for the end of input when input is not a console.</summary>
        public static void _wait()
        {
            Console.WriteLine();
            Console.WriteLine("Press any key to continue...");
            if (Console.IsInputRedirected)
            {
                Console.In.Read();
            }
            else
            {
                Console.ReadKey(true);
            }
        }
    }
}
