/*
 * Supplies three helpers for the calendar. PECalendarSLE is a numeric spinner that hands Enter and
 * Tab back to its owning Calendar through handleYearSLE. Days pairs a date to highlight with
 * tooltip text and a colour. rightSLEStrings holds caption strings. Days takes its colour directly
 * from a Color, from a comma-separated "r,g,b" string split by CreateColorArray and read through
 * Val, or from a default grey of 160,160,160. The one-argument constructor is the only place
 * oOwner is set, and both key paths call into it.
 */
using System;
using System.Windows.Forms;

namespace solvoVia
{
    public class PECalendarSLE : NumericUpDown
    {
        /// <summary>
        /// The Calendar that receives Enter and Tab from this spinner.
        /// </summary>
        protected Calendar oOwner;

        public PECalendarSLE()
            :
            base()
        {
        }

        public PECalendarSLE(Calendar Owner)
            : base()
        {
            //Ok...our PECalendarSLE  object.
            oOwner = Owner;
        }
        /// <summary>
        /// Enter is consumed here: the owner handles the year, and Handled is set to true, so the
        /// base NumericUpDown never receives the carriage return. Every other character passes
        /// through unchanged.
        /// </summary>
        protected override void OnKeyPress(System.Windows.Forms.KeyPressEventArgs e)
        {
            char cChar;
            cChar = e.KeyChar;

            switch (cChar)
            {
                case '\r':
                    oOwner.handleYearSLE();
                    e.Handled = true;
                    break;
            }

            // Testing Handled instead of the character means a key already marked handled also
            // skips base processing.
            if (e.Handled == false)
            {
                base.OnKeyPress(e);
            }
        }

        /// <summary>
        /// Tab also commits the year through the owner. Base is never called, so this method moves
        /// no focus itself. It returns forward, so a forward Tab reports true (handled) and
        /// Shift+Tab reports false.
        /// </summary>
        protected override bool ProcessTabKey(bool forward)
        {
            oOwner.handleYearSLE();
            return forward;
        }
    }

    public class Days
    {

        public DateTime DayToHighlight;
        public string ToolTipText;
        public System.Drawing.Color Color;

        public Days(string cDate, string cToolTip)
            : base()
        {
            // Convert.ToDateTime parses using the current culture and throws FormatException on
            // text it cannot read as a date.
            DayToHighlight = System.Convert.ToDateTime(cDate);
            ToolTipText = cToolTip;
            // Without a colour argument, the highlight defaults to mid grey: 160,160,160.
            Color = System.Drawing.Color.FromArgb(160, 160, 160);
        }
        public Days(string cDate, string cToolTip, string cColorString)
            : base()
        {
            //rgb,rgb,rgb!
            DayToHighlight = System.Convert.ToDateTime(cDate);
            ToolTipText = cToolTip;
            System.Collections.ArrayList aColors = CreateColorArray(cColorString);
            // Only the first three pieces are used, each read through Val and cast to int. Fewer
            // than three pieces makes the list index throw ArgumentOutOfRangeException. Any
            // channel outside 0 to 255 makes FromArgb throw ArgumentException.
            Color = System.Drawing.Color.FromArgb((int)VulcanRTFuncs.Functions.Val(aColors[0].ToString()), (int)VulcanRTFuncs.Functions.Val(aColors[1].ToString()), (int)VulcanRTFuncs.Functions.Val(aColors[2].ToString()));
        }

        public Days(DateTime dDate, string cToolTip)
            : base()
        {
            DayToHighlight = dDate;
            ToolTipText = cToolTip;
            Color = System.Drawing.Color.FromArgb(160, 160, 160);
        }
        public Days(DateTime dDate, string cToolTip, string cColorString)
            : base()
        {
            //rgb,rgb,rgb!
            DayToHighlight = dDate;
            ToolTipText = cToolTip;
            System.Collections.ArrayList aColors = CreateColorArray(cColorString);
            Color = System.Drawing.Color.FromArgb((int)VulcanRTFuncs.Functions.Val(aColors[0].ToString()), (int)VulcanRTFuncs.Functions.Val(aColors[1].ToString()), (int)VulcanRTFuncs.Functions.Val(aColors[2].ToString()));
        }
        public Days(DateTime dDate, string cToolTip, System.Drawing.Color oColor)
            : base()
        {
            DayToHighlight = dDate;
            ToolTipText = cToolTip;
            Color = oColor;
        }
        /// <summary>
        /// Splits on commas and returns trimmed strings, not numbers. An empty input returns three
        /// "160" entries. For example, "10, 20 ,30" gives "10", "20", "30". A null cList throws at
        /// the Length check.
        /// </summary>
        public System.Collections.ArrayList CreateColorArray(string cList)
        {
            //Example
            //160,160,160!>Weekend
            //Since everything we do is Zero-Based, the first one is ZERO
            int nPos;
            string cTemp = cList;
            string cNum;
            System.Collections.ArrayList ret = new System.Collections.ArrayList();
            if (cTemp.Length == 0)
            {
                ret.Add("160");
                ret.Add("160");
                ret.Add("160");
                return ret;
            }

            nPos = cTemp.IndexOf(",");
            // Each pass cuts off the text before the next comma and keeps the rest. For "1,2,3":
            // the first pass takes "1" and keeps "2,3", the second takes "2" and keeps "3", then
            // IndexOf returns -1 and the loop ends.
            while (nPos > -1)
            {
                cNum = cTemp.Substring(0, (nPos));
                cTemp = cTemp.Substring((nPos + 1));
                ret.Add(cNum.Trim());
                nPos = cTemp.IndexOf(",");
            }
            // The piece after the last comma is added only if it is non-empty, so "1,2," yields
            // just "1" and "2".
            if (cTemp.Length > 0) ret.Add(cTemp.Trim());
            return ret;
        }
    }

    /// <summary>
    /// These are public, non-readonly statics set once by the static constructor. They can be
    /// reassigned at run time, and readers see whatever value is current.
    /// </summary>
    public class rightSLEStrings
    {
        public static string Today;
        public static string Cut;
        public static string Copy;
        public static string Paste;
        public static string Undo;
        public static string Calendar;
        public static string Calculator;

        static rightSLEStrings()
        {
            Today = "Today";
            Cut = "Cut";
            Copy = "Copy";
            Paste = "Paste";
            Undo = "Undo";
            Calendar = "Calendar";
            Calculator = "Calculator";
        }
    }
}
