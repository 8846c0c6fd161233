/*
 * Supports a rightSLE edit control with three helpers: a button that passes clicks to its joined
 * control, a holder for a minimum and maximum date, and a rightSLE subclass that rewrites its Text
 * on each WinForms timer tick. The timer control keeps a running total of seconds across runs.
 * Start marks the start time, Stop adds the whole seconds elapsed to the total, and each tick
 * shows either the clock time or the total plus the current run, depending on the style.
 */
namespace solvoVia
{
    using System;
    using System.Runtime.InteropServices;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Vulcan;
    using static VulcanRTFuncs.Functions;

    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    public class SLEButton : Button
    {
        // Methods
        public SLEButton()
        {
        }

        /// <summary>
        /// Only this constructor attaches the Click handler and a joined control, so a button built
        /// with the parameterless constructor does nothing when clicked. The value stored in
        /// nMessage is only exposed through Message and is not read by the click path.
        /// </summary>
        public SLEButton(rightSLE oSLE)
        {
            this.oJoinedSLE = oSLE;
            this.nMessage = 0x203;
            this.Click += new EventHandler(this.SLEButtonClick);
        }

        public void SLEButtonClick(object o, EventArgs e)
        {
            if (this.oJoinedSLE != null)
            {
                if (!this.oJoinedSLE.ReadOnly)
                {
                    this.oJoinedSLE.HandleButton();
                }
            }
        }

        // Properties
        public uint Message
        {
            get
            {
                return this.nMessage;
            }
            set
            {
                this.nMessage = value;
            }
        }

        // Fields
        protected rightSLE oJoinedSLE;
        protected uint nMessage;
    }

    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    public class wmDateRange
    {
        // Methods
        public wmDateRange()
        {
            this.dMin = (DateTime)new __VODate(0L);
            this.dMax = (DateTime)new __VODate(0L);
        }

        public wmDateRange(DateTime dMinDate, DateTime dMaxDate)
        {
            this.dMin = dMinDate;
            this.dMax = dMaxDate;
        }

        public wmDateRange(string sMinDate, string sMaxDate)
        {
            // DateTime.Parse uses the current culture and throws on null or unparseable text.
            // Nothing checks that the minimum comes before the maximum.
            this.dMin = System.DateTime.Parse(sMinDate);
            this.dMax = System.DateTime.Parse(sMaxDate);
        }

        // Properties
        public DateTime Max
        {
            get
            {
                return this.dMax;
            }
            set
            {
                this.dMax = value;
            }
        }

        public DateTime Min
        {
            get
            {
                return this.dMin;
            }
            set
            {
                this.dMin = value;
            }
        }

        // Fields
        protected DateTime dMin;
        protected DateTime dMax;
    }

    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    public class timerSLE : rightSLE
    {
        // Methods
        public timerSLE()
        {
            this.myTimer = new System.Windows.Forms.Timer();
            this.myTimer.Tick += new EventHandler(this.TimerEventProcessor);
        }

        public void sleTimer()
        {
            // Any style other than 0 to 3 leaves Text unchanged. Style 2 uses integer division, so
            // 150 total seconds shows as 2. Style 3 keeps fractional seconds of the current run
            // and rounds to two decimals, so a banked total of 90 plus a run of 30 shows as 2.
            if (this.nStyle == 0)
            {
                this.Text = Time();
            }
            else if (this.nStyle == 1)
            {
                this.Text = (this.nPrevCount + (int)(((__VOFloat)Seconds()) - this.nStartSeconds)).ToString();
            }
            else if (this.nStyle == 2)
            {
                this.Text = ((this.nPrevCount + (int)(((__VOFloat)Seconds()) - this.nStartSeconds)) / 60).ToString();
            }
            else if (this.nStyle == 3)
            {
                this.Text = (System.Math.Round((double)((((__VOFloat)(this.nPrevCount + Seconds())) - this.nStartSeconds) / new __VOFloat(60.0, 0, 0)), 2)).ToString();
            }
        }

        public void Start()
        {
            if (this.myTimer != null)
            {
                // The interval is copied only here, so a new Interval value takes effect at the
                // next Start.
                this.myTimer.Interval = this.nTimeOut;
                // Only the start mark is reset, not nPrevCount, so counting resumes from the
                // banked total. A second Start without a Stop moves the mark and loses the time
                // since the first Start.
                this.nStartSeconds = (__VOFloat)Seconds();
                this.myTimer.Enabled = true;
                this.myTimer.Start();
            }
        }

        public void Stop()
        {
            // The Enabled check keeps a repeated Stop from adding the same run's seconds twice.
            if (this.myTimer != null && this.myTimer.Enabled)
            {
                this.myTimer.Stop();
                this.myTimer.Enabled = false;
                // Banks the seconds of this run, once, so a later Start resumes counting from the
                // total instead of zero.
                this.nPrevCount += (int)(((__VOFloat)Seconds()) - this.nStartSeconds);
            }
        }

        public void TimerEventProcessor(object oMyObject, EventArgs e)
        {
            this.sleTimer();
        }

        // Properties
        public int Style
        {
            set
            {
                this.nStyle = value;
            }
        }

        public int Interval
        {
            set
            {
                this.nTimeOut = value;
            }
        }

        // Fields
        protected System.Windows.Forms.Timer myTimer;
        protected uint nTimerHandle = 0;
        protected int nPrevCount = 0;
        protected __VOFloat nStartSeconds = new __VOFloat(0.0, 0, 0);
        protected __VOFloat nSeconds = new __VOFloat(0.0, 0, 0);
        /// <summary>
        /// Defaults are style 1, a seconds count, refreshed every 500 milliseconds.
        /// </summary>
        protected int nStyle = 1;
        protected int nTimeOut = 500;
    }
}
