/*
 * Static helpers for the field controls: Win32 imports from user32 and kernel32, date arithmetic,
 * a rectangle hit test, reflection helpers that look up, call and create members by name, and
 * picture-mask formatting. Each Transform overload first passes its picture through
 * TransformPicture. TransformPicture splits an '@' function prefix into TransformFunc flags and
 * returns the rest as the mask. The overload then formats its value from those flags and that
 * mask. CheckMethod and RunDynamicMethod share one lookup, a case-insensitive search among public
 * instance methods, so a name CheckMethod finds is looked up the same way when RunDynamicMethod
 * calls it.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;
namespace rightSLE
{
	/// <summary>
	/// Sealed, with a private constructor, so no instance can be made and every member is used
	/// statically.
	/// </summary>
	[StructLayout(LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)][CompilerGlobalScope]
	public sealed class Functions
	{
		/// <summary>
		/// The Windows virtual-key code of the Insert key.
		/// </summary>
		protected internal const int VK_INSERT = 45;
		/// <summary>
		/// The caller supplies a 256-byte array, one entry per virtual key; the high bit of an
		/// entry marks that key as down, so lpKeyState[VK_INSERT] tells whether Insert is down.
		/// </summary>
		[SuppressUnmanagedCodeSecurity][DllImport("user32.dll", EntryPoint = "GetKeyboardState", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)][return: MarshalAs(UnmanagedType.Bool)]internal static extern bool GetKeyboardState([MarshalAs(UnmanagedType.LPArray)] byte[] lpKeyState);
		[SuppressUnmanagedCodeSecurity][DllImport("user32.dll", EntryPoint = "MoveWindow", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)][return: MarshalAs(UnmanagedType.Bool)]internal static extern bool MoveWindow(IntPtr hwnd, int x, int y, int nWidth, int nHeight, [MarshalAs(UnmanagedType.Bool)] bool bRepaint);
		[SuppressUnmanagedCodeSecurity][DllImport("user32.dll", EntryPoint = "GetWindowRect", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)][return: MarshalAs(UnmanagedType.Bool)]internal static extern bool GetWindowRect(IntPtr hwnd, ref rightSLE.Internal.winRect lpRect);
		/// <summary>
		/// SendMessage waits for the window to handle the message and returns its result, while the
		/// PostMessage import below only queues the message and returns at once.
		/// </summary>
		[SuppressUnmanagedCodeSecurity][DllImport("user32.dll", EntryPoint = "SendMessageA", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)][return: MarshalAs(UnmanagedType.I4)]internal static extern int SendMessage(IntPtr hwnd, System.UInt32 Msg, System.UInt32 wParam, [MarshalAs(UnmanagedType.I4)] int lParam);
		[SuppressUnmanagedCodeSecurity][DllImport("user32.dll", EntryPoint = "MessageBeep", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)][return: MarshalAs(UnmanagedType.Bool)]internal static extern bool MessageBeep(UInt32 uType);
		[SuppressUnmanagedCodeSecurity][DllImport("user32.dll", EntryPoint = "PostMessageA", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)][return: MarshalAs(UnmanagedType.Bool)]public static extern bool PostMessage(IntPtr hwnd, System.UInt32 Msg, System.UInt32 wParam, [MarshalAs(UnmanagedType.I4)] int lParam);
		/// <summary>
		/// The winRect goes by reference so that actions returning a rectangle can write it back
		/// into the caller's struct.
		/// </summary>
		[SuppressUnmanagedCodeSecurity][DllImport("user32.dll", EntryPoint = "SystemParametersInfoA", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)][return: MarshalAs(UnmanagedType.Bool)]internal static extern bool SystemParametersInfo(UInt32 uiAction, UInt32 uiParam, ref rightSLE.Internal.winRect pvParam, UInt32 fWinIni);
		/// <summary>
		/// lpLCData is a buffer the caller owns and cchData is its size in characters; the return
		/// value is the count written, or 0 on failure.
		/// </summary>
		[SuppressUnmanagedCodeSecurity][DllImport("kernel32.dll", EntryPoint = "GetLocaleInfoA", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)][return: MarshalAs(UnmanagedType.I4)]internal static extern int GetLocaleInfo(System.UInt32 Locale, System.UInt32 LCType, [Vulcan.Internal.ActualType(typeof(Vulcan.__Psz))] IntPtr lpLCData, [MarshalAs(UnmanagedType.I4)] int cchData);
		private Functions()
		{
		}
		/// <summary>
		/// The library's start-up, which a program calls before it makes its first field: the
		/// fields' default key and overwrite settings take the library's own values.
		/// </summary>
		public static void __n9f7b49565799606c48825301()
		{
			solvoVia.SLE.DefaultProcessEnter = solvoVia.KeyHandling.Auto;
			solvoVia.SLE.DefaultProcessArrow = solvoVia.KeyHandling.Auto;
			solvoVia.SLE.DefaultOverwrite = solvoVia.overwriteBehavior.Auto;
		}
		public static System.DateTime DateDec(System.DateTime dDate,ushort wValue)
		{
			// wValue is a ushort, so the step back runs from 0, which returns dDate unchanged, to
			// 65535 days; the subtraction is done as a double because AddDays takes one.
			return dDate.AddDays((double)0 - wValue);
		}
		public static System.DateTime FirstDayofMonth(System.DateTime dDate)
		{
			return new System.DateTime(dDate.Year, dDate.Month, 1);
		}
		public static System.DateTime LastDayofMonth(System.DateTime dDate)
		{
			var dWork = FirstDayofMonth(dDate);
			// Going to day 1 first and then adding a month means month lengths never matter: for
			// any day of February in a leap year, the first of March minus one day gives day 29.
			return dWork.AddMonths(1).AddDays(-1);
		}
		public static bool IsLeapYear(int nYear)
		{
			bool lResult = false;
			// 2024 passes the 4-and-not-100 test, 1900 fails both tests, and 2000 passes the
			// divisible-by-400 test.
			if (((nYear % 4) == 0 && (nYear % 100) != 0) || nYear % 400 == 0)
			{
				lResult = true;
			}
			else
			{
				lResult = false;
			}
			return lResult;
		}
		public static int FirstDayOfWeek(System.DateTime dDate)
		{
			// This is the weekday of the first day of dDate's month, not of dDate. DayOfWeek
			// counts Sunday as 0, so adding 1 gives 1 for Sunday through 7 for Saturday.
			return (int) new System.DateTime(dDate.Year, dDate.Month, 1).DayOfWeek + 1;
		}
		public static bool PointInSide(ref rightSLE.Internal.winRect rc,int x,int y)
		{
			bool lResult = false;
			// The chain rejects at the first edge the point lies beyond. Points on an edge count
			// as inside, so x equal to Right or y equal to Bottom still returns true.
			if (x < rc.Left)
			{
				lResult = false;
			}
			else if (y < rc.Top)
			{
				lResult = false;
			}
			else if (x > rc.Right)
			{
				lResult = false;
			}
			else if (y > rc.Bottom)
			{
				lResult = false;
			}
			else
			{
				lResult = true;
			}
			return lResult;
		}
		public static bool CheckMethod(object o,string cName)
		{
			bool lResult = false;
			if (o != null)
			{
				var oTypeClass = o.GetType();
				try
				{
					// RunDynamicMethod uses the same flags, so method names match in any case, and
					// static and non-public methods are never found.
					var oInfo = oTypeClass.GetMethod(cName, BindingFlags.IgnoreCase | BindingFlags.Public | BindingFlags.Instance);
					if (oInfo == null)
					{
						lResult = false;
					}
					else
					{
						lResult = true;
					}
				}
				catch (AmbiguousMatchException)
				{
					// Several overloads share the name, so the method exists even though no single
					// one could be chosen.
					lResult = true;
				}
			}
			else
			{
				lResult = false;
			}
			return lResult;
		}
		public static object RunDynamicMethod(object o,string cMethodName,object[] oList)
		{
			object oResult = null;
			Type oTypeClass = null;
			MethodInfo oInfo = null;
			object oObjectMove = null;
			ParameterInfo[] oParamaterInfo = null;
			try
			{
				object[] oArgs = null;
				oResult = null;
				// A null object or a name that isn't found returns null with no error, just as a
				// method that returns nothing does.
				if (o != null)
				{
					oTypeClass = o.GetType();
					oInfo = oTypeClass.GetMethod(cMethodName, BindingFlags.IgnoreCase | BindingFlags.Public | BindingFlags.Instance);
					if (oInfo != null)
					{
						oParamaterInfo = oInfo.GetParameters();
						// A null oList throws here and, like every failure in this method, ends in
						// the generic exception below.
						if (oParamaterInfo.Length != oList.Length)
						{
							throw new SystemException(oInfo.DeclaringType.ToString() + "." + oInfo.Name + ": Method Signatures Don't Match!");
						}
						int nParameter = 0;
						int nParamcount = oList.Length;
						oArgs = new object[nParamcount];
						for(nParameter=0;nParameter<=nParamcount-1;nParameter++)
						{
							try
							{
								// An argument already of the parameter's type, or of a subtype,
								// passes as it is. Otherwise Convert.ChangeType converts it with
								// the invariant culture, so the string "1.5" becomes the double
								// 1.5 whatever the current culture. A null element fails at
								// GetType and is reported as a conversion failure.
								if (oParamaterInfo[nParameter].ParameterType.IsAssignableFrom(oList[nParameter].GetType()))
								{
									oArgs[nParameter] = oList[nParameter];
								}
								else
								{
									oArgs[nParameter] = Convert.ChangeType(oList[nParameter], oParamaterInfo[nParameter].ParameterType, System.Globalization.CultureInfo.InvariantCulture);
								}
							}
							catch (Exception e)
							{
								throw new SystemException(oInfo.DeclaringType.ToString() + "." + oInfo.Name + ": Argument Conversion Failed",e);
							}
						}

						if (oInfo.IsStatic)
						{
							oObjectMove = null;
						}
						else
						{
							oObjectMove = o;
						}
						oResult = oInfo.Invoke(oObjectMove, oArgs);
					}
				}
			}
			catch (Exception)
			{
				// This replaces every exception above, the mismatch and conversion ones included,
				// with one message and no inner exception.
				throw new SystemException("Error invoking Method");
			}
			return oResult;
		}
		/// <summary>
		/// The first exported type whose simple name matches cClassName, ignoring case, in any
		/// loaded assembly is created with its parameterless constructor.
		/// </summary>
		public static object CreateClass(string cClassName)
		{
			Type oFound = null;
			object oClass = null;
			Assembly[] allAssm = null;
			Type[] oTypeList = null;
			try
			{
				oClass = null;
				allAssm = AppDomain.CurrentDomain.GetAssemblies();
				if (allAssm.Length > 0)
				{
					int nAssm = 0;
					int nTypelist = 0;
					for(nAssm=0;nAssm<=allAssm.Length-1;nAssm++)
					{
						oTypeList = allAssm[nAssm].GetExportedTypes();
						if (oTypeList.Length > 0)
						{
							for(nTypelist=0;nTypelist<=oTypeList.Length-1;nTypelist++)
							{
								// Only the simple name is compared, so if two namespaces export
								// the same name, the first type in assembly order wins.
								if (string.Compare(cClassName,oTypeList[nTypelist].Name,StringComparison.OrdinalIgnoreCase) == 0)
								{
									oFound = oTypeList[nTypelist];
									// Setting both counters to their limits ends both loops after
									// this pass, which keeps the first match.
									nAssm = allAssm.Length;
									nTypelist = oTypeList.Length;
								}
							}

						}
					}

					if (oFound != null)
					{
						// Activator needs a public parameterless constructor; when nothing
						// matched, oClass stays null and null is returned without error.
						oClass = Activator.CreateInstance(oFound);
					}
				}
			}
			catch (Exception)
			{
				// A throw from any step, such as an assembly whose exported types can't be listed,
				// ends the whole search here.
				throw new SystemException("Error Creating Class");
			}
			return oClass;
		}
		internal static string TransformPicture(string cPicture,ref rightSLE.Internal.TransformFunc nPicFunc)
		{
			string cRet = "";
			//'@R 999`~`999'
			//'@$ !99,999'
			int nPicLen = (cPicture).Length;
			// The flags are reset first, so whatever the caller passed in is discarded.
			nPicFunc = rightSLE.Internal.TransformFunc.None;
			// A picture is either a plain mask or '@' followed by function letters, a space and
			// the mask. For '@R 999`~`999' the R sets NonTemplate and the mask returned is
			// "999`~`999".
			if (nPicLen > 1 && cPicture[0] == '@')
			{
				for (int i = 1;(i <= nPicLen - 1);i++)
				{
					char ch = cPicture[i];
					if (char.IsWhiteSpace(ch))
					{
						// Text after the first whitespace is the mask; "@R" with no space, or "@R
						// " ending in the space, gives an empty mask.
						if (i + 1 < nPicLen)
						{
							cRet = cPicture.Substring(i + 1);
						}
						break;
					}
					else
					{
						// The letters are case-sensitive, and any other character is skipped: '@$
						// !99,999' sets no flag and returns the mask "!99,999".
						switch (ch)
						{
							case 'B' :
								nPicFunc = nPicFunc | rightSLE.Internal.TransformFunc.Left;
								break;
							case 'C' :
								nPicFunc = nPicFunc | rightSLE.Internal.TransformFunc.Credit;
								break;
							case 'D' :
								nPicFunc = nPicFunc | rightSLE.Internal.TransformFunc.Date;
								break;
							case 'E' :
								nPicFunc = nPicFunc | rightSLE.Internal.TransformFunc.British;
								break;
							case 'R' :
								nPicFunc = nPicFunc | rightSLE.Internal.TransformFunc.NonTemplate;
								break;
							case 'X' :
								nPicFunc = nPicFunc | rightSLE.Internal.TransformFunc.Debit;
								break;
							case 'Z' :
								nPicFunc = nPicFunc | rightSLE.Internal.TransformFunc.ZeroBlank;
								break;
							case '(' :
								nPicFunc = nPicFunc | rightSLE.Internal.TransformFunc.ParenLeft;
								break;
							case ')' :
								nPicFunc = nPicFunc | rightSLE.Internal.TransformFunc.ParenRight;
								break;
							case '!' :
								nPicFunc = nPicFunc | rightSLE.Internal.TransformFunc.Upper;
								break;
						}
					}
				}
			}
			else
			{
				// Without a leading '@' the whole picture is the mask; a lone "@" also lands here
				// and comes back unchanged.
				cRet = cPicture;
			}
			return cRet;
		}
		public static string Transform(System.DateTime dValue,string cPicture)
		{
			rightSLE.Internal.TransformFunc nPicFunc = 0;
			var cMask = Functions.TransformPicture(cPicture,ref nPicFunc);
			string cRet;
			System.DateTime dChange = dValue;
			// The flags are tested for equality, so only D alone or E alone is matched. "@DE" sets
			// both flags and so falls through to the short "d" pattern, and the mask is never
			// used.
			if (nPicFunc == rightSLE.Internal.TransformFunc.Date)
			{
				cRet = dChange.ToString("d");
			}
			else if (nPicFunc == rightSLE.Internal.TransformFunc.British)
			{
				// The SetCentury result picks between a four-digit and a two-digit year.
				var cFormat = VulcanRTFuncs.Functions.SetCentury() ? "dd/MM/yyyy" : "dd/MM/yy";
				cRet = dChange.ToString(cFormat);
			}
			else
			{
				cRet = dChange.ToString("d");
			}
			return cRet;
		}
		public static string Transform(bool lValue,string cPicture)
		{
			rightSLE.Internal.TransformFunc nPicFunc =0;
			string cNewStr = "";
			int nLimit = 0;
			string cMask = Functions.TransformPicture(cPicture,ref nPicFunc);
			if (cMask == "")
			{
				// With no mask, "L" is used, so the result is a single T or F.
				cMask = "L";
			}
			nLimit = cMask.Length;
			System.Text.StringBuilder oRet = new System.Text.StringBuilder(nLimit);
			bool lUsed = false;
			nLimit--;
			for(int nPlace = 0;nPlace <= nLimit;nPlace++)
			{
				var cMaskChar = cMask[nPlace];
				if (cMaskChar == 'L')
				{
					// Only the first marker writes the value: a later L writes a space. For true,
					// "LL" gives "T ".
					oRet.Append(lUsed == true ? ' ' : (lValue == true ? 'T' : 'F') );
					lUsed = true;
				}
				else if ((cMaskChar == 'Y') && (lUsed == false))
				{
					oRet.Append(lUsed == true ? ' ' : (lValue == true ? 'Y' : 'N') );
					lUsed = true;
				}
				else
				{
					oRet.Append(cMaskChar);
				}
			}
			cNewStr = oRet.ToString();
			return cNewStr;
		}
		public static string Transform(string c,string cPicture)
		{
			rightSLE.Internal.TransformFunc nFunc = 0;
			int nPlace = 0;
			int nSource = 0;
			int nMaskLength = 0;
			var cChar = "";
			var cMask = Functions.TransformPicture(cPicture,ref nFunc);
			// The whole source is upper-cased before masking, while a '!' in the mask upper-cases
			// just one position.
			if (((nFunc & rightSLE.Internal.TransformFunc.Upper) == rightSLE.Internal.TransformFunc.Upper))
			{
				c = (c).ToUpper();
			}
			var cRet = "";
			nMaskLength = cMask.Length;
			if (nMaskLength == 0)
			{
				// Without a mask the (possibly upper-cased) source comes back as it is.
				cRet = c;
			}
			else
			{
				// The source goes through Pad with the mask length, so that every mask position
				// can index it.
				c = VulcanRTFuncs.Functions.Pad(c,nMaskLength);
				cRet = "";
				nSource = 1;
				// SubStr positions start at 1, so both nPlace and nSource count from 1.
				for(nPlace = 1;nPlace <= nMaskLength;nPlace++)
				{
					cChar = VulcanRTFuncs.Functions.SubStr(cMask, nPlace, 1u);
					if (cChar == "!")
					{
						cRet = cRet + VulcanRTFuncs.Functions.SubStr(c, nSource, 1u).ToUpper();
						nSource++;
					}
					else if (VulcanRTFuncs.Functions.InStr(cChar,"ANX9#"))
					{
						cRet = cRet + VulcanRTFuncs.Functions.SubStr(c, nSource, 1u);
						nSource++;
					}
					else
					{
						cRet = cRet + cChar;
						// Unless the flags are exactly NonTemplate, a literal also consumes a
						// source character. "999-999" over "123456" gives "123-56" followed by the
						// padded seventh character, while "@R 999-999" gives "123-456". "@R!" sets
						// a second flag as well, so there literals still consume characters.
						if (nFunc != rightSLE.Internal.TransformFunc.NonTemplate)
						{
							nSource++;
						}
					}
				}
			}
			return cRet;
		}
	}
}
