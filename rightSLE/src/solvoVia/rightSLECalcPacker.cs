/*
 * Field controls built on rightSLE that open a popup calculator or calendar from a left
 * double-click, a context-menu item or a HandleButton override, with "pb" variants that also
 * assign an image. dateSLE keeps the calendar settings: mode, holidays, date range and first
 * weekday. dlgPECalendar reads those settings when it is built with an owner. It also probes that
 * owner by reflection for onDayMove, onMonthYearMove and onHolidayDateRightClick, then forwards
 * calendar events to whichever of them exist through RunDynamicMethod. The chosen date returns to
 * the control through dSelected, which ShowCalendar reads after the dialog closes.
 */
namespace solvoVia
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Runtime.InteropServices;
	using VulcanRTFuncs;
	using System.Windows.Forms;
	[StructLayout(LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]public class calcSLE : rightSLE
	{
		/// <summary>
		/// The double-click and the added menu item both end in HandleButton, which opens the
		/// calculator.
		/// </summary>
		public calcSLE()
		{
			this.MouseDoubleClick += new MouseEventHandler(HandleMouseDoubleClick);
			this.ContextMenu.MenuItems.Add(rightSLEStrings.Calculator, new EventHandler(calcSLEMenuClick));
		}
		public void calcSLEMenuClick(object o,System.EventArgs e)
		{
			try
			{
				// A sender that isn't a MenuItem throws on the cast, and the empty catch ignores
				// it.
				var oItem = (MenuItem) o;
				var cText = (oItem.Text).ToUpper();
				if (cText == (rightSLEStrings.Calculator).ToUpper())
				{
					this.HandleButton();
				}
			}
			catch
			{
			}
		}
		public override void HandleButton()
		{
			this.showCalcDialog();
		}
		public void showCalcDialog()
		{
			dlgPopupCalc oDialog;
			var cString = "";
			if (oEditString != null)
			{
				cString = VulcanRTFuncs.Functions.Str(VulcanRTFuncs.Functions.Unformat(this.Text, oEditString.Picture, "N"));
			}
			else
			{
				cString = this.Text;
			}
			// ShowDialog blocks until the dialog closes, and the dialog is disposed at the end
			// because a form shown this way isn't disposed on close.
			oDialog = new dlgPopupCalc(this.Owner, this);
			this.SetOrigin(oDialog);
			oDialog.ShowDialog();
			this.Focus();
			// An empty value leaves the text and Modified untouched.
			if (VulcanRTFuncs.Functions.Empty(oDialog.Value) == false)
			{
				if (oEditString != null)
				{
					cString = oDialog.Value;
					oEditString.Text = cString;
					// With an edit string, the value goes through it and the caret moves to its
					// decimal position.
					__CurPos = oEditString.DecimalPos;
				}
				else
				{
					cString = oDialog.Value;
					this.Text = cString;
				}
				this.Modified = true;
			}
			oDialog.Dispose();
		}
		public void HandleMouseDoubleClick(object o,System.Windows.Forms.MouseEventArgs e)
		{
			switch (e.Button)
			{
				case MouseButtons.Left:
					this.HandleButton();
					break;
			} // switch
		}
	}
	[StructLayout(LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]public class pbCalcSLE : calcSLE
	{
		public pbCalcSLE()
		{
			this.AssignImage("rsle_CALCUP");
		}
	}
	[StructLayout(LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]public class dateSLE : rightSLE
	{
		public dateSLE()
		{
			this.MouseDoubleClick += new MouseEventHandler(HandleMouseDoubleClick);
			// Both items share one handler, which tells them apart by their upper-cased text.
			this.ContextMenu.MenuItems.Add(rightSLEStrings.Today, new EventHandler(dateSLEMenuClick));
			this.ContextMenu.MenuItems.Add(rightSLEStrings.Calendar, new EventHandler(dateSLEMenuClick));
		}
		public void dateSLEMenuClick(object o,System.EventArgs e)
		{
			try
			{
				var oItem = (MenuItem) o;
				var cText = (oItem.Text).ToUpper();
				if (cText == (rightSLEStrings.Today).ToUpper())
				{
					if (oEditString != null)
					{
						// "d" is the current culture's short date pattern; the text goes through
						// the edit string when there is one.
						oEditString.Text = System.DateTime.Today.ToString("d");
					}
					else
					{
						this.Text = System.DateTime.Today.ToString("d");
					}
					this.Modified = true;
				}
				else if (cText == (rightSLEStrings.Calendar).ToUpper())
				{
					this.HandleButton();
				}
			}
			catch
			{
			}
		}
		/// <summary>
		/// Auto defers to the static default; EffectiveCalendarMode resolves which mode applies.
		/// </summary>
		public CalendarDoubleClickBehavior CalendarMode
		{
			get
			{
				return CalendarModeHandling;
			}
			set
			{
				CalendarModeHandling = value;
			}
		}
		protected bool lAlignCalendarLeft;
		private static CalendarDoubleClickBehavior DefaultCalendarDoublClickHandling = CalendarDoubleClickBehavior.Calendar;
		private CalendarDoubleClickBehavior CalendarModeHandling;
		protected System.Collections.ArrayList aCalendarHoliday;
		protected wmDateRange oDateRange;
		protected uint nFirstDayOfTheWeek;
		protected override void OnParentChanged(System.EventArgs e)
		{
			base.OnParentChanged(e);
		}
		public override void HandleButton()
		{
			this.ShowCalendar();
		}
		public void HandleMouseDoubleClick(object o,System.Windows.Forms.MouseEventArgs e)
		{
			switch (e.Button)
			{
				case MouseButtons.Left:
					this.HandleButton();
					break;
			} // switch
		}
		public virtual void ShowCalendar()
		{
			try
			{
				// In Today mode with oPB set, today's date is written and the throw is caught by
				// this method's own catch, so the method ends without opening the dialog.
				if (oPB != null && this.EffectiveCalendarMode == CalendarDoubleClickBehavior.Today)
				{
					this.Text = System.DateTime.Today.ToString("d");
					this.Modified = true;
					throw new Vulcan.Internal.VulcanWrappedException((object)0u);
				}
				dlgPECalendar oDialog;
				var oldText = this.Text;
				var oldModified = this.Modified;
				System.DateTime dValue = System.DateTime.MinValue;
				// Text that doesn't parse is replaced by today's date before the dialog's setup
				// converts it.
				bool validDate = System.DateTime.TryParse(Text, out dValue);
				if (validDate == false)
				{
					this.Text = System.DateTime.Today.ToString("d");
					this.Modified = true;
				}
				oDialog = new dlgPECalendar(this.Owner, this);

				this.SetOrigin(oDialog);
				oDialog.ShowDialog();
				// dSelected stays MinValue unless DateSelected was called, so either test means
				// nothing was chosen.
				if (VulcanRTFuncs.Functions.Empty(oDialog.dSelected) == false && oDialog.dSelected != System.DateTime.MinValue)
				{
					this.Text = oDialog.dSelected.ToString("d");
					// Modified becomes true only when the first character sorts after a space;
					// empty text throws on Substring and is swallowed below.
					if (String.Compare(this.Text.Substring(0, 1), " ") > 0)
					{
						this.Modified = true;
					}
					else
					{
						this.Modified = false;
					}
				}
				else if (this.Modified)
				{
					this.Text = oldText;
					this.Modified = oldModified;
				}
				oDialog.Dispose();
				this.Focus();
			}
			catch
			{
			}
		}
		public bool AlignCalendarLeft
		{
			get
			{
				return lAlignCalendarLeft;
			}
			set
			{
				lAlignCalendarLeft = value;
			}
		}
		[Browsable(false)]
		public CalendarDoubleClickBehavior EffectiveCalendarMode
		{
			get
			{
				CalendarDoubleClickBehavior uResult = 0;
				// DefaultCalendarMode never stores Auto, so this property never returns Auto.
				if (CalendarModeHandling == CalendarDoubleClickBehavior.Auto)
				{
					uResult = DefaultCalendarDoublClickHandling;
				}
				else
				{
					uResult = CalendarModeHandling;
				}
				return uResult;
			}
		}
		public static CalendarDoubleClickBehavior DefaultCalendarMode
		{
			get
			{
				return DefaultCalendarDoublClickHandling;
			}
			set
			{
				if (value == CalendarDoubleClickBehavior.Auto)
				{
					// Storing Auto as the default would leave Auto fields with nothing to resolve
					// to.
					value = CalendarDoubleClickBehavior.Calendar;
				}
				DefaultCalendarDoublClickHandling = value;
			}
		}
		[Browsable(false)]
		public System.Collections.ArrayList Holiday
		{
			get
			{
				return aCalendarHoliday;
			}
			set
			{
				aCalendarHoliday = value;
			}
		}
		[Browsable(false)]
		public wmDateRange DateRange
		{
			get
			{
				return oDateRange;
			}
			set
			{
				oDateRange = value;
			}
		}
		[Browsable(false)]
		public uint FirstDayoftheWeek
		{
			get
			{
				return nFirstDayOfTheWeek;
			}
			set
			{
				nFirstDayOfTheWeek = value;
			}
		}
	}
	[StructLayout(LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]public class pbDateSLE : dateSLE
	{
		public pbDateSLE()
		{
			// The image is assigned only at run time, not in the designer.
			if (this.DesignMode == false)
			{
				this.AssignImage("rsle_CALUP");
			}
			if (this.oEditString == null)
			{
				// Without an edit string, the control gets the "DateFS" field spec and marks it as
				// added by the class.
				this.lFSAddedByClass = true;
				this._FieldSpec = "DateFS";
			}
		}
	}
	[StructLayout(LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]public class dlgPECalendar : _dlgPECalendar
	{
		public dlgPECalendar()
		{
			oDateSLE = new dateSLE();
		}
		/// <summary>
		/// Only this constructor calls SetupDlg, so the other two start with no owner callbacks and
		/// no settings taken from a control.
		/// </summary>
		public dlgPECalendar(object oOwningForm,dateSLE oDate)
		{
			oDateSLE = oDate;
			this.oOwner = oOwningForm;
			this.SetupDlg();
		}
		public dlgPECalendar(dateSLE oDate)
		{
			this.oDateSLE = oDate;
		}
		/// <summary>
		/// These flags are set only by SetupDlg; each one enables forwarding of one event to the
		/// owner.
		/// </summary>
		protected bool lDayCallback;
		protected bool lHolidayRightclick;
		protected bool lMonthCallback;
		public System.DateTime dSelected;
		protected object oOwner;
		public dateSLE oDateSLE;
		public void onDayMove(System.DateTime dNewDate)
		{
			try
			{
				if (this.lDayCallback)
				{
					System.Collections.ArrayList aHoliday = null;
					object[] aArgs = {dNewDate};
					aHoliday = (System.Collections.ArrayList) global::rightSLE.Functions.RunDynamicMethod(oOwner,"onDayMove",aArgs);
					// A null result, as from a method that returns nothing, leaves the holidays.
					if (aHoliday != null && aHoliday.Count > 0)
					{
						oCalendar.Holiday = aHoliday;
					}
				}
			}
			catch (System.Exception e)
			{
				MessageBox.Show(e.Message);
			}
		}
		public void SetupDlg()
		{
			try
			{
				// Text that won't convert throws, which is shown in a message box; that skips the
				// rest, so the callback flags stay false.
				var dInit = Convert.ToDateTime(oDateSLE.Text);
				// Text that converts to the same value as a __VODate built from 0 starts the
				// calendar at today.
				if (dInit == (System.DateTime)new Vulcan.__VODate(0L))
				{
					dInit = System.DateTime.Today;
				}
				var pPoint = oDateSLE.Location;
				var pSize = oDateSLE.Size;
				var lAlignLeft = oDateSLE.AlignCalendarLeft;
				if (lAlignLeft == false)
				{
					pPoint.X = pPoint.X + pSize.Width;
				}
				oCalendar.InitDate = dInit;
				oCalendar.FirstDayOfWeek = oDateSLE.FirstDayoftheWeek;
				// The range and holidays are copied only when present, and an empty holiday list
				// leaves the calendar's own list.
				if (VulcanRTFuncs.Functions.IsAccess(oDateSLE, "DATERANGE") && oDateSLE.DateRange != null)
				{
					oCalendar.DateRange = oDateSLE.DateRange;
				}
				if (VulcanRTFuncs.Functions.IsAccess(oDateSLE, "HOLIDAY") && oDateSLE.Holiday != null && oDateSLE.Holiday.Count > 0)
				{
					oCalendar.Holiday = oDateSLE.Holiday;
				}
				// Each flag is set when the owner has a public instance method of that name; a
				// null owner sets none.
				if (global::rightSLE.Functions.CheckMethod(oOwner,"onMonthYearMove"))
				{
					lMonthCallback = true;
				}
				if (global::rightSLE.Functions.CheckMethod(oOwner,"onHolidayDateRightClick"))
				{
					lHolidayRightclick = true;
				}
				if (global::rightSLE.Functions.CheckMethod(oOwner,"onDayMove"))
				{
					lDayCallback = true;
				}
			}
			catch (System.Exception e)
			{
				MessageBox.Show(e.Message);
			}
		}
		public Calendar Calendar
		{
			get
			{
				return oCalendar;
			}
		}
		public void onMonthYearMove(System.DateTime dNewDate)
		{
			try
			{
				if (this.lMonthCallback)
				{
					System.Collections.ArrayList aHoliday = null;
					object[] aArgs = {dNewDate};
					// The owner's method takes one date and must return an ArrayList; any other
					// result throws on the cast and is shown, and an empty list leaves the
					// holidays.
					aHoliday = (System.Collections.ArrayList) global::rightSLE.Functions.RunDynamicMethod(oOwner,"onMonthYearMove",aArgs);
					if (aHoliday != null)
					{
						if (aHoliday.Count > 0)
						{
							oCalendar.Holiday = aHoliday;
						}
					}
				}
			}
			catch (System.Exception e)
			{
				MessageBox.Show(e.Message);
			}
		}
		public void DateSelected(System.DateTime dDate)
		{
			// ShowCalendar reads this field after the dialog closes.
			this.dSelected = dDate;
		}
		public void onHolidayDateRightClick(System.DateTime dMouseDate)
		{
			try
			{
				if (this.lHolidayRightclick)
				{
					// The dialog itself goes first, so the owner's method must take two parameters
					// to pass the count check; its result is ignored.
					object[] aArgs = {this, dMouseDate};
					global::rightSLE.Functions.RunDynamicMethod(this.oOwner,"onHolidayDateRightClick",aArgs);
				}
			}
			catch (System.Exception e)
			{
				MessageBox.Show(e.Message);
			}
		}
	}
}
