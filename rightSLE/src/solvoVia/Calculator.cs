/*
 * Implements a pocket-calculator state machine on text: callers put the shown entry into Text,
 * call DoOperation with a one-character key, and read the new display back from Text. DoOperation
 * parses the entry with StringToReal8, combines it with the stored operands according to the
 * pending operator, and formats the result with Real8ToString, which also latches an error state
 * for overflow or NaN. Two counters steer input: nOpLevel tells whether an operator is waiting for
 * its right operand, and nEditLevel tells whether the next digit replaces or extends the entry. A
 * separate memory register is changed by the BMem methods and shown through MemoryText.
 */
using System;
using Vulcan;
using static VulcanRTFuncs.Functions;
namespace solvoVia
{
    public class Calculator
    {
        /// <summary>
        /// Current entry or result as display text; each operation parses it first and replaces it
        /// with formatted output.
        /// </summary>
        protected string sValue;
        /// <summary>
        /// Left operand, held while an operator is pending; the chain and repeat-equals branches
        /// reset it to the parsed, shown result.
        /// </summary>
        protected double fXX;
        /// <summary>
        /// Right operand; it survives "=", which lets a repeated "=" reuse it.
        /// </summary>
        protected double fYY;
        protected double fZZ;
        protected int nDecimals;
        protected string sOP1;
        /// <summary>
        /// 0: the next digit replaces the entry, because AutoClear empties sValue; 1: digits are
        /// appended to it.
        /// </summary>
        protected int nEditLevel;
        /// <summary>
        /// 1: no operator is pending; 2: sOP1 holds an operator whose left operand is in fXX.
        /// </summary>
        protected int nOpLevel;
        protected bool OldFixed;
        protected double fMemory;
        protected object oOwner;
        /// <summary>
        /// Once MyDiv or Real8ToString sets it, it stays set: DoOperation ignores keys and
        /// StringToReal8 returns 0 until initcalc or AutoClear clears it.
        /// </summary>
        protected bool lError;
        /// <summary>
        /// True only after ProcessEnter has fired "=", which stops the next Enter from firing
        /// again.
        /// </summary>
        protected bool lEnter;
        /// <summary>
        /// Set by every DoOperation call that gets past the error check; ProcessEnter requires it.
        /// </summary>
        protected bool lSessionChange;
        protected string cDecSep;

        public Calculator() : base()
        {
            fMemory = 0;
            initcalc();
            // The decimal separator is read from the current culture once, at construction.
            var y = System.Globalization.NumberFormatInfo.CurrentInfo;
            cDecSep = y.NumberDecimalSeparator;
        }

        public string BMemRecall()
        {
            // MemoryText is "M=" followed by the padded value, so starting at character 3 drops
            // the prefix and keeps any leading spaces.
            string tols = SubStr2(MemoryText, 3);
            DoOperation("");
            return tols;
        }

        public void BMemTimes(string cDisplay)
        {
            // While the error latch is set StringToReal8 returns 0, so memory is multiplied by 0
            // and cleared.
            double fTCal2 = StringToReal8(cDisplay);
            fMemory *= fTCal2;
            // Both branches end with DoOperation(""); landing exactly on 0 also resets fMemory
            // through BMemClear.
            if (fMemory == 0)
                BMemClear();
            else
                DoOperation("");
        }

        public bool AutoClear()
        {
            bool result;
            // Only the first digit after an operation, a clear or an error gets here with level 0:
            // it empties sValue and the error latch and switches to append mode, and the true
            // result tells the dialog to blank its display too.
            if (nEditLevel == 0)
            {
                sValue = "";
                nEditLevel = 1;
                lError = false;
                result = true;
            }
            else
                result = false;
            return result;
        }

        public void BMemPlus(string cDisplay)
        {
            double fTCal2 = StringToReal8(cDisplay);
            fMemory += fTCal2;
            if (fMemory == 0)
                BMemClear();
            else
                DoOperation("");
        }

