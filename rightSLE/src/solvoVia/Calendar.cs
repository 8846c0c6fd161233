/*
 * Draws a month calendar as a WinForms control and lets the user pick a date with the mouse or the
 * keyboard. All drawing goes through the shared oGraphics field. OnPaint sets it for a full
 * repaint; the move methods take it from the window handle when only two day cells need redrawing.
 * Grid geometry is computed in OnParentChanged and reused by every hit test and draw routine. The
 * owner form is called back by name (onDayMove, onMonthYearMove, onHolidayDateRightClick,
 * dateSelected), and only when it has that method. An optional wmDateRange blocks moves outside
 * its Min..Max, and a holiday list colours, tooltips and right-click-enables individual days.
 */
#pragma warning disable 1591

using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using System.Runtime.InteropServices;

using Vulcan;
using Vulcan.Internal;
using VulcanRTFuncs;
using rightSLE.Internal;
using static VulcanRTFuncs.Functions;

namespace solvoVia
{
	/// <summary>
	/// Keeps the selected day in dCurrent and the shown month in iYear/iMonth. Every move method
	/// checks the target date against oDateRange first. A target in another month forces a full
	/// Invalidate/Update; a target in the same month only swaps the highlight between two cells.
	/// </summary>
	[StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto)]
	public class Calendar : UserControl
	{
	   	/// <summary>
	   	/// Target of every Draw and Highlight method. It is valid only during OnPaint or between a
	   	/// Graphics.FromHwnd call and its Dispose in the move methods, so those methods must not be
	   	/// called outside such a window.
	   	/// </summary>
	   	protected Graphics              oGraphics;
	   	/// <summary>
	   	/// The form that contains the control, set in OnParentChanged; callbacks by name are run on
	   	/// it.
	   	/// </summary>
	   	protected System.Object         Owner;

	   	protected Pen                   oWhitePen;
	   	protected Pen                   oGrayPen;

	   	/// <summary>
	   	/// Grid box in client pixels, set in OnParentChanged. liWidth is a multiple of 7 and
	   	/// liHeight a multiple of 6; cells are liWidth/7 wide and liHeight/7 high.
	   	/// </summary>
	   	protected int                   liLeft;
	   	protected int                   liTop;
	   	protected int                   liRight;
	   	protected int                   liBottom;
	   	protected int                   liWidth;
	   	protected int                   liHeight;
	   	/// <summary>
	   	/// Height of the month/year title strip above the grid; clicks at or above it are handled
	   	/// as header clicks.
	   	/// </summary>
	   	protected int                   liHead;
	   	protected int                   y1;
	   	protected int                   y2;
	   	protected int                   x1;
	   	protected int                   x2;

	   	/// <summary>
	   	/// Selected day. Its month is the one drawn, and DateTime.MinValue here tells
	   	/// OnParentChanged that no date was given yet.
	   	/// </summary>
	   	protected System.DateTime       dCurrent;
	   	protected System.DateTime       dNewDate;
	   	protected System.DateTime       dFirst;
	   	protected System.DateTime       dLast;

	   	/// <summary>
	   	/// Hit areas of the month name and the year in the title, recomputed on each DrawDays and
	   	/// tested in OnMouseUp.
	   	/// </summary>
	   	protected winRect               MonthRect;
	   	protected winRect               YearRect;
	   	/// <summary>
	   	/// Year editor opened by EditYear; non-null means an edit is pending and is committed by
	   	/// the next click through handleYearSLE.
	   	/// </summary>
	   	public    PECalendarSLE         oYearSle;
	   	protected int                   iYear;
	   	protected int                   iMonth;
	   	protected wmDateRange           oDateRange;
	   	/// <summary>
	   	/// Weekday of grid column 1, from 1 (Sunday) to 7, in the numbering DoW uses.
	   	/// </summary>
	   	protected uint                  dwFirstDayoftheWeek;

	   	/// <summary>
	   	/// Twelve localised month names, index 0 for January, filled in OnParentChanged and listed
	   	/// by EditMonth.
	   	/// </summary>
	   	protected System.String[]       aMonthsbyName;
	   	protected System.String         cSelectedMenuMonth;

	   	/// <summary>
	   	/// Date under the pointer at the last OnMouseMove, so the tooltip is only reset when the
	   	/// pointer enters another day.
	   	/// </summary>
	   	protected System.DateTime       dMouseDate;
	   	/// <summary>
	   	/// Holds Days entries; the position found by isInHoliday is used directly as an index here.
	   	/// </summary>
	   	protected ArrayList             ListHolidays;
	   	protected System.Windows.Forms.ToolTip oToolTip;

	  	/// <summary>
	  	/// Cached results of the owner method checks made in OnParentChanged, so paints do not look
	  	/// the methods up again.
	  	/// </summary>
	  	protected Boolean               lDayCallback;
	  	protected Boolean               lHolidayRightclick;
	  	protected Boolean               lMonthCallback;

		public Calendar()
		{
			// Pens for the etched grid and header lines: a white line with a gray line one pixel
			// after it. The week starts on Sunday until FirstDayOfWeek is set.
			this.oWhitePen = new Pen(Color.White, 1);
			this.oGrayPen = new Pen(Color.Gray, 1);
			this.dwFirstDayoftheWeek = 1u ;
			this.ListHolidays = new ArrayList();
			this.oToolTip = new ToolTip();
			this.oDateRange = null ;

		}

      	protected override void OnMouseDown(MouseEventArgs e)
      	{
	        DateTime dClickedDate;
	        int      iY = 0;
	        int      iX = 0;
	        try
	        {
	            // isMouseInCalendar writes the row into iX and the column into iY, and
	            // CastRowCol2Date takes them in that order.
	            if (this.isMouseInCalendar(e, ref iX, ref iY))
	            {
	                dClickedDate = this.CastRowCol2Date(iX, iY);
	                if (e.Button == MouseButtons.Right)
	                {
	                    // Right-click on a holiday cell calls the owner only when it defines
	                    // onHolidayDateRightClick. The argument is dMouseDate as text, the day
	                    // last tracked by OnMouseMove.
	                    int iFind = this.isInHoliday(dClickedDate);
	                    if (iFind >= 0)
	                    {
	                        if (this.lHolidayRightclick)
	                        {
	                            global::rightSLE.Functions.RunDynamicMethod(this.Owner,
	                                                        "onHolidayDateRightClick", new object[] { dMouseDate.ToString() });
	                        }
	                    }
	                }
	            }
	        }
	        catch (Exception e3)
	        {
	            // Any failure in hit testing or in the owner's handler is shown to the user
	            // instead of being raised from the event.
	            MessageBox.Show(e3.ToString());
	        }
      	}




		/// <summary>
		/// Shifts the selected date by n years, keeping month and day, and repaints. A 29 February
		/// lands on 28 February in a year that is not a leap year. For example, 2024-02-29 moved by
		/// 1 gives 2025-02-28.
		/// </summary>
		public void MoveYears(int n)
		{
	    	try
	    	{
	        	DateTime dTemp;
	        	int      iYear = this.dCurrent.Year;
	        	int      iMonth = this.dCurrent.Month;
	        	int      iDay = this.dCurrent.Day;
	        	// 0x1D is day 29, so this flag marks 29 February.
	        	bool     lFeb28 = iMonth == 2 && iDay == 0x1D;
	        	if (global::rightSLE.Functions.IsLeapYear(iYear + n))
	        	{
	            	dTemp = new DateTime(iYear + n, this.dCurrent.Month, this.dCurrent.Day);
	        	}
	        	else
	        	{
	            	dTemp = lFeb28 ?
	                        	new DateTime(iYear + n, this.dCurrent.Month, 0x1C) :
	                    		new DateTime(iYear + n, this.dCurrent.Month, this.dCurrent.Day);
	        	}

	        	// A target outside the range throws, and the empty catch below leaves dCurrent and
	        	// the display as they were.
	        	if (!VulcanRTFuncs.Functions.Empty(oDateRange))
	        	{
	            	if (dTemp < oDateRange.Min || dTemp > oDateRange.Max)
	            	{
	                	throw new VulcanWrappedException((object) 0u);
	            	}
	        	}

	        	this.dCurrent = dTemp;
	        	// Only iYear is updated; the month cannot change when moving by whole years.
	        	this.iYear = dTemp.Year;
	        	this.Invalidate();
	        	this.Update();
	    	}
	    	catch
	    	{
	    	}
		}

      	protected override void OnKeyUp(KeyEventArgs e)
      	{
	        // Keys handled below leave e.Handled true, so base.OnKeyUp runs only for other keys,
	        // which the default case marks unhandled.
	        bool lNotHandled = true;
	        e.Handled = true;
	        switch (e.KeyCode)
	        {
	            case Keys.Right:
	                this.MoveDays(1);
	                break;

	            case Keys.Left:
	                this.MoveDays(-1);
	                break;

	            // Up moves one week back, one row up in the grid.
	            case Keys.Up:
	                this.MoveDays(-7);
	                break;

	            // Down moves one week forward.
	            case Keys.Down:
	                this.MoveDays(7);
	                break;

	            case Keys.PageUp:
	                this.MoveMonths(-1);
	                break;

	            case Keys.PageDown:
	                this.MoveMonths(1);
	                break;

	            case Keys.Home:
	                this.MoveFirstOfMonth();
	                break;

	            case Keys.End:
	                this.MoveLastOfMonth();
	                break;

	            default:
	                e.Handled = false;
	                break;
	        }
	        if (e.Handled != lNotHandled)
	        {
	            base.OnKeyUp(e);
	        }
      	}

		/// <summary>
		/// Handler for the month context menu built by EditMonth. Item Index 0..11 gives month
		/// 1..12 in the current year, and the day is kept when that month has it. For example, 31
		/// January with April chosen (30 days) falls back to 30 April.
		/// </summary>
		public void MonthMenuClick(System.Object o, EventArgs e)
		{
	    	try
	    	{
	        	MenuItem mItem = (MenuItem) o;
	        	int iMenuNum = mItem.Index + 1 ;
	        	DateTime dTemp = this.dCurrent.Day > DateTime.DaysInMonth(this.dCurrent.Year, iMenuNum) ? (DateTime) new __VODate(0L) : new DateTime(this.dCurrent.Year, iMenuNum, this.dCurrent.Day);

	        	// A day that the chosen month lacks gives the empty date, and the month's last day
	        	// is taken instead.
	        	if (dTemp == (DateTime) new __VODate(0L) )
	        	{
	            	DateTime dLastOfselected = new DateTime(this.dCurrent.Year, iMenuNum, 1);
	            	dTemp = global::rightSLE.Functions.LastDayofMonth(dLastOfselected);
	        	}

	        	// An out-of-range month throws into the empty catch, so the menu choice is
	        	// ignored.
	        	if (!VulcanRTFuncs.Functions.Empty(oDateRange))
	        	{
	            	if (dTemp < oDateRange.Min || dTemp > oDateRange.Max)
	            	{
	                	throw new VulcanWrappedException((object) 0u);
	            	}
	        	}

	        	this.dCurrent = dTemp;
	        	this.iMonth = dTemp.Month;
	        	this.Invalidate();
	        	this.Update();
	    	}
	    	catch
	    	{
	    	}
		}

      	/// <summary>
      	/// Sets oGraphics for this paint before any draw call. Order matters: the header line, grid
      	/// lines and day numbers come first, and HighlightDay paints over the selected cell last.
      	/// </summary>
      	protected override void OnPaint(PaintEventArgs e)
      	{
          	oGraphics = e.Graphics;
          	this.Draw3DBox(  y1, x1,
                        	liRight, liTop-1);
          	this.DrawOutLine();
          	this.DrawDays();
          	this.DrawArrows();
          	this.HighlightDay();
      	}




      	/// <summary>
      	/// Setting a date in another month than iYear/iMonth repaints everything and switches the
      	/// shown month. A date in the shown month only moves the highlight. No range check is made
      	/// here.
      	/// </summary>
      	public DateTime CurrentDate
	  	{
	    	get
	    	{
	        	DateTime dCurrent = this.dCurrent;
	        	return dCurrent;
	    	}
	    	set
	    	{
	        	if (value != this.dCurrent)
	        	{
	            	if ((value > global::rightSLE.Functions.LastDayofMonth(value)) ||
	                	(value < global::rightSLE.Functions.FirstDayofMonth(value)) ||
	                	(value.Year != this.iYear) ||
	                	(value.Month != this.iMonth))
	            	{
	                	this.dCurrent = value;
	                	this.iYear = value.Year;
	                	this.iMonth = value.Month;

	                	this.Invalidate();
	                	this.Update();
	            	}
	            	else
	            	{
	                	// Partial redraw: the old cell is restored while dCurrent still holds the
	                	// old date, then the new cell is drawn. The Graphics from the handle is
	                	// disposed at the end.
	                	IntPtr CurrentHandle = this.Handle;
	                	this.oGraphics = Graphics.FromHwnd(CurrentHandle);

	                	this.UnHighlightDay();
	                	this.dCurrent = value;
	                	this.HighlightDay();
	                	this.oGraphics.Dispose();
	            	}
	        	}
	    	}
	  	}



      	/// <summary>
      	/// Single click. In the header strip, the left or right 20 pixels step a month back or
      	/// forward, matching the arrows DrawArrows puts there, and the month or year text opens its
      	/// editor. In the grid, a day of the shown month becomes the selection. Any pending year
      	/// edit is committed first in both cases.
      	/// </summary>
      	protected override void OnMouseUp(MouseEventArgs e)
      	{
	        try
	        {
	            int      y;
	            int      x;
	            int      newRow;
	            int      newCol;
	            DateTime dDay;
	            DateTime dCurrentDate;

	            x = e.X;
	            y = e.Y;
	            dCurrentDate = dCurrent;
	            // Row 0 is the weekday-name row; rows 1 and up are weeks. The column is 1-based
	            // from the left edge.
	            newRow = (y - this.liHead) / (this.liHeight / 7 );
	            newCol = x / (this.liWidth / 7) + 1;

	            IntPtr   CurrentHandle;
	            winRect  rMonthRect = MonthRect;
	            winRect  rYearRect = YearRect;
	            // Header click: the year editor, if open, is committed before the click is acted
	            // on, so a typed year is not lost.
	            if (y <= this.liHead)
	            {
	                if (this.oYearSle != null)
	                {
	                    this.handleYearSLE();
	                }
	                if (x < 20)
	                {
	                    this.MoveMonths(-1);
	                }
	                else
	                {
	                    if (x > (this.liRight - 20))
	                    {
	                        this.MoveMonths(1);
	                    }
	                    else
	                    {
	                        if (global::rightSLE.Functions.PointInSide(ref rMonthRect, x, y))
	                        {
	                            this.EditMonth();
	                        }
	                        else
	                        {
	                            if (global::rightSLE.Functions.PointInSide(ref rYearRect, x, y))
	                            {
	                                this.EditYear();
	                            }
	                        }
	                    }
	                }
	            }
	            else
	            {
	                // Row 0 and anything left of the grid are ignored.
	                if ((newRow > 0) && (newCol > 0))
	                {
	                    if (this.oYearSle != null)
	                    {
	                        this.handleYearSLE();
	                    }
	                    dDay = this.CastRowCol2Date(newRow, newCol);
	                    if (!VulcanRTFuncs.Functions.Empty(oDateRange))
	                    {
	                        // A day outside the range throws into the empty catch, and the
	                        // selection stays.
	                        if (dDay < oDateRange.Min || dDay > oDateRange.Max )
	                        {
	                            throw new VulcanWrappedException((object) 0u);
	                        }
	                    }

	                    // Cells of the adjacent months map to dates outside this month and are
	                    // ignored. Only the highlight is moved, with no full repaint.
	                    if ((dDay <= global::rightSLE.Functions.LastDayofMonth(dCurrentDate)) &&
	                        (dDay >= global::rightSLE.Functions.FirstDayofMonth(dCurrentDate)))
	                    {
	                        CurrentHandle = this.Handle;
	                        this.oGraphics = Graphics.FromHwnd(CurrentHandle);

	                        this.UnHighlightDay();
	                        this.dCurrent = dDay;
	                        this.HighlightDay();
	                        this.oGraphics.Dispose();
	                    }
	                }
	            }
	        }
	        catch
	        {
	        }
      	}

		/// <summary>
		/// Runs when the control gets a parent. It captures the owner form, builds the month names,
		/// fixes the layout from the current Width and Height, chooses a start date and checks
		/// which callbacks the owner defines. The layout fields are set only here in this class, so
		/// they match the size the control had at that moment.
		/// </summary>
		protected override void OnParentChanged(EventArgs e)
		{
	    	this.Owner = this.FindForm();

	    	// Twelve slots, filled with names formatted from year 1 in the current culture.
	    	this.aMonthsbyName = new string[11 + 1];
	    	for (int nLoop = 1; nLoop <= 12; nLoop += 1)
	    	{
	        	this.aMonthsbyName[nLoop - 1] = new DateTime(1, nLoop, 1).ToString("MMMM");
	    	}
	    	this.x1 = 0 ;
	    	this.y1 = 0 ;
	    	this.x2 = this.Width;
	    	this.y2 = this.Height;
	    	// 0x19 is 25 pixels of title strip; the grid starts right under it.
	    	this.liHead = 0x19;
	    	this.liTop = this.liHead;
	    	this.liLeft = 0 ;
	    	this.liBottom = this.y2;
	    	this.liRight = this.x2;
	    	// Rounds the grid down so the cells divide it evenly. For example, Width 200 gives
	    	// liWidth 196 (28 per column), and Height 200 gives (200-25)/6*6 = 174, so liBottom is
	    	// 199.
	    	this.liWidth = (this.liRight - this.liLeft) / 7 * 7;
	    	this.liRight = this.liLeft + this.liWidth;
	    	this.liHeight = (this.liBottom - this.liTop) / 6 * 6;
	    	this.liBottom = this.liTop + this.liHeight;
	    	// A date already given, as a designer's CurrentDate, is kept; otherwise the calendar opens
	    	// on today.
	    	if (this.dCurrent == DateTime.MinValue)
	    	{
	        	this.dCurrent = DateTime.Today;
	        	this.dNewDate = DateTime.Today;
	        	this.iYear = DateTime.Today.Year;
	        	this.iMonth = DateTime.Today.Month;
	    	}
	    	// Each flag is set only when the owner defines that method; otherwise the matching
	    	// call sites skip the callback.
	    	if (global::rightSLE.Functions.CheckMethod(this.Owner, "onMonthYearMove") )
	    	{
	        	this.lMonthCallback = true;
	    	}
	    	if (global::rightSLE.Functions.CheckMethod(this.Owner, "onHolidayDateRightClick"))
	    	{
	        	this.lHolidayRightclick = true;
	    	}
	    	if (global::rightSLE.Functions.CheckMethod(this.Owner, "onDayMove"))
	    	{
	        	this.lDayCallback = true;
	    	}
	    	// Takes focus so arrow and page keys reach OnKeyUp.
	    	this.Focus();
		}
      	/// <summary>
      	/// Double-click on a day of the shown month confirms it. The owner's dateSelected, if
      	/// defined, gets dCurrent, which the first click's OnMouseUp has already moved to that day.
      	/// The owner form is then closed.
      	/// </summary>
      	protected override void OnMouseDoubleClick(MouseEventArgs e)
      	{
        	DateTime dClickedDate, dCurrentDate;
        	int      iY = 0;
        	int      iX = 0;
       		try
       		{
            	// The owner is cast to Form; if that fails, the empty catch ends the handler
            	// without closing anything.
            	Form fForm = (Form) this.Owner;
            	dCurrentDate = dCurrent;
           		if (this.isMouseInCalendar(e, ref iX, ref iY))
           		{
               		dClickedDate = this.CastRowCol2Date(iX, iY);
               		if (!VulcanRTFuncs.Functions.Empty(oDateRange))
               		{
                   		if (dClickedDate < oDateRange.Min || dClickedDate > oDateRange.Max)
                   		{
                       		throw new VulcanWrappedException((object) 0u);
                   		}
               		}

               		if ((dClickedDate <= global::rightSLE.Functions.LastDayofMonth(dCurrentDate)) &&
                   		(dClickedDate >= global::rightSLE.Functions.FirstDayofMonth(dCurrentDate)))
               		{
                   		if (global::rightSLE.Functions.CheckMethod(this.Owner, "dateSelected"))
                   		{
                       		// the client has subclassed this method so let him use it
                       		global::rightSLE.Functions.RunDynamicMethod(this.Owner, "dateSelected", new object[] { this.dCurrent });
                   		}
                   		// The form is closed whether or not it defines dateSelected, but only for
                   		// in-range days of the shown month.
                   		fForm.Close();
               		}
           		}
       		}
       		catch
       		{
       		}

      	}



		/// <summary>
		/// Shows the holiday's ToolTipText while the pointer is over a holiday cell and clears the
		/// tooltip over other days. The work is done only when the day under the pointer changes.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
	        Calendar ext = this;
	        // if nothing is in the holidays list then leave immediately
	        if (this.ListHolidays.Count == 0 )
	        {
	            return;
	        }
	        DateTime dMouse;
	        int      iX = 0;
	        int      iY = 0;
	        if (ext.isMouseInCalendar(e, ref iX, ref iY))
	        {
	            dMouse = ext.CastRowCol2Date(iX, iY);
	            // Comparing with dMouseDate keeps SetToolTip from being called on every pixel of
	            // movement inside one cell.
	            if (dMouseDate != dMouse)
	            {
	                int iFind = ext.isInHoliday(dMouse);
	                if (iFind >= 0)
	                {
	                    Days dThis = (Days) this.ListHolidays[iFind];
	                    System.String cToolTipText = dThis.ToolTipText;
	                    oToolTip.SetToolTip(this, cToolTipText);
	                }
	                else
	                {
	                    oToolTip.SetToolTip(this, "");
	                }
	                this.dMouseDate = dMouse;
	            }
	        }
		}

	     /// <summary>
	     /// Given the date cast it into a column between 1 - 7 depending on which day of the week it is
	     /// depending on the setting of the start day of the week
	     /// </summary>
		public int CastDate2Column(DateTime dDate)
		{
	        // DoW gives 1 for Sunday to 7. Subtracting the start day offset and wrapping below 1
	        // maps the weekday to its column. For example, with the week starting Monday (2), a
	        // Sunday gives 1 - 1 = 0, which wraps to column 7.
	        int nColumn = (int) (VulcanRTFuncs.Functions.DoW((__VODate) dDate) - (this.dwFirstDayoftheWeek - 1u ));
	        if (nColumn < 1)
	        {
	            nColumn += 7;
	        }
	        return nColumn;

		}

		/// <summary>
		/// Draws the title, the weekday names and the day numbers of dCurrent's month, and sets
		/// MonthRect and YearRect. It also calls onMonthYearMove on the owner at each run, which
		/// means on every full paint. Errors are shown in a message box.
		/// </summary>
		public void DrawDays()
		{
	        try
	        {
	            string cDate;
	            winRect rCell = new winRect();
	            Rectangle rRect;
	            StringFormat oFormat;
	            Font headerFont;
	            Brush oWhiteBrush;
	            Font stFont, normFont;
	            Brush oRedBrush, oBlackBrush;
	            int      iEnd;
	            __VODate dWeekDay;
	            DateTime dFirstDay;
	            DateTime dLastDay;
	            DateTime dDay;
	            DateTime _dScrap;
	            int      iPrintCol;
	            int      imgSpace;
	            int      iCol;
	            int      jLoop;
	            int      iOffSet;
	            int      i;
	            string   cLine;
	            float    nSize = (float)10;

	            stFont = new Font(SystemFonts.DefaultFont.Name, nSize, FontStyle.Bold);
	            normFont = SystemFonts.DefaultFont;
	            headerFont = stFont;

	            oRedBrush = new SolidBrush(Color.Red);
	            oBlackBrush = new SolidBrush(Color.Black);

	            oFormat = new StringFormat();
	            oFormat.Alignment = StringAlignment.Center;
	            dFirstDay = global::rightSLE.Functions.FirstDayofMonth(dCurrent);
	            dLastDay = global::rightSLE.Functions.LastDayofMonth(dCurrent);
	            // The callback receives the selected date each time the month is drawn, not only
	            // when the month changes.
	            if (this.lMonthCallback)
	            {
	                global::rightSLE.Functions.RunDynamicMethod(this.Owner, "onMonthYearMove", new object[] { this.dCurrent });
	            }

	            winRect rHeader = new winRect();
	            rHeader.Left = x1;
	            rHeader.Right = x2;
	            rHeader.Top = 0;
	            rHeader.Bottom = this.liHead - 2;
       			// make sure this fits nicely
	            SizeF szText = oGraphics.MeasureString((dFirstDay.ToString("MMMM") + " " + dFirstDay.Year.ToString()), headerFont);
	            int pixelTextWidth = (int) szText.Width;
            	int pixelTextHeight = (int) szText.Height;

            	// Centres the title text in the header. For example, a 196-pixel header and a
            	// 120-pixel text give 98 - 60 = 38.
            	int textStart    = (rHeader.Right - rHeader.Left)/2 - pixelTextWidth/2;
            	int textBaseLine = (rHeader.Bottom - rHeader.Top)/2 - pixelTextHeight/2;

	            oWhiteBrush = oBlackBrush;
	            Rectangle rHeaderRect = new Rectangle(textStart, textBaseLine, pixelTextWidth + textStart, pixelTextHeight + textBaseLine);
	            oGraphics.DrawString((dFirstDay.ToString("MMMM") + " " + dFirstDay.Year.ToString()) ,headerFont, oWhiteBrush, rHeaderRect);

	            // this is the month rect
	            szText = oGraphics.MeasureString(dFirstDay.ToString("MMMM") + " ", headerFont);
	            var width = (int) szText.Width;
	            MonthRect.Left = rHeader.Left + textStart;
	            MonthRect.Top = rHeader.Top + textBaseLine;
	            MonthRect.Right = MonthRect.Left + width;
	            MonthRect.Bottom = rHeader.Bottom;

	            // this is the year rect
	            szText = oGraphics.MeasureString(dFirstDay.Year.ToString(), headerFont);
	            int yearWidth = (int) szText.Width;
	            YearRect.Left = MonthRect.Right;
	            YearRect.Top = MonthRect.Top;
	            YearRect.Right = YearRect.Left + yearWidth;
	            YearRect.Bottom = MonthRect.Bottom;

	            headerFont = normFont;
	            // The date string is a Sunday; adding the start day offset makes jLoop 0 name the
	            // weekday of column 1, and CDoW is cut to three letters.
	            dWeekDay = CToDAnsi("1996/10/20") + (this.dwFirstDayoftheWeek - 1u );
	            for (jLoop = 0; jLoop <= 6; jLoop += 1)
	            {
	                cDate = VulcanRTFuncs.Functions.Left(CDoW(dWeekDay + jLoop), 3u);
	                rCell.Left = this.liLeft + jLoop * this.liWidth / 7;
	                rCell.Top = this.liTop + 0 + 1;
	                rCell.Right = rCell.Left + this.liWidth / 7;
	                rCell.Bottom = rCell.Top + this.liHeight / 7;

	                // Weekend names are red. With a Sunday start these are the first and last
	                // columns; with any other start they are the last two columns, which for a
	                // Monday start are Saturday and Sunday.
	                if (this.dwFirstDayoftheWeek == 1u)
	                {
	                    if (jLoop == 0 || jLoop == 6)
	                    {
	                        oWhiteBrush = oRedBrush;
	                    }
	                    else
	                    {
	                        oWhiteBrush = oBlackBrush;
	                    }
	                }
	                else
	                {
	                    if (jLoop == 5 || jLoop == 6)
	                    {
	                        oWhiteBrush = oRedBrush;
	                    }
	                    else
	                    {
	                        oWhiteBrush = oBlackBrush;
	                    }
	                }

	                rRect = new Rectangle( rCell.Left, rCell.Top,
	                                    rCell.Right-rCell.Left, rCell.Bottom - rCell.Top);


	                oGraphics.DrawString(cDate, headerFont, oWhiteBrush, rRect, oFormat);
	            }
	            oWhiteBrush = oBlackBrush;
	            // iEnd is the number of days in the month. iCol begins at the weekday column of
	            // the 1st, and iPrintCol at week row 1, just below the weekday names.
	            iEnd = (__VODate) dLastDay - (__VODate) dFirstDay + 1;
	            _dScrap = dFirstDay;
	            iPrintCol = 1;
	            iCol = this.CastDate2Column(dFirstDay);

	            // Prefix in the form year/two-digit month/, to which each day number is appended
	            // and parsed back into a date for the holiday lookup.
	            cDate = Functions.NTrim(Functions.Year((__VODate) dCurrent)) + "/" + Functions.StrZero(Functions.Month((__VODate) dCurrent), 2) + "/";
	            imgSpace = (int) Functions.Integer(this.liWidth / 7);
	            iOffSet = (int) Functions.Integer(this.liHeight / 7); // this is the above 7 squares (title and days)

	            for (i = 1; i <= iEnd; i += 1)
	            {
	                rCell.Left = this.liLeft + (iCol - 1) * imgSpace;
	                rCell.Top = this.liTop + iPrintCol * iOffSet + 2;
	                rCell.Right = rCell.Left + imgSpace;
	                rCell.Bottom = rCell.Top + iOffSet;
	                dDay = (DateTime) CToDAnsi(cDate + Functions.StrZero(i, 2));

	                if (!VulcanRTFuncs.Functions.Empty(oDateRange))
	                {
	                    if (_dScrap < oDateRange.Min || _dScrap > oDateRange.Max)
	                    {
	                        long nFinder = this.isInHoliday(dDay);
	                        if (nFinder >= 0L)
	                        {
	                            // A holiday cell is filled with the holiday's colour, inset 3
	                            // pixels on the left and 2 at the bottom so the grid lines stay
	                            // visible. Its number is then drawn in red. The brush from
	                            // CreateBrushFromHoliday is new, so it is disposed here.
	                            oWhiteBrush = this.CreateBrushFromHoliday((int) nFinder);
	                            rCell.Bottom = rCell.Bottom - 2;
	                            rCell.Left = rCell.Left + 3;
	                            rRect = new Rectangle( rCell.Left, rCell.Top,
	                                                rCell.Right-rCell.Left, rCell.Bottom - rCell.Top);

	                            oGraphics.FillRectangle( oWhiteBrush, rRect);
	                            oWhiteBrush.Dispose();
	                            rCell.Bottom = rCell.Bottom + 2;
	                            rCell.Left = rCell.Left - 3;
	                            oWhiteBrush = oRedBrush;
	                        }
	                        else
	                        {
	                            oWhiteBrush = oBlackBrush;
	                        }
	                    }
	                    else
	                    {
	                        long nFinder = this.isInHoliday(dDay);
	                        if (nFinder >= 0L)
	                        {
	                            oWhiteBrush = this.CreateBrushFromHoliday((int) nFinder);
	                            rCell.Bottom = rCell.Bottom - 2;
	                            rCell.Left = rCell.Left + 3;
	                            rRect = new Rectangle( rCell.Left, rCell.Top,
	                                                rCell.Right-rCell.Left, rCell.Bottom - rCell.Top);

	                            oGraphics.FillRectangle( oWhiteBrush, rRect);
	                            oWhiteBrush.Dispose();
	                            rCell.Bottom = rCell.Bottom + 2;
	                            rCell.Left = rCell.Left - 3;
	                            oWhiteBrush = oRedBrush;
	                        }
	                        else
	                        {
	                            oWhiteBrush = oBlackBrush;
	                        }

	                    }
	                }
	                else
	                {
	                    long nFinder = this.isInHoliday(dDay);
	                    if (nFinder >= 0L)
	                    {
	                        oWhiteBrush = this.CreateBrushFromHoliday((int) nFinder);
	                        rCell.Bottom = rCell.Bottom - 2;
	                        rCell.Left = rCell.Left + 3;
	                        rRect = new Rectangle( rCell.Left, rCell.Top,
	                                            rCell.Right-rCell.Left, rCell.Bottom - rCell.Top);

	                        oGraphics.FillRectangle( oWhiteBrush, rRect);
	                        oWhiteBrush.Dispose();
	                        rCell.Bottom = rCell.Bottom + 2;
	                        rCell.Left = rCell.Left - 3;
	                        oWhiteBrush = oRedBrush;
	                    }
	                    else
	                    {
	                        oWhiteBrush = oBlackBrush;
	                    }
	                }
	                cLine = Functions.Str(i, 2, 0);

	                rRect = new Rectangle( rCell.Left, rCell.Top,
	                                    rCell.Right - rCell.Left, rCell.Bottom - rCell.Top);
	                oGraphics.DrawString(cLine, headerFont, oWhiteBrush, rRect, oFormat);

	                // After column 7 the next day starts a new week row at column 1.
	                if (iCol == 7)
	                {
	                    iCol = 1;
	                    iPrintCol += 1;
	                }
	                else
	                {
	                    iCol += 1;
	                }
	                _dScrap.AddDays(1);
	            }
	            // Only objects created here are disposed; normFont is the shared system default
	            // font.
	            stFont.Dispose();
	            oRedBrush.Dispose();
	            oBlackBrush.Dispose();
	            oFormat.Dispose();
	        }
	        catch(Exception e)
	        {
	            MessageBox.Show(e.Message);
	        }
		}
        /// <summary>
        /// Maps a grid cell to its date relative to the 1st of dCurrent's month, giving dates of
        /// the adjacent months for cells outside it. For example, if the 1st is in column 4, row 2
        /// column 1 is 1st + 7 + (1 - 4) = the 5th.
        /// </summary>
        public DateTime CastRowCol2Date(int nRow, int nCol)
        {
            DateTime dCurrentDate = dCurrent;
            DateTime dFirstDayOfCurrentMonth = new DateTime(dCurrentDate.Year, dCurrentDate.Month, 1);
            int      nFirstDayInCurrentMonth = this.CastDate2Column(dFirstDayOfCurrentMonth);
            return (DateTime) ((__VODate)dFirstDayOfCurrentMonth + 7 * (nRow - 1) + (nCol - nFirstDayInCurrentMonth));
        }

        /// <summary>
        /// Returns a new solid brush in the colour of the holiday at nPos; the caller owns it and
        /// has to dispose it.
        /// </summary>
        public System.Drawing.Brush CreateBrushFromHoliday(int nPos)
        {
            System.Drawing.Brush oThisBrush;
            Color oThisColor;
            Days dThis = (Days) this.ListHolidays[nPos];
            oThisColor = dThis.Color;
            oThisBrush = new SolidBrush(oThisColor);
            return oThisBrush;
        }

		/// <summary>
		/// The arrows are fixed triangles at y 9..17: the left one points left with its tip at x
		/// 10, the right one points right with its tip at liRight - 10. Both lie inside the
		/// 20-pixel zones OnMouseUp uses for month steps.
		/// </summary>
		public void DrawArrows()
		{
	            // Draws a triangle
	            Point point1, point2, point3;

	            Pen myPen = new Pen(Color.Black, 2);
	            Brush myBrush = new SolidBrush(Color.Black);

	            point1 = new Point(10, 13);
	            point2 = new Point(14, 9);
	            point3 = new Point(14, 17);

	            Point[] curvePoints = new Point[]{point1, point2, point3};

	            this.oGraphics.FillPolygon(myBrush, curvePoints);
	            this.oGraphics.DrawPolygon(myPen, curvePoints);

	            // for the right side
	            point1 = new Point(this.liRight - 10, 13);
	            point2 = new Point(this.liRight - 14, 9);
	            point3 = new Point(this.liRight - 14, 17);

	            curvePoints[0] = point1;
	            curvePoints[1] = point2;
	            curvePoints[2] = point3;

	            this.oGraphics.FillPolygon(myBrush, curvePoints);
	            this.oGraphics.DrawPolygon(myPen, curvePoints);
	            myPen.Dispose();
	            myBrush.Dispose();
		}

      	/// <summary>
      	/// Draws a white line along y1 and a gray line along y2 between x1 and x2; OnPaint uses it
      	/// for the top and bottom edges of the title strip.
      	/// </summary>
      	public void Draw3DBox(int x1, int y1, int x2, int y2)
      	{
      		this.oGraphics.DrawLine(this.oWhitePen, x1, y1, x2, y1);
      		this.oGraphics.DrawLine(this.oGrayPen, x2, y2, x1, y2);
      	}

      	/// <summary>
      	/// Linear search that returns the index of the first holiday whose DayToHighlight equals
      	/// the date exactly, or -1. An empty list returns -1 at once.
      	/// </summary>
      	public int isInHoliday(DateTime dThis)
      	{
	        int lReturned;
	        int      found;
	        int      i;
	        int      nLimit = this.ListHolidays.Count - 1 ;
	        found = -1;

	        if (nLimit >= 0 )
	        {
	            for (i = 0; i <= nLimit; i += 1)
	            {
	                Days dThat = (Days) this.ListHolidays[i];
	                if (dThis == dThat.DayToHighlight)
	                {
	                    found = i;
	                }
	                else
	                {
	                    continue;
	                }
	                break;
	            }
	        }
	        lReturned = found;

	        return lReturned;
      	}

      	/// <summary>
      	/// Draws six horizontal and six vertical separators at cell spacing. Each is a white line
      	/// with a gray line one pixel after it. UnHighlightDay calls it again because its fill can
      	/// cover the lines.
      	/// </summary>
      	public void DrawOutLine()
      	{
	    	int i;
	    	for (i = 1; i <= 6; i += 1)
	    	{
	        	int j = this.liTop + i*(this.liHeight/7);
	        	this.oGraphics.DrawLine(this.oWhitePen, this.liLeft, j, this.liRight, j);
	        	j += 1;
	        	this.oGraphics.DrawLine(this.oGrayPen, this.liLeft, j, this.liRight, j);
	    	}

	    	for (i = 1; i <= 6; i += 1)
	    	{
	        	int j = this.liLeft + i*(this.liWidth/7);
	        	this.oGraphics.DrawLine(this.oWhitePen, j, this.liTop, j, this.liBottom);
	        	j += 1;
	        	this.oGraphics.DrawLine(this.oGrayPen, j, this.liTop, j, this.liBottom);
	    	}

      	}
	   	/// <summary>
	   	/// Shows a context menu of the month names below the month title. A chosen item is handled
	   	/// by MonthMenuClick. aMonthsbyName must already be filled by OnParentChanged; otherwise
	   	/// the exception is shown in a message box.
	   	/// </summary>
	   	public void EditMonth()
	   	{
        	try
        	{

            	ContextMenu menuDropDown = new ContextMenu();
            	MenuItem mItem;
            	winPoint    Cut;
            	int iLoop;
            	for (iLoop = 0; iLoop <= this.aMonthsbyName.Length-1 ; iLoop += 1)
            	{
                	mItem = new MenuItem();
                	mItem.Text = this.aMonthsbyName[iLoop];
                	mItem.Click += new System.EventHandler(this.MonthMenuClick);
                	menuDropDown.MenuItems.Add(mItem);
            	}
            	Cut.x = this.MonthRect.Left;
            	Cut.y = this.MonthRect.Bottom;

            	menuDropDown.Show(this, new Point(Cut.x, Cut.y));
        	}
        	catch(Exception e)
        	{
            	MessageBox.Show(e.Message);
        	}
		}

      	/// <summary>
      	/// Converts the pointer position to a week row and column and returns true only below the
      	/// weekday-name row. For example, with liHead 25 and a 24-pixel cell height, y = 60 gives
      	/// row (60-25)/24 = 1 and passes, since 60 &gt; 49.
      	/// </summary>
      	public bool isMouseInCalendar(MouseEventArgs oMouseEvent, ref int nRow, ref int nCol)
      	{
	        bool lReturned, isValid = false;
	        try
	        {
	            isValid = false;

	            int y, x;
	            x = oMouseEvent.X;
	            y = oMouseEvent.Y;
	            nRow = (y - this.liHead) / (this.liHeight / 7);
	            nCol = x / (this.liWidth / 7) + 1;
	            if ((y > (this.liHead + this.liHeight / 7 )) &&
	                (nRow > 0) && (nCol > 0))
	            {
	                isValid = true;
	            }
	        }
	        catch
	        {
	        }
	        lReturned = isValid;

	        return lReturned;
      	}
		public uint FirstDayOfWeek
		{
	    	get
	    	{
	        	uint dayFirstDay = this.dwFirstDayoftheWeek;
	        	return dayFirstDay;
	    	}
	    	set
	    	{
	        	// Only 1 (Sunday) to 7 name a weekday; any other value keeps the current first day.
	        	if (value >= 1u && value <= 7u)
	        	{
	            	this.dwFirstDayoftheWeek = value;
	        	}
	    	}
		}

      	/// <summary>
      	/// Places a year editor over the year text, bounded by the range's years or by 1752..2999,
      	/// and gives it focus. The year does not change here; handleYearSLE applies it on the next
      	/// click in the calendar.
      	/// </summary>
      	public void EditYear()
      	{
	     	int yearMin = 1752;
	    	int yearMax = 2999;

	    	int width = (YearRect.Right - YearRect.Left) + 10;
	    	int height = (YearRect.Bottom - YearRect.Top);
	    	int left = (YearRect.Left+4);
	    	int top = (YearRect.Top);

	    	oYearSle = new PECalendarSLE(this);
	    	oYearSle.Location = new Point(left, top);
	    	oYearSle.Size = new Size(width, height);
	    	if (!VulcanRTFuncs.Functions.Empty(oDateRange))
	    	{
	        	oYearSle.Minimum = oDateRange.Min.Year;
	        	oYearSle.Maximum = DateRange.Max.Year;
	    	}
	    	else
	    	{
	        	oYearSle.Minimum = yearMin;
	        	oYearSle.Maximum = yearMax;
	    	}
	    	oYearSle.Value = dCurrent.Year;

	    	this.Controls.Add(oYearSle);
	    	oYearSle.Focus();
      	}

      	/// <summary>
      	/// Commits a pending year edit. The difference between the typed year and the current year
      	/// goes to MoveYears, which applies the range check and the 29 February rule. The editor is
      	/// then removed and disposed, the field is cleared so later clicks skip it, and focus
      	/// returns to the calendar.
      	/// </summary>
      	public void handleYearSLE()
      	{
        	if (this.oYearSle != null)
        	{
            	int iYear = (int) this.oYearSle.Value - CurrentDate.Year;

            	this.MoveYears(iYear);

            	this.Controls.Remove(this.oYearSle);
            	this.oYearSle.Dispose();
            	oYearSle = null;
            	this.Focus();
        	}
        }
      	/// <summary>
      	/// Paints the selected day's cell in the active caption colour. The number is red for a
      	/// holiday and in the caption text colour otherwise. The owner's onDayMove, if defined,
      	/// gets dCurrent first, so it runs on every repaint and every highlight move.
      	/// </summary>
      	public void HighlightDay()
      	{
	        int      newRow, newCol;
	        Brush    myBrush;
	        StringFormat oFormat;
	        Rectangle rRect;

	        Font     normFont;
	        DateTime tDate;

	        if (this.lDayCallback)
	        {
	            global::rightSLE.Functions.RunDynamicMethod(this.Owner, "onDayMove", new object[] { this.dCurrent });
	        }
	        // Row and column come from dCurrent, so dCurrent must already hold the day to be
	        // highlighted.
	        newCol = this.CurrentColumnNumber;
	        newRow = this.CurrentRowNumber;
	        tDate = this.dCurrent;

	        normFont = SystemFonts.DefaultFont;
	        winRect cell = new winRect();

	        int nWidthTilde = (int) Functions.Integer(this.liWidth / 7);
	        int nHeightTilde = (int) Functions.Integer(this.liHeight / 7);
	        cell.Left = this.liLeft + (newCol - 1) * nWidthTilde + 2;
	        cell.Top = this.liTop + newRow * nHeightTilde + 1;
	        cell.Right = cell.Left + nWidthTilde - (1 );
	        cell.Bottom = cell.Top + nHeightTilde;

	        myBrush = new SolidBrush(SystemColors.ActiveCaption);
	        oFormat = new StringFormat();
	        oFormat.Alignment = StringAlignment.Center;
	        rRect = new Rectangle(
	            (int) cell.Left,
	            (int) cell.Top,
	            (int) (cell.Right - cell.Left),
	            (int) (cell.Bottom - cell.Top)
	        );
	        oGraphics.FillRectangle(myBrush, rRect);

	        int iPosition = this.isInHoliday(tDate);
	        if (iPosition >= 0)
	        {
	            myBrush = new SolidBrush(Color.FromArgb(255, 0, 0));
	        }
	        else
	        {
	            myBrush = new SolidBrush(SystemColors.ActiveCaptionText);
	        }
	        cell.Left = this.liLeft + (newCol - 1) * nWidthTilde;
	        cell.Top = this.liTop + newRow * nHeightTilde + 2;
	        cell.Right = cell.Left + nWidthTilde ;
	        cell.Bottom = cell.Top + nHeightTilde ;

	        rRect = new Rectangle(
	            (int) (cell.Left),
	            (int) (cell.Top),
	            (int) (cell.Right - cell.Left),
	            (int) (cell.Bottom - cell.Top)
	        );
	        string cLine = Functions.Str(Functions.Day((__VODate) dCurrent), 2, 0);
	        oGraphics.DrawString(cLine, normFont, myBrush, rRect, oFormat);
      	}
		/// <summary>
		/// Moves the selected date by n months for n of -1 or 1 and repaints. Any result below
		/// January lands on December of the previous year, and any above December on January of the
		/// next. A day the target month lacks becomes its last day. For example, 31 January with n
		/// = 1 tries 31 February, fails, and takes 1 March minus one day.
		/// </summary>
		public void MoveMonths(int n)
		{
	    	try
	    	{
	        	DateTime dTemp;
	        	int iMonth = this.dCurrent.Month;
	        	if (iMonth + n < 1)
	        	{
	            	try
	            	{
	                	dTemp = new DateTime(this.dCurrent.Year - 1, 12, this.dCurrent.Day);
	            	}
	            	catch (ArgumentOutOfRangeException)
	            	{
	                	dTemp = new DateTime(this.dCurrent.Year - 1, 12, 0x1F);
	            	}
	            }
	        	else
	        	{
	            	if (iMonth + n > 12)
	            	{
	                	try
	                	{
	                    	dTemp = new DateTime(this.dCurrent.Year + 1, 1, this.dCurrent.Day);
	                	}
	                	catch (ArgumentOutOfRangeException)
	                	{
	                    	dTemp = new DateTime(this.dCurrent.Year + 1, 1, 0x1F);
	                	}
	            	}
	            	else
	            	{
	                	try
	                	{
	                     	dTemp = new DateTime(this.dCurrent.Year, iMonth + n, this.dCurrent.Day);
	                 	}
	                	catch (ArgumentOutOfRangeException)
	                 	{
	                     	DateTime dTemp2 = new DateTime(this.dCurrent.Year, iMonth + n + 1, 1);
	                     	dTemp = dTemp2.AddDays(-1d);
	                    }
	            	}
	        	}

	        	// Out of range throws into the empty catch, so the month stays as it was.
	        	if (!VulcanRTFuncs.Functions.Empty(oDateRange))
	        	{
	            	if (dTemp < oDateRange.Min || dTemp > oDateRange.Max)
	            	{
	                	throw new VulcanWrappedException((object) 0u);
	            	}
	        	}

	        	this.dCurrent = dTemp;
	        	this.iMonth = dTemp.Month;
	        	this.iYear = dTemp.Year;
	        	this.Invalidate();
	        	this.Update();
	    	}
	    	catch
	    	{
	    	}
		}
      	/// <summary>
      	/// Moves to the 1st of the shown month, or to the range's Min when the 1st is out of range.
      	/// Only the two cells are redrawn.
      	/// </summary>
      	public void MoveFirstOfMonth()
      	{
        	try
        	{
            	DateTime dTemp = global::rightSLE.Functions.FirstDayofMonth(this.dCurrent);

            	if (!VulcanRTFuncs.Functions.Empty(oDateRange))
            	{
                	if (dTemp < oDateRange.Min || dTemp > oDateRange.Max)
                	{
                    	dTemp = oDateRange.Min;
                	}
            	}

            	IntPtr CurrentHandle = this.Handle;
            	this.oGraphics = Graphics.FromHwnd(CurrentHandle);
            	this.UnHighlightDay();
            	this.dCurrent = dTemp;
            	this.HighlightDay();
            	this.oGraphics.Dispose();
        	}
        	catch
        	{
        	}
      	}
      	/// <summary>
      	/// Moves to the last day of the shown month, or to the range's Max when that day is out of
      	/// range. Only the two cells are redrawn.
      	/// </summary>
      	public void MoveLastOfMonth()
      	{
        	try
        	{
            	DateTime dTemp = global::rightSLE.Functions.LastDayofMonth(this.dCurrent);

            	if (!VulcanRTFuncs.Functions.Empty(oDateRange))
            	{
                	if (dTemp < oDateRange.Min || dTemp > oDateRange.Max)
                	{
                    	dTemp = oDateRange.Max;
                	}
            	}
            	IntPtr CurrentHandle = this.Handle;
            	this.oGraphics = Graphics.FromHwnd(CurrentHandle);
            	this.UnHighlightDay();
            	this.dCurrent = dTemp;
            	this.HighlightDay();
            	this.oGraphics.Dispose();
        	}
        	catch
        	{
        	}
      	}
      	/// <summary>
      	/// Moves the selection by n days, as used by the arrow keys. Leaving the shown month
      	/// switches months with a full repaint; for example, 31 January plus 1 shows February.
      	/// Otherwise only the old and new cells are redrawn.
      	/// </summary>
      	public void MoveDays(int n)
      	{
        	try
        	{
            	DateTime dTemp = (DateTime) ((__VODate)this.dCurrent + n);

            	if (!VulcanRTFuncs.Functions.Empty(oDateRange))
            	{
               		if (dTemp < oDateRange.Min || dTemp > oDateRange.Max)
               	{
                	throw new VulcanWrappedException((object) 0u);
                }
            }
            	if ((dTemp > global::rightSLE.Functions.LastDayofMonth(dCurrent)) ||
                (dTemp < global::rightSLE.Functions.FirstDayofMonth(dCurrent)))
            	{
                	this.dCurrent = dTemp;
                	this.iYear = dTemp.Year;
                	this.iMonth = dTemp.Month;

                	this.Invalidate();
                	this.Update();
            	}
            	else
            	{
                	IntPtr CurrentHandle = this.Handle;
                	this.oGraphics = Graphics.FromHwnd(CurrentHandle);

                	this.UnHighlightDay();
                	this.dCurrent = dTemp;
                	this.HighlightDay();
                	this.oGraphics.Dispose();
            	}
        	}
        	catch
        	{
        	}
      	}
      	/// <summary>
      	/// Restores the selected cell to its unselected look: a button-face background, or the
      	/// holiday colour, then a black or red number. It reads dCurrent, so it must run before
      	/// dCurrent changes, with oGraphics valid.
      	/// </summary>
      	public void UnHighlightDay()
      	{
	        int nSelectedColumn = this.CurrentColumnNumber;
	        int nSelectedRow = this.CurrentRowNumber;

	        Brush oLightBrush, oWhiteBrush, oRedBrush;
	        StringFormat oFormat;
	        Rectangle rRect;

	        Font normFont;
	        DateTime tDate = this.dCurrent;

	        normFont = SystemFonts.DefaultFont;

	        oLightBrush = new SolidBrush(SystemColors.ActiveCaption);

	        oWhiteBrush = new SolidBrush(Color.Black);
	        oRedBrush = new SolidBrush(Color.Red);
	        oFormat = new StringFormat();
	        oFormat.Alignment = StringAlignment.Center;

	        winRect rCell = new winRect();
	        rCell.Left = this.liLeft + (nSelectedColumn - 1) * (this.liWidth / 7) + 1;
	        rCell.Top = this.liTop + nSelectedRow * (this.liHeight / 7) + 1;
	        rCell.Right = rCell.Left + (this.liWidth / 7 - 1 );
	        rCell.Bottom = rCell.Top + (this.liHeight / 7 - 1);

	        int nFind = this.isInHoliday(tDate);
	        if (nFind >= 0)
	        {
	            oLightBrush = this.CreateBrushFromHoliday(nFind);
	        }
	        else
	        {
	            oLightBrush = new SolidBrush(SystemColors.ButtonFace);
	        }

	        rRect = new Rectangle(
	            (int) rCell.Left,
	            (int) rCell.Top,
	            (int) (rCell.Right - rCell.Left),
	            (int) (rCell.Bottom - rCell.Top)
	        );

	        oGraphics.FillRectangle(oLightBrush, rRect);

	        rCell.Left = this.liLeft + (nSelectedColumn - 1 ) * (this.liWidth / 7);
	        rCell.Top = this.liTop + nSelectedRow * (this.liHeight / 7) + 2;
	        rCell.Right = rCell.Left + (this.liWidth / 7 );
	        rCell.Bottom = rCell.Top + (this.liHeight / 7 );

	        if (nFind >= 0)
	        {
	            oLightBrush = oRedBrush;
	        }
	        else
	        {
	            oLightBrush = oWhiteBrush;
	        }

	        rRect = new Rectangle(
	            (int) rCell.Left,
	            (int) rCell.Top,
	            (int) (rCell.Right - rCell.Left),
	            (int) (rCell.Bottom - rCell.Top)
	        );
	        string cLine = Functions.Str((Functions.Day((__VODate) dCurrent)), 2, 0);
	        oGraphics.DrawString(cLine, normFont, oLightBrush, rRect, oFormat);

	        // The fill above is one pixel inside the cell but can still cover separator lines, so
	        // the grid is redrawn.
	        this.DrawOutLine();

      	}

      	public int CurrentColumnNumber
      	{
	    	get
	    	{
	        	int      nColumn = this.CastDate2Column(dCurrent);
	        	return nColumn;
	    	}
      	}

      	/// <summary>
      	/// Week row of dCurrent, counting from 1. For example, with the 1st in column 4, day 5
      	/// gives (5 + 4 - 2) / 7 + 1 = 2, the same cell CastRowCol2Date maps back to the 5th.
      	/// </summary>
      	public int CurrentRowNumber
      	{
	    	get
	    	{
	        	int nRow;
	        	DateTime dFirstDayOfCurrentMonth = global::rightSLE.Functions.FirstDayofMonth(this.dCurrent);
	        	int      nFirstDayInCurrentMonth = this.CastDate2Column(dFirstDayOfCurrentMonth);
	        	nRow = (int) (Functions.Integer((this.dCurrent.Day + nFirstDayInCurrentMonth - 2 )/ 7) + 1 );

	        	return nRow;
	    	}
      	}
      	/// <summary>
      	/// Sets the date and shown month with no range check and always does a full repaint.
      	/// </summary>
      	public DateTime InitDate
      	{
	    	set
	    	{
	        	this.dCurrent = value;
	        	this.iYear = value.Year;
	        	this.iMonth = value.Month;
	        	this.Invalidate();
	        	this.Update();
	    	}
      	}
      	public wmDateRange DateRange
      	{
	    	get
	    	{
	        	wmDateRange oDate = this.oDateRange;
	        	return oDate;
	    	}
	    	set
	    	{
	        	this.oDateRange = value;
	        	// When a range is assigned, a current date outside it is moved to the range's Max; null
	        	// removes the range.
	        	if (value != null && (this.CurrentDate < this.oDateRange.Min || this.CurrentDate > this.oDateRange.Max))
	        	{
	            	this.CurrentDate = this.oDateRange.Max;
	        	}
	    	}
      	}
      	/// <summary>
      	/// Replaces the holiday list with the given list; entries have to be Days, since they are
      	/// cast on use. Nothing is repainted by this setter.
      	/// </summary>
      	public ArrayList Holiday
      	{
	    	set
	    	{
	        	this.ListHolidays = value;
	    	}
      	}
  	}
}
