/*
 * Formats and parses field values with picture strings and gives reflection helpers for finding,
 * creating and calling objects by name, along with Win32 window, keyboard and message imports.
 * ParsePicture splits a picture into function flags after a leading "@" and a template, and each
 * Transform overload turns a date, number, logical or string into text from those two parts.
 * PictureSpec records a field's type, length, decimals and optional picture; its Transform sends a
 * value to the matching Functions.Transform overload, and its Val sends text to Unformat. The
 * small subclasses preset common specs, and rightSLEStrings holds replaceable label texts.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using Vulcan;
using rightSLE.Internal;

[assembly: global::System.Runtime.InteropServices.ComVisibleAttribute(false)]

namespace rightSLE_WPF
{
    /// <summary>
    /// Holds only static members, and its private constructor keeps callers from creating
    /// instances.
    /// </summary>
    [StructLayout(LayoutKind.Auto, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
    public sealed class Functions
    {
        /// <summary>
        /// The ANSI entry point is bound by its exact name, and SetLastError lets a caller read the
        /// Win32 error through Marshal.GetLastWin32Error after a false return; the message is
        /// queued and the call returns without waiting.
        /// </summary>
        [DllImport(@"user32.dll", CharSet=System.Runtime.InteropServices.CharSet.Auto, ExactSpelling=true, EntryPoint=@"PostMessageA", SetLastError=true)]
        [SuppressUnmanagedCodeSecurity()]
        internal static extern bool PostMessage(IntPtr hwnd, uint msg, uint wParam, int lParam );
        // Dll Functions and Constants
        [DllImport(@"user32.dll", CharSet=System.Runtime.InteropServices.CharSet.Auto, ExactSpelling=true, EntryPoint=@"GetWindowRect", SetLastError=true)]
        [SuppressUnmanagedCodeSecurity()]
        internal static extern bool GetWindowRect(IntPtr hwnd, ref winRect lpRect );
        /// <summary>
        /// Moves and resizes the window in one call; bRepaint asks Windows to redraw the affected
        /// areas.
        /// </summary>
        [DllImport(@"user32.dll", CharSet=System.Runtime.InteropServices.CharSet.Auto, ExactSpelling=true, EntryPoint=@"MoveWindow", SetLastError=true)]
        [SuppressUnmanagedCodeSecurity()]
        internal static extern bool MoveWindow(IntPtr hwnd, int x, int y, int nWidth, int nHeight, bool bRepaint );
        /// <summary>
        /// pvParam is typed as a winRect, so this declaration only fits actions whose parameter is
        /// a rectangle.
        /// </summary>
        [DllImport(@"user32.dll", CharSet=System.Runtime.InteropServices.CharSet.Auto, ExactSpelling=true, EntryPoint=@"SystemParametersInfoA", SetLastError=true)]
        [SuppressUnmanagedCodeSecurity()]
        internal static extern bool SystemParametersInfo(uint uiAction, uint uiParam, ref winRect pvParam, uint fWinIni );
        /// <summary>
        /// Win32 fills a 256-byte buffer, one byte per virtual key; the high bit marks a key held
        /// down and the low bit a toggled key.
        /// </summary>
        [DllImport(@"user32.dll", CharSet=System.Runtime.InteropServices.CharSet.Auto, ExactSpelling=true, EntryPoint=@"GetKeyboardState", SetLastError=true)]
        [SuppressUnmanagedCodeSecurity()]
        internal static extern bool GetKeyboardState(byte[] lpKeyState );
        /// <summary>
        /// Unlike PostMessage, this call waits until the target window has processed the message
        /// and returns its result.
        /// </summary>
        [DllImport(@"user32.dll", CharSet=System.Runtime.InteropServices.CharSet.Auto, ExactSpelling=true, EntryPoint=@"SendMessageA", SetLastError=true)]
        [SuppressUnmanagedCodeSecurity()]
        internal static extern int SendMessage(IntPtr hwnd, uint msg, uint wParam, int lParam );
        [DllImport(@"user32.dll", CharSet=System.Runtime.InteropServices.CharSet.Auto, ExactSpelling=true, EntryPoint=@"MessageBeep", SetLastError=true)]
        [SuppressUnmanagedCodeSecurity()]
        internal static extern bool MessageBeep(uint uType );

        /// <summary>
        /// Win32 virtual-key code of the Insert key.
        /// </summary>
        internal const uint VK_INSERT = 45;

        private Functions()
        {
        }

        internal static string ParsePicture(string cPicture, ref TransformFunc nPicFunc)
        {
            string cTemplate = "";
            int nLen = cPicture.Length;
            // Cleared first so flags already in the caller's variable never carry into the result.
            nPicFunc = TransformFunc.None;
            if (nLen > 1 && cPicture[0] == '@')
            {
                for (int nPos = 1; nPos < nLen; nPos++)
                {
                    char cChar = cPicture[nPos];
                    if (char.IsWhiteSpace(cChar))
                    {
                        // A whitespace as the last character leaves the template empty.
                        if (nPos + 1 < nLen)
                        {
                            // Only the first whitespace is dropped, so "@B  99" gives the template
                            // " 99".
                            cTemplate = cPicture.Substring(nPos + 1);
                        }
                        break;
                    }
                    // Letters not listed are ignored, and flags are OR'd, so a repeated letter
                    // changes nothing.
                    switch (cChar)
                    {
                        case 'B':
                            nPicFunc |= TransformFunc.Left;
                            break;
                        case 'C':
                            nPicFunc |= TransformFunc.Credit;
                            break;
                        case 'D':
                            nPicFunc |= TransformFunc.Date;
                            break;
                        case 'E':
                            nPicFunc |= TransformFunc.British;
                            break;
                        case 'R':
                            nPicFunc |= TransformFunc.NonTemplate;
                            break;
                        case 'X':
                            nPicFunc |= TransformFunc.Debit;
                            break;
                        case 'Z':
                            nPicFunc |= TransformFunc.ZeroBlank;
                            break;
                        case '(':
                            nPicFunc |= TransformFunc.ParenLeft;
                            break;
                        case ')':
                            nPicFunc |= TransformFunc.ParenRight;
                            break;
                        case '!':
                            nPicFunc |= TransformFunc.Upper;
                            break;
                    }
                }
            }
            else
            {
                cTemplate = cPicture;
            }
            return cTemplate;
        }

        /// <summary>
        /// Looks for a public instance method by name, ignoring case; a null object gives false.
        /// </summary>
        public static bool CheckMethod(object o, string cName)
        {
            bool lFound;
            if (o != null)
            {
                Type oType = o.GetType();
                try
                {
                    MethodInfo oMethod = oType.GetMethod(cName, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);
                    lFound = oMethod != null;
                }
                catch (AmbiguousMatchException)
                {
                    lFound = true;
                }
            }
            else
            {
                lFound = false;
            }
            return lFound;
        }

        /// <summary>
        /// Searches the exported types of every loaded assembly for the first simple-name match, in
        /// the order the assemblies are returned, and creates it with its parameterless
        /// constructor. Returns null when no type matches.
        /// </summary>
        public static object CreateClass(string cClassName)
        {
            Type oFoundType = null;
            object oResult;
            try
            {
                oResult = null;
                Assembly[] aAssemblies = AppDomain.CurrentDomain.GetAssemblies();
                for (int i = 0; i < aAssemblies.Length && oFoundType == null; i++)
                {
                    Type[] aTypes = aAssemblies[i].GetExportedTypes();
                    for (int j = 0; j < aTypes.Length; j++)
                    {
                        // Only the simple type name is compared, ignoring namespace and case.
                        if (string.Compare(cClassName, aTypes[j].Name, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            oFoundType = aTypes[j];
                            break;
                        }
                    }
                }
                if (oFoundType != null)
                {
                    // A type without a public parameterless constructor makes this throw, and the
                    // catch below turns that into "Error Creating Class".
                    oResult = Activator.CreateInstance(oFoundType);
                }
            }
            catch (Exception)
            {
                // The original exception is not attached as the inner exception.
                throw new SystemException("Error Creating Class");
            }
            return oResult;
        }

        /// <summary>
        /// Calls a public instance method found by name, ignoring case, after checking the argument
        /// count and converting each argument to its parameter type. Returns null when o is null or
        /// no method matches. Every exception raised in the try, including the two specific
        /// messages built below, ends up as a SystemException reading "Error invoking Method".
        /// </summary>
        public static object RunDynamicMethod(object o, string cMethodName, object[] oList)
        {
            object oResult;
            try
            {
                oResult = null;
                if (o != null)
                {
                    Type oType = o.GetType();
                    // With several overloads of that name, GetMethod throws
                    // AmbiguousMatchException, which the outer catch replaces.
                    MethodInfo oMethod = oType.GetMethod(cMethodName, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);
                    if (oMethod != null)
                    {
                        ParameterInfo[] aParams = oMethod.GetParameters();
                        if (aParams.Length != oList.Length)
                        {
                            throw new SystemException(string.Concat(oMethod.DeclaringType.ToString(), ".", oMethod.Name, ": Method Signatures Don't Match!"));
                        }
                        int nCount = oList.Length;
                        object[] aArgs = new object[nCount];
                        for (int i = 0; i < nCount; i++)
                        {
                            try
                            {
                                // An argument that already fits is passed as is; otherwise
                                // Convert.ChangeType converts it with invariant culture, so the
                                // string "42" for an int parameter becomes 42. A null element
                                // throws on GetType and is reported as a failed conversion.
                                if (aParams[i].ParameterType.IsAssignableFrom(oList[i].GetType()))
                                {
                                    aArgs[i] = oList[i];
                                }
                                else
                                {
                                    aArgs[i] = Convert.ChangeType(oList[i], aParams[i].ParameterType, CultureInfo.InvariantCulture);
                                }
                            }
                            catch (Exception ex)
                            {
                                throw new SystemException(string.Concat(oMethod.DeclaringType.ToString(), ".", oMethod.Name, ": Argument Conversion Failed"), ex);
                            }
                        }
                        object oTarget = oMethod.IsStatic ? null : o;
                        // An exception thrown by the called method arrives wrapped in
                        // TargetInvocationException and is then replaced by the outer catch.
                        oResult = oMethod.Invoke(oTarget, aArgs);
                    }
                }
            }
            catch (Exception)
            {
                throw new SystemException("Error invoking Method");
            }
            return oResult;
        }

        public static string Transform(System.DateTime dValue, string cPicture)
        {
            TransformFunc nPicFunc = TransformFunc.None;
            ParsePicture(cPicture, ref nPicFunc);
            string cResult;
            if (nPicFunc == TransformFunc.Date)
            {
                // "d" is the current culture's short date pattern.
                cResult = dValue.ToString("d");
            }
            else if (nPicFunc == TransformFunc.British)
            {
                string cFormat;
                // Day and month are always two digits; the year has four digits when the century
                // setting is on and two when it is off.
                if (VulcanRTFuncs.Functions.SetCentury())
                {
                    cFormat = "dd/MM/yyyy";
                }
                else
                {
                    cFormat = "dd/MM/yy";
                }
                cResult = dValue.ToString(cFormat);
            }
            else
            {
                cResult = dValue.ToString("d");
            }
            return cResult;
        }

        /// <summary>
        /// '9' and '#' are digit positions, '.' the decimal point and ',' a thousands separator, shown
        /// with the current culture's separators; other template characters are copied. The result is
        /// as long as the template: right-aligned, rounded to the template's decimals, a minus just
        /// before the first digit and a separator left of the first digit shown as a blank. A number
        /// that does not fit gives the template's length in '*'. Without a template the number's own
        /// text is used. @B left-justifies, @C adds CR after a positive and @X DB after a negative
        /// number, @Z blanks a zero, @( and @) put a negative number in parentheses.
        /// </summary>
        public static string Transform(double nValue, string cPicture)
        {
            TransformFunc nPicFunc = TransformFunc.None;
            string cTemplate = ParsePicture(cPicture, ref nPicFunc);
            NumberFormatInfo oFormat = NumberFormatInfo.CurrentInfo;
            // -1 when the template has no decimal point, which leaves nDecimals at 0.
            int nPoint = cTemplate.IndexOf('.');
            int nDecimals = 0;
            // Counts only digit positions after the point, so "9,999.99" gives 2 and "9.9X" gives
            // 1.
            for (int i = nPoint + 1; nPoint >= 0 && i < cTemplate.Length; i++)
            {
                if (cTemplate[i] == '9' || cTemplate[i] == '#')
                {
                    nDecimals++;
                }
            }
            // Without a template the full value is kept. With one, it is rounded away from zero to
            // the template's decimals, so 0.125 with two decimals becomes 0.13.
            double nNumber = cTemplate.Length == 0 ? Math.Abs(nValue) : Math.Round(Math.Abs(nValue), nDecimals, MidpointRounding.AwayFromZero);
            // Tested after rounding, so -0.3 in "999" rounds to 0 and gets no sign.
            bool lNegative = nValue < 0 && nNumber != 0;
            bool lParen = lNegative && (nPicFunc & (TransformFunc.ParenLeft | TransformFunc.ParenRight)) != TransformFunc.None;
            bool lDebit = lNegative && (nPicFunc & TransformFunc.Debit) == TransformFunc.Debit;
            // The sign goes where the minus would: a parenthesis, nothing with DB, else "-".
            string cSign = !lNegative || lDebit ? "" : lParen ? "(" : "-";
            string cResult;
            if (cTemplate.Length == 0)
            {
                // Without a template the number uses the current culture's default text, so -2.5
                // gives "-2.5" with that culture's decimal separator.
                cResult = cSign + nNumber.ToString(oFormat);
            }
            else
            {
                // Formatted with invariant culture so the split on '.' is reliable; 1234.5 with F2
                // gives "1234.50", split into "1234" and "50".
                string[] aDigits = nNumber.ToString("F" + nDecimals, CultureInfo.InvariantCulture).Split('.');
                string cInteger = aDigits[0];
                char[] aResult = new char[cTemplate.Length];
                int nIntegerEnd = nPoint >= 0 ? nPoint : cTemplate.Length;
                // nDigit counts integer digits still to place, and nFirst tracks the leftmost
                // position that received one.
                int nDigit = cInteger.Length;
                int nFirst = nIntegerEnd;
                // The integer part fills from the right; a separator shows only with digits left of it.
                for (int i = nIntegerEnd - 1; i >= 0; i--)
                {
                    char cChar = cTemplate[i];
                    if ((cChar == '9' || cChar == '#') && nDigit > 0)
                    {
                        // For "9,999.99" and 12.5, the digits 2 and 1 fill positions 4 and 3, and
                        // positions 0 to 2 become blanks, giving "   12.50" before the sign is
                        // placed.
                        aResult[i] = cInteger[--nDigit];
                        nFirst = i;
                    }
                    else if (cChar == '9' || cChar == '#')
                    {
                        aResult[i] = ' ';
                    }
                    else if (cChar == ',')
                    {
                        // Only the first character of the culture's group separator is used, so
                        // each template position stays one character wide.
                        aResult[i] = nDigit > 0 ? oFormat.NumberGroupSeparator[0] : ' ';
                    }
                    else
                    {
                        aResult[i] = cChar;
                    }
                }
                int nFraction = 0;
                for (int i = nIntegerEnd; i < cTemplate.Length; i++)
                {
                    char cChar = cTemplate[i];
                    // The point takes the culture's decimal separator, digit positions take the
                    // rounded fraction digits in order, and other characters are copied.
                    aResult[i] = i == nPoint ? oFormat.NumberDecimalSeparator[0]
                        : (cChar == '9' || cChar == '#') ? aDigits[1][nFraction++] : cChar;
                }
                // A zero integer part may go without a place; any other digit left over, or a sign
                // without a blank before the first digit, does not fit.
                bool lFits = (nDigit == 0 || cInteger == "0") && (cSign.Length == 0 || nFirst > 0 && aResult[nFirst - 1] == ' ');
                if (lFits && cSign.Length > 0)
                {
                    // The sign replaces the blank just left of the first digit.
                    aResult[nFirst - 1] = cSign[0];
                }
                cResult = lFits ? new string(aResult) : new string('*', cTemplate.Length);
            }
            // Checked on the rounded value, so 0.004 in "@Z 9.99" becomes four blanks.
            if ((nPicFunc & TransformFunc.ZeroBlank) == TransformFunc.ZeroBlank && nNumber == 0)
            {
                cResult = new string(' ', cResult.Length);
            }
            if ((nPicFunc & TransformFunc.Left) == TransformFunc.Left)
            {
                // Keeps the length and moves the text left, so "  -12.50" becomes "-12.50  ".
                cResult = cResult.TrimStart().PadRight(cResult.Length);
            }
            if (lParen)
            {
                // The opening "(" took the sign position, so -12 in "@( 999" gives "(12)", one
                // character longer than the template.
                cResult += ")";
            }
            if (lDebit)
            {
                // " DB" follows a negative number that shows no minus. " CR" follows only a value
                // above zero, so zero gets neither.
                cResult += " DB";
            }
            else if (nValue > 0 && (nPicFunc & TransformFunc.Credit) == TransformFunc.Credit)
            {
                cResult += " CR";
            }
            return cResult;
        }

        /// <summary>
        /// Formats a logical value: an empty template acts as "L".
        /// </summary>
        public static string Transform(bool lValue, string cPicture)
        {
            TransformFunc nPicFunc = TransformFunc.None;
            bool lDone = false;
            string cTemplate = ParsePicture(cPicture, ref nPicFunc);
            if (cTemplate == "")
            {
                cTemplate = "L";
            }
            StringBuilder sb = new StringBuilder(cTemplate.Length);
            foreach (char cChar in cTemplate)
            {
                // Only the first L or Y receives the value; later L positions become blanks and a
                // later Y is copied as a literal, so "Y/L" with true gives "Y/ ".
                if (cChar == 'L')
                {
                    sb.Append(lDone ? ' ' : (lValue ? 'T' : 'F'));
                    lDone = true;
                }
                else if (cChar == 'Y' && !lDone)
                {
                    sb.Append(lValue ? 'Y' : 'N');
                    lDone = true;
                }
                else
                {
                    sb.Append(cChar);
                }
            }
            return sb.ToString();
        }

        public static string Transform(string c, string cPicture)
        {
            TransformFunc nPicFunc = TransformFunc.None;
            string cTemplate = ParsePicture(cPicture, ref nPicFunc);
            // The @! flag uppercases the whole value before any template is applied.
            if ((nPicFunc & TransformFunc.Upper) == TransformFunc.Upper)
            {
                c = c.ToUpper();
            }
            string cResult;
            int nLen = cTemplate.Length;
            if (nLen == 0)
            {
                cResult = c;
            }
            else
            {
                // Pads the value to the template's length before positions are read from it.
                c = VulcanRTFuncs.Functions.Pad(c, nLen);
                cResult = "";
                // Positions are 1-based to match SubStr.
                int nValuePos = 1;
                for (int i = 1; i <= nLen; i++)
                {
                    string cChar = VulcanRTFuncs.Functions.SubStr(cTemplate, i, 1u);
                    // A "!" position copies one value character in uppercase.
                    if (cChar == "!")
                    {
                        cResult += VulcanRTFuncs.Functions.SubStr(c, nValuePos, 1u).ToUpper();
                        nValuePos++;
                    }
                    else if (VulcanRTFuncs.Functions.InStr(cChar, "ANX9#"))
                    {
                        cResult += VulcanRTFuncs.Functions.SubStr(c, nValuePos, 1u);
                        nValuePos++;
                    }
                    else
                    {
                        // A literal is inserted into the result. Unless the flags are exactly
                        // NonTemplate, it also skips one value character, so "12345" with "99-99"
                        // gives "12-45", while "1234" with "@R 99-99" gives "12-34".
                        cResult += cChar;
                        if (nPicFunc != TransformFunc.NonTemplate)
                        {
                            nValuePos++;
                        }
                    }
                }
            }
            return cResult;
        }
    }
}

namespace solvoVia.wpf
{
    /// <summary>
    /// Static, non-readonly label texts with English defaults that can be replaced at run time.
    /// </summary>
    [StructLayout(LayoutKind.Auto, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
    public class rightSLEStrings
    {
        public static String Today = "Today";
        public static String Cut = "Cut";
        public static String Copy = "Copy";
        public static String Paste = "Paste";
        public static String Undo = "Undo";
        public static String Calendar = "Calendar";
        public static String Calculator = "Calculator";
    }
    
    /// <summary>
    /// The PictureSpec class.
    /// </summary>
    [StructLayout(LayoutKind.Auto, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
    public class PictureSpec
    {
        /// <summary>
        /// Chosen by SetDataType or passed directly; Numeric and Character require a nonzero length
        /// in every constructor that takes a length.
        /// </summary>
        protected SLEType nSLEType;
        /// <summary>
        /// For numerics this is the full width including the decimal point, as the template built
        /// in Transform shows.
        /// </summary>
        protected int nLength;
        protected int nDecimals;
        /// <summary>
        /// Null means Transform builds its own template or returns the text unchanged.
        /// </summary>
        protected String cPicture;
        protected String cName = "PictureSpec";

        public PictureSpec()
        {
        }

        /// <summary>
        /// Throws for Numeric and Character, which cannot be built without a length.
        /// </summary>
        public PictureSpec(string cDataType)
        {
            SetDataType(cDataType);
            if (nSLEType == SLEType.Numeric || nSLEType == SLEType.Character)
            {
                throw new ApplicationException("Error - Length Required");
            }
        }

        public PictureSpec(string cDataType, int nDataLength)
        {
            SetDataType(cDataType);
            nLength = nDataLength;
            // A zero length is rejected for Numeric and Character; other types accept any length.
            if ((nSLEType == SLEType.Numeric || nSLEType == SLEType.Character) && nLength == 0)
            {
                throw new ApplicationException("Error - Length > 0 Required");
            }
            nDecimals = 0;
        }

        public PictureSpec(string cDataType, int nDataLength, int nDecimalLength)
        {
            SetDataType(cDataType);
            nLength = nDataLength;
            if ((nSLEType == SLEType.Numeric || nSLEType == SLEType.Character) && nLength == 0)
            {
                throw new ApplicationException("Error - Length > 0 Required");
            }
            nDecimals = nDecimalLength;
        }

        public PictureSpec(SLEType nDataType)
        {
            nSLEType = nDataType;
            if (nSLEType == SLEType.Numeric || nSLEType == SLEType.Character)
            {
                throw new ApplicationException("Error - Length Required");
            }
        }

        public PictureSpec(SLEType nDataType, int nDataLength)
        {
            nSLEType = nDataType;
            nLength = nDataLength;
            if ((nSLEType == SLEType.Numeric || nSLEType == SLEType.Character) && nLength == 0)
            {
                throw new ApplicationException("Error - Length > 0 Required");
            }
            nDecimals = 0;
        }

        public PictureSpec(SLEType nDataType, int nDataLength, int nDecimalLength)
        {
            nSLEType = nDataType;
            nLength = nDataLength;
            if ((nSLEType == SLEType.Numeric || nSLEType == SLEType.Character) && nLength == 0)
            {
                throw new ApplicationException("Error - Length > 0 Required");
            }
            nDecimals = nDecimalLength;
        }

        /// <summary>
        /// Case-insensitive: C and M map to Character, N and F to Numeric, L to Logic and D to
        /// Date, and any other letter throws.
        /// </summary>
        public void SetDataType(string cDataType)
        {
            string cType = VulcanRTFuncs.Functions.Upper(cDataType);
            if (cType == "C" || cType == "M")
            {
                nSLEType = SLEType.Character;
            }
            else if (cType == "N" || cType == "F")
            {
                nSLEType = SLEType.Numeric;
            }
            else if (cType == "L")
            {
                nSLEType = SLEType.Logic;
            }
            else if (cType == "D")
            {
                nSLEType = SLEType.Date;
            }
            else
            {
                throw new ApplicationException("Error - Invalid datatype passed");
            }
        }

        /// <summary>
        /// Without a picture, a numeric value is formatted through a template of nines built from
        /// the length and decimals, and other types return their text, with null giving "". With a
        /// picture, numerics go through the double overload and every other type through the string
        /// overload.
        /// </summary>
        public __Usual Transform(string cValue)
        {
            string cResult;
            if (cPicture == null)
            {
                if (nSLEType == SLEType.Numeric)
                {
                    if (nDecimals == 0)
                    {
                        // Val parses the text into a number for the numeric Transform overload.
                        cResult = rightSLE_WPF.Functions.Transform(VulcanRTFuncs.Functions.Val(cValue), VulcanRTFuncs.Functions.Replicate("9", (uint)nLength));
                    }
                    else
                    {
                        // Leaves one place for the point, so length 12 with 2 decimals builds nine
                        // 9s, ".", and two 9s, which is 12 characters.
                        cResult = rightSLE_WPF.Functions.Transform(VulcanRTFuncs.Functions.Val(cValue), string.Concat(VulcanRTFuncs.Functions.Replicate("9", (uint)(nLength - nDecimals - 1)), ".", VulcanRTFuncs.Functions.Replicate("9", (uint)nDecimals)));
                    }
                    // A leading "*" is the overflow result of the numeric Transform.
                    if (VulcanRTFuncs.Functions.SubStr3(cResult, 1u, 1u) == "*")
                    {
                        // SetScience returns the previous setting, which is restored right after
                        // the text is taken.
                        bool lOldScience = VulcanRTFuncs.Functions.SetScience(true);
                        string cValueString = cValue.ToString();
                        VulcanRTFuncs.Functions.SetScience(lOldScience);
                        // On overflow the raw text is used when it fits the length, first trimmed
                        // if too long; if it still does not fit, the stars remain.
                        if (cValueString.Length > nLength)
                        {
                            cValueString = cValueString.Trim();
                            if (cValueString.Length <= nLength)
                            {
                                cResult = VulcanRTFuncs.Functions.Left(cValueString, (uint)nLength);
                            }
                        }
                        else
                        {
                            cResult = cValueString;
                        }
                    }
                }
                else if (cValue == null)
                {
                    cResult = "";
                }
                else
                {
                    cResult = cValue.ToString();
                }
            }
            else
            {
                cResult = nSLEType == SLEType.Numeric ? rightSLE_WPF.Functions.Transform(VulcanRTFuncs.Functions.Val(cValue), cPicture) : rightSLE_WPF.Functions.Transform(cValue, cPicture);
            }
            return cResult;
        }

        /// <summary>
        /// Parses display text back to a value through Unformat, with the picture and this spec's
        /// type letter; null text gives "".
        /// </summary>
        public __Usual Val(string cString)
        {
            __Usual uResult = default(__Usual);
            if (cString != null)
            {
                if (nSLEType == SLEType.Numeric)
                {
                    uResult = VulcanRTFuncs.Functions.Unformat(cString, cPicture, "N");
                }
                else if (nSLEType == SLEType.Date)
                {
                    uResult = VulcanRTFuncs.Functions.Unformat(cString, cPicture, "D");
                }
                else if (nSLEType == SLEType.Logic)
                {
                    uResult = VulcanRTFuncs.Functions.Unformat(cString, cPicture, "L");
                }
                else if (nSLEType == SLEType.Character)
                {
                    uResult = VulcanRTFuncs.Functions.Unformat(cString, cPicture, "C");
                }
            }
            else
            {
                uResult = "";
            }
            return uResult;
        }

        public int Decimals
        {
            get { return nDecimals; }
            // Only numeric specs accept decimals; any other type throws.
            set
            {
                if (nSLEType == SLEType.Numeric)
                {
                    nDecimals = value;
                }
                else
                {
                    throw new ApplicationException("Decimals not valid for a non numeric SLE");
                }
            }
        }

        public SLEType Type
        {
            get { return nSLEType; }
            // Changes the type without rechecking the length.
            set { nSLEType = value; }
        }

        public int Length
        {
            get { return nLength; }
            set
            {
                // Uses the current type, so setting the type before the length decides whether
                // zero is allowed.
                if ((nSLEType == SLEType.Numeric || nSLEType == SLEType.Character) && value == 0)
                {
                    throw new ApplicationException("Error - Length > 0 Required");
                }
                nLength = value;
            }
        }

        public String Name
        {
            get { return cName; }
            set { cName = value; }
        }

        public String Picture
        {
            get { return cPicture; }
            set { cPicture = value; }
        }
    }

    /// <summary>
    /// The DateFS class.
    /// </summary>
    [StructLayout(LayoutKind.Auto, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
    public class DateFS : solvoVia.PictureSpec
    {
        public DateFS() : base("D")
        {
            Name = "DateFS";
        }
    }

    /// <summary>
    /// The IntegerFS class.
    /// </summary>
    [StructLayout(LayoutKind.Auto, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
    public class IntegerFS : solvoVia.PictureSpec
    {
        /// <summary>
        /// Its picture "99,999,999" is 10 characters, matching the length of 10.
        /// </summary>
        public IntegerFS() : base("N", 10, 0)
        {
            Name = "IntegerFS";
            Picture = "99,999,999";
        }
    }

    /// <summary>
    /// The LogicFS class.
    /// </summary>
    [StructLayout(LayoutKind.Auto, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
    public class LogicFS : solvoVia.PictureSpec
    {
        /// <summary>
        /// Logic specs do not require a length; 1 is stored as given.
        /// </summary>
        public LogicFS() : base("L", 1)
        {
            Name = "LogicFS";
        }
    }

    /// <summary>
    /// The MoneyFS class.
    /// </summary>
    [StructLayout(LayoutKind.Auto, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
    public class MoneyFS : solvoVia.PictureSpec
    {
        /// <summary>
        /// Sets no picture, so Transform builds a template of nines from nLength and nDec.
        /// </summary>
        public MoneyFS(int nLength, int nDec) : base("N", nLength, nDec)
        {
            Name = "MoneyFS";
        }
    }

    /// <summary>
    /// The NumberFS class.
    /// </summary>
    [StructLayout(LayoutKind.Auto, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
    public class NumberFS : solvoVia.PictureSpec
    {
        /// <summary>
        /// Its picture "9,999,999.99" is 12 characters with two decimals, matching the length and
        /// decimals.
        /// </summary>
        public NumberFS() : base("N", 12, 2)
        {
            Name = "NumberFS";
            Picture = "9,999,999.99";
        }
    }

    /// <summary>
    /// The StringFS class.
    /// </summary>
    [StructLayout(LayoutKind.Auto, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
    public class StringFS : solvoVia.PictureSpec
    {
        /// <summary>
        /// Sets no picture, so Transform returns the text unchanged.
        /// </summary>
        public StringFS(int nLength) : base("C", nLength)
        {
            Name = "StringFS";
        }
    }
}