        public bool FinalCheck()
        {
            bool result;
            // Resolves an operator still waiting for its right operand: with fXX 12, sOP1 "+" and
            // Text "3", "=" yields 15. With nOpLevel 1 nothing is computed.
            if ("^%*+/-".IndexOf(sOP1) > -1 && nOpLevel == 2)
            {
                DoOperation("=");
                result = true;
            }
            else
                result = false;
            return result;
        }

        public void BClear()
        {
            initcalc();
            // Unlike initcalc alone, this shows "0." and sets edit level 0 so the first digit
            // replaces it.
            sValue = "0.";
            nEditLevel = 0;
        }

        public void BMemClear()
        {
            fMemory = 0;
            DoOperation("");
        }

        public void BMemMinus(string cDisplay)
        {
            double fTCal2 = StringToReal8(cDisplay);
            fMemory -= fTCal2;
            if (fMemory == 0)
                BMemClear();
            else
                DoOperation("");
        }

        public void DoOperation(string sKey)
        {
            if (lError)
                return;
            // An empty key would pass every IndexOf test below (IndexOf("") is 0). The memory
            // methods and +/- call DoOperation(""): the next digit starts a fresh entry, and a
            // pending operation is kept.
            if (sKey == "")
                nEditLevel = 0;
            else if ("Cc".IndexOf(sKey) > -1)
                BClear();
            else if ("S".IndexOf(sKey) > -1 && nOpLevel == 1)
            {
                // With no operator pending the root replaces the left operand; the next branch
                // does the same for the right operand and keeps fXX and sOP1 pending.
                fXX = StringToReal8(sValue);
                fZZ = SqRt(fXX);
                sValue = Real8ToString(fZZ);
                nEditLevel = 0;
                nOpLevel = 1;
            }
            else if ("S".IndexOf(sKey) > -1 && nOpLevel == 2)
            {
                fYY = StringToReal8(sValue);
                fZZ = SqRt(fYY);
                sValue = Real8ToString(fZZ);
                nEditLevel = 0;
                nOpLevel = 2;
            }
            else if ("I".IndexOf(sKey) > -1 && nOpLevel == 1)
            {
                fXX = StringToReal8(sValue);
                // The reciprocal follows the same two-branch pattern as the root; MyDiv latches
                // the error for an entry of 0.
                fZZ = MyDiv(1, fXX);
                sValue = Real8ToString(fZZ);
                nEditLevel = 0;
                nOpLevel = 1;
            }
            else if ("I".IndexOf(sKey) > -1 && nOpLevel == 2)
            {
                fYY = StringToReal8(sValue);
                fZZ = MyDiv(1, fYY);
                sValue = Real8ToString(fZZ);
                nEditLevel = 0;
                nOpLevel = 2;
            }
            else if ("^%*+/-".IndexOf(sKey) > -1 && nOpLevel == 1)
            {
                // Stores the operator and the shown value as left operand; edit level 0 makes the
                // next digit start the right operand.
                nOpLevel = 2;
                nEditLevel = 0;
                sOP1 = sKey;
                fXX = StringToReal8(sValue);
            }
            else if ("=".IndexOf(sKey) > -1 && nOpLevel == 1)
            {
                // A repeated "=" applies the last operation and right operand to the shown value.
                fXX = StringToReal8(sValue);
                // Example: 2 + 3 = gives 5 with fYY 3; "=" again reads 5 and gives 8, then 11.
                // After initcalc sOP1 is "+" and fYY 0, so "=" alone leaves the value unchanged.
                if (sOP1 == "%")
                    fZZ = fYY * (fXX / 100);
                else if (sOP1 == "^")
                    fZZ = Math.Pow(fXX, fYY);
                else if (sOP1 == "+")
                    fZZ = fXX + fYY;
                else if (sOP1 == "/")
                    fZZ = MyDiv(fXX, fYY);
                else if (sOP1 == "-")
                    fZZ = fXX - fYY;
                else if (sOP1 == "*")
                    fZZ = fXX * fYY;
                sValue = Real8ToString(fZZ);
                // Re-parsing the formatted result makes the next repeat start from exactly the
                // shown value.
                fXX = StringToReal8(sValue);
                nEditLevel = 1;
                nOpLevel = 1;
            }
            else if ("=".IndexOf(sKey) > -1 && nOpLevel == 2)
            {
                // The shown entry becomes the right operand and stays in fYY for a repeated "=";
                // e.g. fXX 10, sOP1 "/", entry 4 gives 2.5.
                fYY = StringToReal8(sValue);
                if (sOP1 == "%")
                    fZZ = fYY * (fXX / 100);
                else if (sOP1 == "^")
                    fZZ = Math.Pow(fXX, fYY);
                else if (sOP1 == "+")
                    fZZ = fXX + fYY;
                else if (sOP1 == "/")
                    fZZ = MyDiv(fXX, fYY);
                else if (sOP1 == "-")
                    fZZ = fXX - fYY;
                else if (sOP1 == "*")
                    fZZ = fXX * fYY;
                sValue = Real8ToString(fZZ);
                nEditLevel = 1;
                nOpLevel = 1;
            }
            else if ("+/-*".IndexOf(sKey) > -1 && nOpLevel == 2)
            {
                // Chaining: 2 + 3 then "*" computes 5, makes it the new left operand and leaves
                // "*" pending, so 4 = gives 20. "^" is not in this key set, so "^" pressed while
                // an operator is pending matches no branch.
                fYY = StringToReal8(sValue);
                if (sOP1 == "%")
                    fZZ = fYY * (fXX / 100);
                else if (sOP1 == "^")
                    fZZ = Math.Pow(fXX, fYY);
                else if (sOP1 == "+")
                    fZZ = fXX + fYY;
                else if (sOP1 == "/")
                    fZZ = MyDiv(fXX, fYY);
                else if (sOP1 == "-")
                    fZZ = fXX - fYY;
                else if (sOP1 == "*")
                    fZZ = fXX * fYY;
                sValue = Real8ToString(fZZ);
                fXX = StringToReal8(sValue);
                nEditLevel = 0;
                nOpLevel = 2;
                sOP1 = sKey;
            }
            else if ("%".IndexOf(sKey) > -1 && nOpLevel == 2)
            {
                // Percent of the left operand becomes the right operand: 200 + 10 % gives fYY
                // 200/100*10 = 20 and a result of 220; 50 * 10 % gives fYY 5 and 250.
                fYY = fXX / 100 * StringToReal8(sValue);
                if (sOP1 == "%")
                    fZZ = fYY * (fXX / 100);
                else if (sOP1 == "^")
                    fZZ = Math.Pow(fXX, fYY);
                else if (sOP1 == "+")
                    fZZ = fXX + fYY;
                else if (sOP1 == "/")
                    fZZ = MyDiv(fXX, fYY);
                else if (sOP1 == "-")
                    fZZ = fXX - fYY;
                else if (sOP1 == "*")
                    fZZ = fXX * fYY;
                sValue = Real8ToString(fZZ);
                // The result is final: nOpLevel returns to 1 and the next digit replaces it.
                nEditLevel = 0;
                nOpLevel = 1;
            }
            // "" matches here like "=" because IndexOf("") is 0, so only real keys other than "="
            // clear lEnter.
            if ("=".IndexOf(sKey) <= -1)
                lEnter = false;
            lSessionChange = true;
        }

