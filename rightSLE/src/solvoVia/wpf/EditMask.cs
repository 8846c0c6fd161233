/*
 * Turns keystrokes into edits of a masked text buffer for an SLE control. The Picture setter
 * splits a picture into "@" function flags and a template whose characters ANX9!YL# are edit
 * positions, and EmptyValue lays out the blank buffer from that template. ProcessKeyEvent is the
 * entry point: it moves the cursor with NextEditPos and PrevEditPos, deletes through
 * DeleteSelection and DeleteChar, and passes typed characters to ProcessChar, which checks them
 * with MatchesTemplChar and writes them with PutChar or InsertChar. Edits are pushed through
 * UpdateEditOwner, which copies the buffer to the owner and, for numeric fields, re-parses and
 * re-formats it with SetField. Numeric fields anchor entry at the decimal point and keep the sign
 * in a separate flag.
 */
using System;
using System.Linq;
using System.Text;
using Vulcan;
using System.Runtime.InteropServices;
using System.Globalization;
using System.Windows.Input;
using solvoVia.wpf;
using VulcanRTFuncs;

namespace solvoVia.wpf
{
    /// <summary>
    /// Owns the buffer sValue that mirrors the owner's Text. Positions passed between its methods
    /// are 1-based indexes into sValue and sTemplate, with 0 meaning "none". The owner's __CurPos
    /// uses the same scale; SelectionStart is given the same numbers in UpdateEditOwner but a
    /// 0-based value in TestFirstChar.
    /// </summary>
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    public class EditMask
    {
        /// <summary>
        /// The control this mask drives; the constructor casts its owner argument to SLE, so any
        /// other object raises InvalidCastException there.
        /// </summary>
        protected SLE oEditOwner;
        /// <summary>
        /// Full picture as assigned, "@" function prefix included; PutChar, SetField, EmptyValue
        /// and the Transform calls read it rather than sTemplate.
        /// </summary>
        protected string sPicture;
        /// <summary>
        /// The editable layout: the picture after its function prefix, filtered for numeric fields,
        /// or a date layout or a repeated default when the flags call for one. Every position test
        /// reads it.
        /// </summary>
        protected string sTemplate;
        /// <summary>
        /// Current field text, laid out position for position against sTemplate; it starts as
        /// EmptyValue and, for numeric fields, is replaced by the re-formatted text on every
        /// UpdateEditOwner.
        /// </summary>
        protected string sValue;
        /// <summary>
        /// The separators and currency symbol are read from NumberFormatInfo.CurrentInfo once, in
        /// the constructor, so a later culture change on the thread does not reach this instance.
        /// </summary>
        protected string cDecSep;
        protected string cThousSep;
        protected string cCurSymbol;
        /// <summary>
        /// Characters RemoveFormatting discards before parsing: the group separator, the currency
        /// symbol, parentheses, "$" and space.
        /// </summary>
        protected string cTemplateChar;
        /// <summary>
        /// Template characters that mark an edit position; any other template character is a
        /// literal shown as is.
        /// </summary>
        protected string sTemplateChar;
        /// <summary>
        /// Never Auto: the constructor maps Auto to Character.
        /// </summary>
        protected SLEType nType;
        /// <summary>
        /// Decides when a matching character replaces the one under the cursor instead of being
        /// inserted: Always, or Onkey while IsOverWriteModeEnabled reports overwrite. In insert
        /// mode it also lets PrevEditPos and NextEditPos stop on a numeric field's decimal point.
        /// </summary>
        protected overwriteBehavior wOverWrite;
        /// <summary>
        /// Controls shifting in InsertChar and DeleteChar: under No, DeleteChar shifts nothing;
        /// otherwise a chain stops at a literal between two edit positions unless the mode is Full.
        /// </summary>
        protected scrlModeBehavior wScrMode;
        /// <summary>
        /// Number of template positions scanned by NextEditPos and EmptyValue; each path in the
        /// Picture setter and the constructor sets it to the template's length.
        /// </summary>
        protected int iTemplLen;
        /// <summary>
        /// CurrencyPositivePattern of the current culture; EmptyValue uses the values 0 to 3 to
        /// place the currency symbol.
        /// </summary>
        protected int iCurrencyPos;
        /// <summary>
        /// 1-based, inclusive range of the selection DeleteSelection is removing; DeleteChar moves
        /// characters from inside it without checking them against the template. Both are reset to
        /// 0 when DeleteSelection finishes, which matches no position.
        /// </summary>
        protected int iDelStart;
        protected int iDelEnd;
        /// <summary>
        /// Picture-function flags switched on by the "@" prefix; the Picture setter only sets
        /// entries and never clears them, so reassigning Picture keeps earlier flags.
        /// </summary>
        protected PictureFuncFlags oPictureFuncflags;
        /// <summary>
        /// Sign of a numeric value. A typed minus is not stored in sValue; UpdateEditOwner applies
        /// it by passing -1 to SetField, so it survives every re-format.
        /// </summary>
        protected bool lTurnNegative;
        public EditMask(object owner, string PicString, SLEType Type, overwriteBehavior Overwrite, string DefaultTemplate, scrlModeBehavior ScrlMode) : base()
        {
            if (Type == SLEType.Auto)
            {
                nType = SLEType.Character;
            }
            else
            {
                nType = Type;
            }
            oEditOwner = (SLE)owner;
            oPictureFuncflags = new PictureFuncFlags();
            NumberFormatInfo oNumFormatInfo = System.Globalization.NumberFormatInfo.CurrentInfo;
            cDecSep = oNumFormatInfo.NumberDecimalSeparator;
            cThousSep = oNumFormatInfo.NumberGroupSeparator;
            cCurSymbol = oNumFormatInfo.CurrencySymbol;
            iCurrencyPos = oNumFormatInfo.CurrencyPositivePattern;
            wOverWrite = Overwrite;
            wScrMode = ScrlMode;
            cTemplateChar = $"{cThousSep}{cCurSymbol}{"()$ "}";
            sTemplateChar = "ANX9!YL#";
            Picture = PicString;
            if (!Functions.Empty(DefaultTemplate) && Functions.Empty(sTemplate))
            {
                sTemplate = DefaultTemplate;
                sPicture = $"{sPicture}{" "}{DefaultTemplate}";
                iTemplLen = sTemplate.Length;
            }
            // EmptyValue can reassign Picture when the picture contains "$", so this read may
            // change sPicture and sTemplate before the buffer is built.
            sValue = EmptyValue;
            UpdateEditOwner(1);
        }
        /// <summary>
        /// Handles one typed character at the cursor. For numeric fields it first moves the target
        /// position: to the end of a field with no decimal point, or to the decimal point in
        /// several cases, such as a blank value or a zero integer part. It then checks the
        /// character against the template there and overwrites it, toggles the sign for "-", or
        /// inserts it with InsertChar; inverted insertion pushes integer digits leftwards away from
        /// the decimal point. Rejected characters beep, and the method returns true in every case.
        /// </summary>
        public bool ProcessChar(string cChar)
        {
            int iPos = oEditOwner.__CurPos;
            string cTemplChar;
            string sTemp;
            bool lDecimal = false;
            bool lBackToBox = false;
            sTemp = EmptyValue;
            bool lDelTemplChar = false;
            // A numeric field with no decimal point whose cursor is past the text or past the
            // template is pulled back one place; lDelTemplChar records this so the insert branch
            // below can step forward again.
            if (DecimalPos == 0 && nType == SLEType.Numeric && (iPos > sValue.Length || iPos > iTemplLen && iTemplLen != sValue.Length))
            {
                iPos -= 1;
                lDelTemplChar = true;
            }
            if (nType == SLEType.Numeric)
            {
                // sTemp holds the blank layout and sFormatted the same layout formatted as zero;
                // matching either means the field has no value yet.
                string sFormatted = SetField(sTemp, 1);
                if (sValue == sFormatted || sValue == sTemp)
                {
                    // With no decimal point the cursor goes to the end of the field, where digits
                    // enter from the right.
                    if (DecimalPos == 0)
                    {
                        if (iTemplLen == sValue.Length)
                        {
                            iPos = sValue.Length;
                        }
                        else
                        {
                            iPos = iTemplLen;
                        }
                        lDelTemplChar = true;
                    }
                    else if (iPos < DecimalPos || iPos > sTemplate.Length)
                    {
                        // A blank or zero value with the cursor left of the decimal point, or past
                        // the template, starts entry at the decimal point, and the owner's cursor
                        // is moved there as well.
                        iPos = DecimalPos;
                        oEditOwner.__CurPos = iPos;
                    }
                }
                else if (DecimalPos == 0)
                {
                    // With no decimal point, the end of the field stands in for it, as for a blank value.
                    int iEdit = NextEditPos(1);
                    // Typing on the first edit position of a template that starts with "$" sends
                    // the character to the end of the field instead.
                    if (iEdit == iPos && sTemplate.Substring(0, 1) == "$")
                    {
                        iPos = iTemplLen;
                        lDelTemplChar = true;
                    }
                }
                else if (iPos > DecimalPos)
                {
                    int iEdit = NextEditPos(1);
                    if (iEdit == iPos && sTemplate.Substring(0, 1) == "$")
                    {
                        iPos = DecimalPos;
                        lDelTemplChar = true;
                    }
                }
                else
                {
                    // test decimal pos of 0
                    string tempInt = RemoveFormatting(sValue.Substring(0, DecimalPos - 1));
                    // TryParse leaves tempIntOut at 0 when it fails, so the zero test below also
                    // covers unparseable text. Example: value "  0.00" with "." at 4 strips to
                    // "0", parses as 0, and entry moves to position 4.
                    if (!int.TryParse(tempInt, out int tempIntOut))
                    {
                        iPos = DecimalPos;
                    }
                    if (tempIntOut == 0)
                    {
                        iPos = DecimalPos;
                    }
                    else
                    {
                        int iEdit = NextEditPos(1);

                        if (iEdit == iPos && sTemplate.Substring(0, 1) == "$")
                        {
                            iPos = DecimalPos;
                        }
                    }
                }
            }
            // From here iPos is final; the template character there decides which test the typed
            // character must pass.
            cTemplChar = TemplatePos(sTemplate, iPos);
            if (MatchesTemplChar(cChar, cTemplChar, false))
            {
                if (cTemplChar == "!")
                {
                    cChar = cChar.ToUpper();
                }
                // Overwrite applies when the mode is Always, when it is Onkey and the Insert
                // toggle reports overwrite, or in a numeric field whose current position holds a
                // blank, so filling blanks never shifts digits.
                if (wOverWrite == overwriteBehavior.Always ||
                    wOverWrite == overwriteBehavior.Onkey && IsOverWriteModeEnabled() ||
                    nType == SLEType.Numeric && sValue.Substring(iPos - 1, 1) == " ")
                {
                    // In a numeric field "-" is never written to the buffer: the first press marks
                    // the value negative, and a second press clears the mark and sets lBackToBox
                    // so the cursor does not advance.
                    if (cChar == "-" && nType == SLEType.Numeric)
                    {
                        if (!lTurnNegative)
                        {
                            lTurnNegative = true;
                        }
                        else
                        {
                            lTurnNegative = false;
                            lBackToBox = true;
                        }
                    }
                    else if (cTemplChar == ".")
                    {
                        // Typing on the decimal point inserts inverted: the digit goes just left
                        // of the point and earlier digits move one place left.
                        lDecimal = true;
                        InsertChar(cChar, iPos, lDecimal);
                        if (iPos < oEditOwner.__CurPos)
                        {
                            iPos = oEditOwner.__CurPos;
                        }
                    }
                    else
                    {
                        PutChar(cChar, iPos);
                    }
                }
                else if (nType == SLEType.Numeric)
                {
                    int iPos2;
                    if (nType == SLEType.Numeric)
                    {
                        iPos2 = sValue.IndexOf(cDecSep, iPos - 1);
                        // lDecimal becomes true when a decimal separator lies at or after the
                        // cursor, the text between cursor and separator has no blank (or the
                        // cursor is on the separator), and the first edit position is blank. Only
                        // then is there room to push the integer digits leftwards, so the
                        // insertion is inverted.
                        lDecimal = iPos2 > -1
                            && ((sValue.Substring(iPos + 1, Math.Max(iPos2 - iPos, 0)).IndexOf(" ") == -1 || iPos == iPos2)
                            && sValue.Substring(Math.Max(0, NextEditPos(0) - 1), 1) == " ");
                    }
                    if (cChar == "-")
                    {
                        if (!lTurnNegative)
                        {
                            lTurnNegative = true;
                        }
                        else
                        {
                            lTurnNegative = false;
                            lBackToBox = true;
                        }
                    }
                    else if (DecimalPos == 0 && (iPos == sValue.Length || iPos == iTemplLen && iTemplLen != sValue.Length))
                    {
                        // Entering at the end of a field with no decimal point always inserts
                        // inverted; the step forward undoes the earlier pull-back.
                        lDecimal = true;
                        if (lDelTemplChar)
                        {
                            iPos += 1;
                        }
                        // When the text fills the template, insertion is allowed only if the first
                        // edit position is still blank or the template is one character long;
                        // otherwise the field is full and the key beeps.
                        if (iTemplLen == sValue.Length)
                        {
                            if (TemplatePos(sValue, NextEditPos(1)) == " " || iTemplLen == 1)
                            {
                                InsertChar(cChar, iPos, lDecimal);
                                if (iPos < oEditOwner.__CurPos)
                                {
                                    iPos = oEditOwner.__CurPos;
                                }
                            }
                            else
                            {
                                InvalidAction();
                            }
                        }
                        else if (sValue.Substring(0, iTemplLen).TrimStart().Length != iTemplLen)
                        {
                            // A value longer than the template still takes input while its first
                            // iTemplLen characters begin with blanks.
                            InsertChar(cChar, iPos, lDecimal);
                        }
                        else
                        {
                            InvalidAction();
                        }
                    }
                    else
                    {
                        InsertChar(cChar, iPos, lDecimal);
                        if (iPos < oEditOwner.__CurPos)
                        {
                            iPos = oEditOwner.__CurPos;
                        }
                    }
                }
                else
                {
                    InsertChar(cChar, iPos, lDecimal);
                    if (iPos < oEditOwner.__CurPos)
                    {
                        iPos = oEditOwner.__CurPos;
                    }
                }
                // The buffer is pushed to the owner first; for numeric fields this re-formats
                // sValue, so the cursor move below works on the formatted text.
                UpdateEditOwner(iPos);
                // After an ordinary character the cursor skips to the next edit position; after an
                // inverted insert or a second "-" it stays where it is.
                if (!lBackToBox)
                {
                    if (!lDecimal)
                    {
                        iPos = NextEditPos(-1);
                    }
                }
                oEditOwner.__CurPos = iPos;
            }
            else
            {
                // A rejected character beeps, except in a numeric field where the position holds
                // the decimal separator.
                if (iPos == 0)
                {
                    iPos = 1;
                }
                if (nType == SLEType.Numeric && iPos < sValue.Length && sValue.Substring(iPos - 1, 1) == cDecSep)
                {
                    iPos += 1;
                }
                else
                {
                    InvalidAction();
                }
            }
            return true;
        }
        /// <summary>
        /// True when the 1-based position maps to an edit character of the template. Position 0 is
        /// never editable. Past the template end, a numeric field tests its last template position
        /// instead, so with template "999.99" position 8 counts as editable, while other types
        /// return false.
        /// </summary>
        public bool IsEditPos(int iPos)
        {
            bool lValid = true;
            if (iPos == 0)
            {
                lValid = false;
            }
            else
            {
                if (iPos - 1 >= sTemplate.Length)
                {
                    if (nType == SLEType.Numeric)
                    {
                        iPos = sTemplate.Length;
                    }
                    else
                    {
                        lValid = false;
                    }
                }
                if (lValid)
                {
                    lValid = IsEditTemplChar(sTemplate.Substring(iPos - 1, 1));
                }
            }
            return lValid;
        }
        /// <summary>
        /// Tests membership in sTemplateChar with a string search, so null and "" give false, and a
        /// longer string gives true only when it occurs in "ANX9!YL#" as a run.
        /// </summary>
        public bool IsEditTemplChar(string CharToTest)
        {
            bool retValue;
            if (CharToTest == null)
            {
                retValue = false;
            }
            else if (CharToTest.Length == 0)
            {
                retValue = false;
            }
            else
            {
                retValue = sTemplateChar.IndexOf(CharToTest) + 1 != 0;
            }
            return retValue;
        }
        /// <summary>
        /// Loads a value from outside. Null gives the blank layout, a short Character value is
        /// padded with spaces to the template length before Transform applies the picture, and
        /// numeric text goes through SetField. Unlike the Text setter, it leaves lTurnNegative as
        /// it is and passes multiplier 1. A numeric field then puts the cursor on the decimal
        /// point, or at 0 when the template has none.
        /// </summary>
        public void SetText(string cValue)
        {
            if (cValue == null)
            {
                sValue = EmptyValue;
            }
            else if (nType == SLEType.Character && iTemplLen > cValue.Length)
            {
                string cBuffer = $"{cValue}{Functions.Space((uint)(iTemplLen - cValue.Length))}";
                sValue = rightSLE_WPF.Functions.Transform(cBuffer, sPicture);
            }
            else if (nType == SLEType.Numeric)
            {
                string cBuffer = SetField(cValue, 1);
                sValue = cBuffer;
            }
            else
            {
                sValue = rightSLE_WPF.Functions.Transform(cValue, sPicture);
            }
            oEditOwner.Text = sValue;
            if (nType == SLEType.Numeric)
            {
                oEditOwner.__CurPos = DecimalPos;
            }
        }
        /// <summary>
        /// Returns the buffer as displayed, literals and separators included, not a parsed value.
        /// </summary>
        public string AsString()
        {
            return sValue;
        }
        /// <summary>
        /// Copies the buffer to the owner and marks it modified. A numeric buffer is first
        /// re-parsed and re-formatted by SetField with the current sign, and the owner's cursor and
        /// SelectionStart are set to iCurPos. Other types keep the owner's SelectionStart, read
        /// before Text is replaced. The selection is collapsed and sValue takes the pushed text, so
        /// the two stay identical.
        /// </summary>
        public void UpdateEditOwner(int iCurPos)
        {
            int iSelLen;
            string cTemp;
            if (nType == SLEType.Numeric)
            {
                if (lTurnNegative)
                {
                    cTemp = SetField(sValue, -1);
                }
                else
                {
                    cTemp = SetField(sValue, 1);
                }
                iSelLen = iCurPos;
            }
            else
            {
                cTemp = sValue;
                iSelLen = oEditOwner.SelectionStart;
            }
            oEditOwner.Text = cTemp;
            oEditOwner.Modified = true;
            oEditOwner.SelectionStart = iSelLen;
            if (nType == SLEType.Numeric)
            {
                oEditOwner.__CurPos = iSelLen;
            }
            oEditOwner.SelectionLength = 0;
            sValue = cTemp;
        }
        /// <summary>
        /// Places the caret on the first edit position. IsEditPos(0) is always false, so the branch
        /// always runs. NextEditPos(0) yields the first editable 1-based position, which becomes a
        /// 0-based SelectionStart by subtracting 1, or 0 when the template has no edit position.
        /// Example: template "(999)" gives position 2 and SelectionStart 1.
        /// </summary>
        public void TestFirstChar()
        {
            int iPos = 0;
            if (IsEditPos(iPos) is false)
            {
                iPos = NextEditPos(iPos);
                if (iPos > 0)
                {
                    oEditOwner.SelectionStart = iPos - 1;
                }
                else
                {
                    oEditOwner.SelectionStart = iPos;
                }
                oEditOwner.SelectionLength = 0;
            }
        }
        /// <summary>
        /// Removes the character at a position by closing the gap. Non-inverted, each following
        /// edit position's character moves one step left toward iPos; inverted, each preceding one
        /// moves right, which keeps numeric digits against the decimal point. A chain stops at a
        /// character that is not valid in its new place, and the last vacated position is blanked.
        /// Example: template "999", value "123", deleting at 1 in Part mode gives "23 ".
        /// </summary>
        public void DeleteChar(int iPos, bool lInvert, bool lUpdateOwner)
        {
            if (Functions.IsNil(iPos))
            {
                iPos = oEditOwner.__CurPos;
            }
            int iStartEditPos;
            int iLastGoodPos = iPos;
            // In an inverted numeric delete the cursor ends one place further right; when iPos is
            // a literal and the next character is not the decimal separator, the deletion itself
            // also moves past it.
            if (nType == SLEType.Numeric && lInvert)
            {
                iLastGoodPos += 1;
                if (IsEditPos(iPos) is false)
                {
                    string cPos = TemplatePos(sValue, iLastGoodPos);
                    if (cPos != cDecSep)
                    {
                        iLastGoodPos += 1;
                        iPos += 1;
                    }
                }
            }
            // A non-edit position beeps, except a "." in the buffer, which is kept without a beep.
            if (IsEditPos(iPos) is false)
            {
                if (TemplatePos(sValue, iPos) != ".")
                {
                    InvalidAction();
                }
            }
            else
            {
                if (!lInvert)
                {
                    iStartEditPos = NextEditPos(iPos + 1);
                }
                else
                {
                    iStartEditPos = PrevEditPos(iPos - 1);
                }
                if (wScrMode != scrlModeBehavior.No)
                {
                    while (iPos > 0 & iStartEditPos > 0)
                    {
                        if (wScrMode != scrlModeBehavior.Full && Math.Abs(iStartEditPos - iPos) != 1)
                        {
                            break;
                        }
                        string cChar = TemplatePos(sValue, iStartEditPos);
                        // A source character moves if it lies in the selection being deleted or
                        // fits the target position's template, blanks included; a non-edit source
                        // only blanks the target.
                        if (iStartEditPos >= iDelStart && iStartEditPos <= iDelEnd || IsValidChar(cChar, iPos, true))
                        {
                            if (IsEditPos(iStartEditPos))
                            {
                                PutChar(cChar, iPos);
                                PutChar(" ", iStartEditPos);
                            }
                            else
                            {
                                PutChar(" ", iPos);
                            }
                        }
                        else
                        {
                            break;
                        }
                        iPos = iStartEditPos;
                        if (!lInvert)
                        {
                            iStartEditPos = NextEditPos(iPos + 1);
                        }
                        else
                        {
                            iStartEditPos = PrevEditPos(iPos - 1);
                        }
                    }
                }
                if (IsEditPos(iPos))
                {
                    PutChar(" ", iPos);
                }
                // DeleteSelection passes false and pushes once at the end, so a multi-character
                // deletion updates the owner only once.
                if (lUpdateOwner)
                {
                    UpdateEditOwner(iLastGoodPos);
                }
            }
        }
        /// <summary>
        /// Deletes from iStart up to but not including iEnd; iEnd becomes an inclusive end, or
        /// iStart for an empty or reversed range. When a numeric selection strictly contains the
        /// decimal separator, the parts on each side are deleted by two recursive calls and the
        /// separator stays. Example: with "123.45", iStart 2 and iEnd 6, positions 2 to 3 and 5 are
        /// cleared and the cursor goes to the decimal point.
        /// </summary>
        public void DeleteSelection(int iStart, int iEnd)
        {
            int iPos2, iDecimalPos = 0;
            var EditMaskInstance = this;

            if (iEnd <= iStart)
            {
                iEnd = iStart;
            }
            else
            {
                iEnd -= 1;
            }
            iDelStart = iStart;
            iDelEnd = iEnd;
            int iPos;
            bool lInvert = nType == SLEType.Numeric;
            bool lDecimalSelected;
            if (lInvert)
            {
                // 1-based position of the separator in the buffer, 0 when absent; it must lie
                // strictly inside, so a selection that starts or ends on it is not split.
                iDecimalPos = sValue.IndexOf(cDecSep) + 1;
                lDecimalSelected = iDecimalPos > iStart && iDecimalPos < iEnd;
            }
            else
            {
                lDecimalSelected = false;
            }
            if (lDecimalSelected)
            {
                EditMaskInstance.DeleteSelection(iStart, iDecimalPos);
                EditMaskInstance.DeleteSelection(iDecimalPos + 1, iEnd + 1);
                oEditOwner.__CurPos = DecimalPos;
            }
            else
            {
                // True for a numeric selection with the decimal separator after it, and for any
                // field whose template has no "."; such selections are deleted from their right
                // end with inverted shifting.
                bool lSelectedDecimal =
                    (lInvert && sValue.IndexOf(cDecSep, iEnd) + 1 > 0) || DecimalPos == 0;
                if (!lSelectedDecimal)
                {
                    // Left to right: deleting at a fixed position pulls the next characters into
                    // it, so iPos2 stays put on edit positions and steps only past literals.
                    // iDelEnd shrinks by one each time because the rest of the selection has moved
                    // one place left.
                    iPos2 = iStart;
                    for (iPos = iStart; iPos <= iEnd; iPos++)
                    {
                        if (EditMaskInstance.IsEditPos(iPos2))
                        {
                            EditMaskInstance.DeleteChar(iPos2, lSelectedDecimal, false);
                            iDelEnd -= 1;
                        }
                        else if (wScrMode == scrlModeBehavior.Part)
                        {
                            iPos2 = iPos + 1;
                        }
                        else
                        {
                            iPos2 = iPos + 1;
                        }
                    }
                }
                else
                {
                    int iDecPos;
                    if (lInvert)
                    {
                        // A minus in the buffer is blanked before the integer digits shift.
                        iDecPos = sValue.IndexOf("-") + 1;
                        if (iDecPos > 0)
                        {
                            EditMaskInstance.PutChar(" ", iDecPos);
                        }
                    }
                    // Right to left: each edit position in the range deletes at iEnd, pulling the
                    // characters before it rightwards, and iDelStart moves up to follow them.
                    for (iPos = iEnd; iPos >= iStart; iPos--)
                    {
                        iPos2 = iEnd;
                        if (EditMaskInstance.IsEditPos(iPos))
                        {
                            EditMaskInstance.DeleteChar(iPos2, lSelectedDecimal, false);
                            iDelStart += 1;
                        }
                        else
                        {
                            iPos2 = iPos - 1;
                        }
                    }
                }
                EditMaskInstance.UpdateEditOwner(iEnd);
                if (lSelectedDecimal || wScrMode == scrlModeBehavior.No)
                {
                    // After a right-anchored or non-scrolling deletion the cursor goes to the last
                    // edit position at or before the selection's end.
                    oEditOwner.__CurPos = EditMaskInstance.PrevEditPos(iEnd + 1);
                }
            }
            // Clearing the range means later single-key DeleteChar calls move characters only by
            // template validity.
            iDelStart = iDelEnd = 0;
        }
        /// <summary>
        /// Dispatches one key code, comparing it with System.Windows.Input.Key values and also
        /// turning it into a character with ChrW for typing. Arrows, Home and End only move
        /// __CurPos between edit positions; End lands one past the last edit position within the
        /// trimmed text. Delete and Backspace remove the saved selection or one character,
        /// Backspace stepping back first. A decimal key clears any selection and puts the cursor
        /// just after the decimal point. Other keys replace a selection, unless the value is blank,
        /// and go to ProcessChar. The method always returns true.
        /// </summary>
        public bool ProcessKeyEvent(int nKeyCode)
        {
            bool retValue;
            int iCurPos, iSelEnd;
            string cKeyChar = VulcanRTFuncs.Functions.ChrW((uint)nKeyCode);
            retValue = true;
            if (nKeyCode == (int)Key.Left)
            {
                oEditOwner.__CurPos = PrevEditPos(-1);
            }
            else if (nKeyCode == (int)Key.Right)
            {
                oEditOwner.__CurPos = NextEditPos(-1);
            }
            else if (nKeyCode == (int)Key.Home)
            {
                oEditOwner.__CurPos = NextEditPos(1);
            }
            else if (nKeyCode == (int)Key.End)
            {
                oEditOwner.__CurPos = PrevEditPos(sValue.TrimEnd().Length) + 1;
            }
            else if (nKeyCode == (int)Key.Delete || nKeyCode == (int)Key.Back)
            {
                // Works from the caret and selection length the owner saved in __SavedCurPos and
                // __SavedCurLen, not from the current ones.
                iCurPos = oEditOwner.__SavedCurPos;
                iSelEnd = iCurPos + oEditOwner.__SavedCurLen;
                if (iCurPos != iSelEnd && (nKeyCode == (int)Key.Delete || nKeyCode == (int)Key.Back))
                {
                    DeleteSelection(iCurPos, iSelEnd);
                }
                else
                {
                    if (nKeyCode == (int)Key.Back)
                    {
                        oEditOwner.__CurPos = PrevEditPos(-1);
                    }
                    iCurPos = oEditOwner.__CurPos;
                    // In a numeric field, deleting left of the decimal separator, or anywhere when
                    // the template has no decimal point, shifts inverted, so the remaining digits
                    // stay against the point or the right end.
                    bool lInvert = nType == SLEType.Numeric && (iCurPos < sValue.Length && sValue.IndexOf(cDecSep, iCurPos) + 1 > 0 || DecimalPos == 0);
                    // Positions outside the buffer and a "." are skipped, so Delete on the decimal
                    // point does nothing.
                    if (iCurPos > 0 && iCurPos <= sValue.Length && sValue.Substring(iCurPos - 1, 1) != ".")
                    {
                        DeleteChar(iCurPos, lInvert, true);
                    }
                }
            }
            else if (cKeyChar == "," || nKeyCode == (int)Key.OemPeriod || nKeyCode == (int)Key.Decimal)
            {
                iCurPos = oEditOwner.__SavedCurPos;
                iSelEnd = iCurPos + oEditOwner.__SavedCurLen;
                if (iCurPos != iSelEnd)
                {
                    DeleteSelection(iCurPos, iSelEnd);
                }
                // With no "." in the template DecimalPos is 0, so the cursor goes to position 1.
                oEditOwner.__CurPos = DecimalPos + 1;
            }
            else
            {
                iCurPos = oEditOwner.__SavedCurPos;
                iSelEnd = iCurPos + oEditOwner.__SavedCurLen;
                // A negative saved length is treated as no selection.
                if (iSelEnd < iCurPos)
                {
                    iSelEnd = iCurPos;
                }
                if (iCurPos != iSelEnd && sValue != EmptyValue)
                {
                    DeleteSelection(iCurPos, iSelEnd);
                }
                retValue = ProcessChar(cKeyChar);
            }
            return retValue;
        }
        /// <summary>
        /// Scans left from iPos, where -1 means one left of the cursor, for an edit position. In a
        /// numeric field outside overwrite mode the template's "." also counts, so the cursor can
        /// stop on the decimal point while inserting. Returns 0 when nothing is found, which
        /// callers treat as the left end.
        /// </summary>
        public int PrevEditPos(int iPos)
        {
            if (iPos == -1)
            {
                iPos = oEditOwner.__CurPos - 1;
            }
            for (int i = iPos; i >= 1; i--)
            {
                string cTemplChar = TemplatePos(sTemplate, i);
                if (IsEditTemplChar(cTemplChar)
                    || nType == SLEType.Numeric && cTemplChar == "." && wOverWrite != overwriteBehavior.Always && (wOverWrite != overwriteBehavior.Onkey || !IsOverWriteModeEnabled()))
                {
                    return i;
                }
            }
            return 0;
        }
        /// <summary>
        /// Replaces the single character at a 1-based position with the first character of cChar; a
        /// position beyond the buffer is ignored. The character is upper-cased when the ConvUpper
        /// flag is set or when sPicture, at the same index, holds "!".
        /// </summary>
        public void PutChar(string cChar, int iPos)
        {
            if (iPos <= sValue.Length)
            {
                StringBuilder sTemp = new StringBuilder(sValue);
                char cTemp = cChar[0];
                if (oPictureFuncflags.funcArray[(int)TemplateInfo.ConvUpper] || iPos - 1 < sPicture.Length && sPicture.Substring(iPos - 1, 1) == "!")
                {
                    cTemp = char.ToUpper(cTemp);
                }
                sTemp[iPos - 1] = cTemp;
                sValue = sTemp.ToString();
            }
        }
        /// <summary>
        /// Follows the same rules as PrevEditPos scanning right up to iTemplLen, but when nothing
        /// is found it returns the starting position, not 0. InsertChar and DeleteChar therefore
        /// get a position past the template, where TemplatePos gives "", find no valid character
        /// there and end their chains.
        /// </summary>
        public int NextEditPos(int iPos)
        {
            if (iPos == -1)
            {
                iPos = oEditOwner.__CurPos + 1;
            }
            for (int i = iPos; i <= iTemplLen; i++)
            {
                string cTemplChar = TemplatePos(sTemplate, i);
                if (IsEditTemplChar(cTemplChar)
                    || nType == SLEType.Numeric && cTemplChar == "." && wOverWrite != overwriteBehavior.Always && (wOverWrite != overwriteBehavior.Onkey || !IsOverWriteModeEnabled()))
                {
                    return i;
                }
            }
            return iPos;
        }
        /// <summary>
        /// Writes a character at iPos and pushes the displaced one along the chain of edit
        /// positions, rightwards normally and leftwards when lInvert is set; in the inverted case
        /// the write lands one place left of iPos. Literals, scroll mode and template validity end
        /// the chain, and the last displaced character is dropped. Example with "999.99": value "
        /// 5.00", cursor on "." at 4, typing 7 writes 7 at 3, moves 5 to 2 and a blank to 1, giving
        /// " 57.00".
        /// </summary>
        public void InsertChar(string cInsChar, int iPos, bool lInvert)
        {
            if (Functions.IsNil(iPos))
            {
                iPos = oEditOwner.__CurPos;
            }
            // A non-edit position refuses the insert, except the decimal separator of a numeric
            // field, where the insert and the owner's cursor move one place right.
            if (IsEditPos(iPos) is false && !lInvert)
            {
                if (nType == SLEType.Numeric && sValue.Substring(iPos - 1, 1) == cDecSep)
                {
                    iPos += 1;
                    oEditOwner.__CurPos = iPos;
                }
                else
                {
                    InvalidAction();
                    return;
                }
            }

            int iStartEditPos;
            if (!lInvert)
            {
                iStartEditPos = NextEditPos(iPos + 1);
            }
            else
            {
                iPos -= 1;
                iStartEditPos = PrevEditPos(iPos - 1);
            }

            string cOut = TemplatePos(sValue, iPos);
            PutChar(cInsChar, iPos);

            while (iPos > 0 & iStartEditPos > 0)
            {
                if (wScrMode != scrlModeBehavior.Full && Math.Abs(iStartEditPos - iPos) != 1)
                {
                    break;
                }
                // A non-inverted numeric chain stops once it reaches the decimal separator, so
                // integer digits do not spill into the fraction.
                if (nType == SLEType.Numeric && !lInvert && (iPos < sValue.Length && sValue.Substring(iPos - 1, 1) == cDecSep))
                {
                    break;
                }
                if (IsValidChar(cOut, iStartEditPos, false))
                {
                    string cTmp = TemplatePos(sValue, iStartEditPos);
                    // A displaced character never overwrites the decimal separator; the chain ends
                    // there instead.
                    if (cTmp == cDecSep)
                    {
                        break; // fix for skipping decimals
                    }
                    else
                    {
                        PutChar(cOut, iStartEditPos);
                        cOut = cTmp;
                    }
                }
                else
                {
                    break;
                }
                iPos = iStartEditPos;
                if (!lInvert)
                {
                    iStartEditPos = NextEditPos(iPos + 1);
                }
                else
                {
                    iStartEditPos = PrevEditPos(iPos - 1);
                }
            }
        }
        /// <summary>
        /// Signals rejected input with a beep through rightSLE_WPF.Functions.MessageBeep.
        /// </summary>
        public void InvalidAction()
        {
            rightSLE_WPF.Functions.MessageBeep(0xffffffff);
        }
        public bool IsValidChar(string cChar, int iPos, bool lIgnoreBlank)
        {
            return MatchesTemplChar(cChar, TemplatePos(sTemplate, iPos), lIgnoreBlank);
        }
        /// <summary>
        /// Reads the 256-entry keyboard state and tests the low bit of the Insert key's entry; a
        /// clear bit counts as overwrite mode.
        /// </summary>
        public bool IsOverWriteModeEnabled()
        {
            byte[] testArray = new byte[256];
            rightSLE_WPF.Functions.GetKeyboardState(testArray);
            // reversed for some reason
            return (testArray[rightSLE_WPF.Functions.VK_INSERT] & 1) == 0;
        }
        /// <summary>
        /// In a numeric field, a literal other than "." rejects everything. Otherwise "X" takes
        /// anything; a blank passes when lIgnoreBlank is set, so deletions can move blanks; "A"
        /// needs a letter and "N" a letter or digit; "9" and "." need a digit or, in numeric
        /// fields, a blank, "+" or "-"; "#" takes a digit, blank, "+" or "-" in any type; "!" takes
        /// any character; "Y" takes Y or N and "L" takes Y, N, T or F, ignoring case. Any other
        /// template character rejects.
        /// </summary>
        public bool MatchesTemplChar(string cTest, string cTemplChar, bool lIgnoreBlank)
        {
            bool retValue;
            const string cSymbols = " +-";
            bool lNumeric = nType == SLEType.Numeric;
            if (!IsEditTemplChar(cTemplChar) && lNumeric && cTemplChar != ".")
            {
                retValue = false;
            }
            else if (cTemplChar == "X")
            {
                retValue = true;
            }
            else if (cTest == " " && lIgnoreBlank)
            {
                retValue = true;
            }
            else if (cTemplChar == "A")
            {
                retValue = string.IsNullOrEmpty(cTest) ? false : char.IsLetter(cTest, 0);
            }
            else if (cTemplChar == "N")
            {
                retValue = string.IsNullOrEmpty(cTest) ? false : char.IsLetterOrDigit(cTest, 0);
            }
            else if (cTemplChar == "9" || cTemplChar == ".")
            {
                retValue = (string.IsNullOrEmpty(cTest) ? false : char.IsDigit(cTest, 0)) || nType == SLEType.Numeric && (string.IsNullOrEmpty(cTest) ? false : cSymbols.IndexOf(cTest) > -1);
            }
            else if (cTemplChar == "#")
            {
                retValue = (string.IsNullOrEmpty(cTest) ? false : char.IsDigit(cTest, 0)) || (string.IsNullOrEmpty(cTest) ? false : cSymbols.IndexOf(cTest) > -1);
            }
            else if (cTemplChar == "!")
            {
                retValue = string.IsNullOrEmpty(cTest) ? false : true;
            }
            else if (cTemplChar == "Y")
            {
                retValue = "YN".IndexOf(cTest.ToUpper()) > -1;
            }
            else if (cTemplChar == "L")
            {
                cTest = cTest.ToUpper();
                retValue = "YN".IndexOf(cTest) > -1 || cTest == "T" || cTest == "F";
            }
            else if (cTemplChar == "." && nType == SLEType.Numeric)
            {
                retValue = true;
            }
            else
            {
                retValue = false;
            }
            return retValue;
        }
        public string Picture
        {
            get
            {
                return sPicture;
            }
            set
            {
                int iStart = 0;

                sPicture = value;
                // picture functions
                if (TemplatePos(sPicture, 1) == "@")
                {
                    // 1-based position of the space, which is also the 0-based start of the
                    // template text; without a space it points one past the end, and the step
                    // after the loop pulls it back to the end.
                    iStart = sPicture.IndexOf(" ") + 1;
                    if (iStart == 0)
                    {
                        iStart = sPicture.Length + 1;
                    }
                    for (int i = 2; i <= iStart - 1; i++)
                    {
                        string cFuncName = TemplatePos(sPicture, i);
                        // The flags are 1-based indexes into "BCDERXZ(!A", the order of the
                        // TemplateInfo codes: D is SetDate, "!" ConvUpper and A AlphaOnly.
                        int iSet = "BCDERXZ(!A".IndexOf(cFuncName) + 1;
                        if (iSet > 0)
                        {
                            oPictureFuncflags.funcArray[iSet] = true;
                        }
                    }

                    if (iStart > sPicture.Length)
                        iStart -= 1;
                }
                if (nType == SLEType.Numeric)
                {
                    // Numeric templates keep only digits, the picture's "." and "," (whatever the
                    // culture writes for them) and the currency symbol, so "@R 999.99" becomes
                    // "999.99". Any other literal is removed and does not count toward iTemplLen.
                    sTemplate = sPicture.Substring(iStart);
                    var sTempTemplate = "";
                    int iLen = sTemplate.Length;
                    for (int i = 0; i <= iLen - 1; i++)
                    {
                        string cTemp = sTemplate.Substring(i, 1);
                        if (char.IsDigit(cTemp, 0) || cTemp == "." || cTemp == "," || cTemp == cCurSymbol)
                        {
                            sTempTemplate = $"{sTempTemplate}{cTemp}";
                        }
                    }
                    sTemplate = sTempTemplate;
                    iTemplLen = sTemplate.Length;
                }
                else
                {
                    sTemplate = sPicture.Substring(iStart);
                    iTemplLen = sTemplate.Length;
                }
                // With the date flag, a Date or Character field takes its template from the date
                // format, upper-cased, with D, M and Y turned into "9"; a format written
                // "dd/MM/yyyy" gives "99/99/9999", its separators kept as literals.
                if ((nType == SLEType.Date || nType == SLEType.Character) && oPictureFuncflags.funcArray[(int)TemplateInfo.SetDate])
                {
                    sTemplate = Functions.GetDateFormat().ToUpper();
                    iTemplLen = sTemplate.Length;
                    sTemplate = sTemplate.Replace('D', '9').Replace('M', '9').Replace('Y', '9');
                }
                // With no template left, the "A" or "!" flag fills it with that character up to
                // the owner's MaxLength, capped by DEFAULT_STRING_TEMPL_SIZE; without either flag
                // the template stays empty.
                if (iTemplLen == 0)
                {
                    if (oPictureFuncflags.funcArray[(int)TemplateInfo.AlphaOnly])
                    {
                        sTemplate = Functions.Replicate("A", (uint)Functions.Min(Functions.Min(TemplateInfo.DEFAULT_STRING_TEMPL_SIZE, oEditOwner.MaxLength), TemplateInfo.DEFAULT_STRING_TEMPL_SIZE));
                    }
                    else if (oPictureFuncflags.funcArray[(int)TemplateInfo.ConvUpper])
                    {
                        sTemplate = Functions.Replicate("!", (uint)Functions.Min(Functions.Min(TemplateInfo.DEFAULT_STRING_TEMPL_SIZE, oEditOwner.MaxLength), TemplateInfo.DEFAULT_STRING_TEMPL_SIZE));
                    }
                    iTemplLen = sTemplate.Length;
                }
            }
        }
        /// <summary>
        /// Parses cText as a number and lays it out with the picture. RemoveFormatting strips the
        /// text, double.TryParse reads it with the current culture (0 when that fails), nMult sets
        /// the sign, and Transform formats it. Example with "." decimals and "," groups: "1,234.50"
        /// becomes 1234.5, and nMult -1 makes it -1234.5 before formatting.
        /// </summary>
        public string SetField(string cText, int nMult)
        {
            string cTemp = RemoveFormatting(cText);
            if (!double.TryParse(cTemp, out double tempOut))
            {
                tempOut = 0;
            }
            cTemp = rightSLE_WPF.Functions.Transform(tempOut * nMult, sPicture);
            return cTemp;
        }
        /// <summary>
        /// Reduces text to something double.TryParse can read. Text with a colon and no group
        /// separator loses only its colons; any other text keeps at most digits and the decimal
        /// separator, so signs, symbols, blanks and literals are dropped. Example with "," groups:
        /// "$1,234.50" gives "1234.50".
        /// </summary>
        public string RemoveFormatting(string cText)
        {
            string cRetVal;
            int iLen, nPos;
            string cTemp;
            if (cText.IndexOf(cThousSep) > -1)
            {
                cRetVal = "";
                iLen = cText.Length;
                for (nPos = 0; nPos <= iLen - 1; nPos++)
                {
                    cTemp = cText.Substring(nPos, 1);
                    if (cTemplateChar.IndexOf(cTemp) <= -1)
                    {
                        if (char.IsDigit(cTemp, 0) || cTemp == cDecSep)
                        {
                            cRetVal += cTemp;
                        }
                    }
                }
            }
            else if (cText.IndexOf(":") > -1)
            {
                cRetVal = "";
                iLen = cText.Length;
                for (nPos = 0; nPos <= iLen - 1; nPos++)
                {
                    cTemp = cText.Substring(nPos, 1);
                    if (cText.Substring(nPos, 1) != ":")
                    {
                        cRetVal += cTemp;
                    }
                }
            }
            else
            {
                cRetVal = "";
                iLen = cText.Length;
                for (nPos = 0; nPos <= iLen - 1; nPos++)
                {
                    cTemp = cText.Substring(nPos, 1);
                    if (cTemplateChar.IndexOf(cTemp) <= -1)
                    {
                        if (char.IsDigit(cTemp, 0) || cTemp == cDecSep)
                        {
                            cRetVal += cTemp;
                        }
                    }
                }
            }
            return cRetVal;
        }
        /// <summary>
        /// Returns the character at a 1-based position of any string, template or buffer, or ""
        /// when the position is 0, negative or past the end; callers rely on "" matching no
        /// template rule.
        /// </summary>
        public string TemplatePos(string c, int iPos)
        {
            string cRet = "";
            if (iPos > 0 && iPos <= c.Length)
            {
                cRet = c.Substring(iPos - 1, 1);
            }
            return cRet;
        }
        public string Template
        {
            get
            {
                return sTemplate;
            }
        }
        public int TemplateLength
        {
            get
            {
                return iTemplLen;
            }
        }
        /// <summary>
        /// Changing the type re-pushes the buffer but does not rebuild the template, which the
        /// Picture setter shaped for the previous type.
        /// </summary>
        public SLEType Type
        {
            get
            {
                return nType;
            }
            set
            {
                nType = value;
                UpdateEditOwner(1);
            }
        }
        /// <summary>
        /// 1-based position of the template's first "." or 0 when there is none; the buffer holds
        /// the culture's decimal separator at the same position, as EmptyValue lays it out.
        /// </summary>
        public int DecimalPos
        {
            get
            {
                return sTemplate.IndexOf(".") + 1;
            }
        }
        /// <summary>
        /// Compares against a freshly built EmptyValue, which can reassign Picture when it contains
        /// "$".
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return sValue == EmptyValue;
            }
        }
        /// <summary>
        /// Follows the same loading rules as SetText, except that numeric text also sets the sign
        /// flag, so later calls to UpdateEditOwner keep the value negative.
        /// </summary>
        public string Text
        {
            set
            {
                if (value == null)
                {
                    sValue = EmptyValue;
                }
                else if (nType == SLEType.Character && value.Length < iTemplLen)
                {
                    string cBuffer = $"{value}{Functions.Space((uint)(iTemplLen - value.Length))}";
                    sValue = rightSLE_WPF.Functions.Transform(cBuffer, sPicture);
                }
                else if (nType == SLEType.Numeric)
                {
                    // A leading minus is kept as the sign, as a typed minus keeps it.
                    lTurnNegative = value.TrimStart().StartsWith("-");
                    string cBuffer = SetField(value, lTurnNegative ? -1 : 1);
                    sValue = cBuffer;
                }
                else
                {
                    sValue = rightSLE_WPF.Functions.Transform(value, sPicture);
                }
                oEditOwner.Text = sValue;
                if (nType == SLEType.Numeric)
                {
                    oEditOwner.__CurPos = DecimalPos;
                }
            }
        }
        public string EmptyValue
        {
            get
            {
                string cTemp = "";

                if (sPicture.IndexOf("$") > -1)
                {
                    // Only the text after the first "$" is kept, so any function prefix before it
                    // is replaced by "@R"; with "€" and pattern 3, "$999.99" becomes "@R 999.99
                    // €".
                    string cPict = sPicture.Substring(sPicture.IndexOf("$") + 1);
                    if (!Functions.Empty(cCurSymbol))
                    {
                        if (iCurrencyPos == 0)
                        {
                            cPict = $"{"@R "}{cCurSymbol}{cPict}";
                        }
                        else if (iCurrencyPos == 2)
                        {
                            cPict = $"{"@R "}{cCurSymbol}{" "}{cPict}";
                        }
                        else if (iCurrencyPos == 1)
                        {
                            cPict = $"{"@R "}{cPict}{cCurSymbol}";
                        }
                        else if (iCurrencyPos == 3)
                        {
                            cPict = $"{"@R "}{cPict}{" "}{cCurSymbol}";
                        }
                        else
                        {
                            cPict = $"{"@R "}{cCurSymbol}{cPict}";
                        }
                        Picture = cPict;
                    }
                }
                for (int i = 1; i <= iTemplLen; i++)
                {
                    string cTemplChar = TemplatePos(sTemplate, i);
                    if (IsEditTemplChar(cTemplChar))
                    {
                        if (cTemp is null)
                        {
                            cTemp = Functions.Space(1);
                        }
                        else
                        {
                            cTemp = $"{cTemp}{" "}";
                        }
                    }
                    else if (cTemplChar == "." && nType == SLEType.Numeric)
                    {
                        cTemp = $"{cTemp}{cDecSep}";
                    }
                    else if (cTemplChar == "," && nType == SLEType.Numeric)
                    {
                        cTemp = $"{cTemp}{cThousSep}";
                    }
                    else
                    {
                        cTemp = $"{cTemp}{cTemplChar}";
                    }
                }
                return cTemp;
            }
        }
    }
}