        public string Real8ToString(double fFloatVal)
        {
            string cCal2 = "";
            uint nDecs = default(uint);
            // nLen is the length of the integer part as text, sign included, plus one for the
            // decimal point; 123.5 gives "123" and nLen 4.
            uint nLen = (uint)(LTrim(Str3((__VOFloat)Integer((__Usual)fFloatVal), 15, 0)).Length + 1);
            // Fits the number into an 18-character field: 123.5 gets 14 decimals and is formatted
            // as "123.50000000000000" before trimming.
            nDecs = 18 - nLen;
            double fTCal2 = Math.Abs(fFloatVal);
            // Magnitudes above 15 integer digits cannot fit the display, so they latch the error
            // state, as does the root of a negative number.
            if (fTCal2 > 999999999999999 || double.IsNaN(fTCal2))
                lError = true;
            if (lError)
            {
                cCal2 = "Error";
                // On error the display reads "Error", the next digit starts over through
                // AutoClear, and any pending operator is dropped.
                nEditLevel = 0;
                nOpLevel = 1;
            }
            else
            {
                if (nDecs != 0)
                    cCal2 = LTrim(Str3((__VOFloat)fFloatVal, 18, nDecs));
                else
                    cCal2 = LTrim(Str3((__VOFloat)fFloatVal, 15, 0));
                // Trailing zeros are cut one at a time while nDecs tracks the decimals left:
                // "123.50000000000000" ends as "123.5" with nDecs 1, and 100 ends as "100." with
                // nDecs 0 because the loop stops at the dot.
                if (cCal2.IndexOf(".") > -1)
                {
                    while (Right(cCal2, 1) == "0")
                    {
                        nDecs = (uint)cCal2.Length - At(".", cCal2);
                        if (nDecs != 0 && Right(cCal2, 1) == "0")
                        {
                            cCal2 = SubStr3(cCal2, 1, (uint)(cCal2.Length - 1));
                            nDecs -= 1;
                        }
                    }
                }
                // Sets the runtime's global decimal count to the shown decimals; StringToReal8
                // raises it when an entry has more.
                SetDecimal(nDecs);
            }
            return cCal2;
        }

        public void initcalc()
        {
            // Resets operands, sets the operator to "+" and both levels to 1; fMemory is not
            // touched, so memory survives a clear.
            fXX = 0;
            fYY = 0;
            fZZ = 0;
            nDecimals = 2;
            sOP1 = "+";
            nEditLevel = 1;
            nOpLevel = 1;
            sValue = "";
            lError = false;
            lSessionChange = false;
            // OldFixed receives what SetFixed returns; fixed and scientific number formatting are
            // switched off in the runtime.
            OldFixed = SetFixed(false);
            SetScience(false);
        }

        public double MyDiv(double fInXVal
        , double fInYVal)
        {
            double fCal2;
            // Division by zero latches the error and returns 0, so the Real8ToString that follows
            // shows "Error".
            if (fInYVal == 0)
            {
                lError = true;
                fCal2 = 0;
            }
            else
                fCal2 = fInXVal / fInYVal;
            return fCal2;
        }

        public bool ProcessEnter()
        {
            bool result;
            // Fires "=" for a pending operator only after at least one key since initcalc; an
            // Enter right after finds lEnter set, clears it and returns false.
            if (!lEnter && lSessionChange && nOpLevel > 1)
            {
                DoOperation("=");
                lEnter = true;
                result = true;
            }
            else
            {
                lEnter = false;
                result = false;
            }
            return result;
        }

        public double StringToReal8(string sDisplay)
        {
            double fValue = 0;
            // While the error latch is set this returns 0 without reading sDisplay.
            if (!lError)
            {
                if (sDisplay.IndexOf(".") > -1)
                {
                    // Counts digits after the dot with the 1-based At: "3.125" has length 5 and
                    // its dot at 2, so 3 decimals, which raises the global setting if it was
                    // lower.
                    uint nTCal3 = Len(sDisplay) - At(".", sDisplay);
                    if (nTCal3 > SetDecimal())
                        SetDecimal(nTCal3);
                }
                fValue = (double)(__VOFloat)Unformat(sDisplay, "999999999999999999.999999", "n");
            }
            return fValue;
        }

        /// <summary>
        /// Raw access to sValue; the dialog stores display text here before each operation and
        /// reads results back.
        /// </summary>
        public string Text
        {
            get
            {
                return sValue;
            }

            set
            {
                sValue = value;
            }
        }

        /// <summary>
        /// Write-only; setting 0 makes the next AutoClear empty the entry.
        /// </summary>
        public int EditLevel
        {
            set
            {
                nEditLevel = value;
            }
        }

        public double Memory
        {
            get
            {
                return fMemory;
            }

            set
            {
                fMemory = value;
            }
        }

        public string MemoryText
        {
            get
            {
                // Formatting through Real8ToString also latches the error for a memory beyond 15
                // integer digits and updates the global decimal count.
                string cCal2 = "M=" + Right(Space(10) + Real8ToString(fMemory), 18);
                return cCal2;
            }
        }
    }
}
