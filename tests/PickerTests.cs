/*
 * Exercises the date, calculator, file, folder, search and timer fields and the Calendar control
 * by driving them the way Windows Forms would, then asserting on the text, value and date they end
 * up with. Each test builds or shows a form, pumps its messages, and reaches protected handlers
 * and private fields through the Ui helpers. Dialogs that a field opens modally are handled inside
 * Ui.Modal callbacks, which run while the opening call is still blocked. The tests share only the
 * culture and start-up set by Ui.Start and the Today value, and they are written to run one at a
 * time.
 */
namespace Tests
{
    using System;
    using System.Collections;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using solvoVia;
    using Xunit;

    /// <summary>The popups and screens: date, calculator, file, folder, search, timer and Calendar.</summary>
    public class PickerTests
    {
        /// <summary>
        /// Read once, when the class is first used, so every test compares against the same day.
        /// </summary>
        private static readonly DateTime Today = DateTime.Today;

        /// <summary>
        /// xUnit makes a new instance for each test, so the culture and start-up calls run before
        /// every test.
        /// </summary>
        public PickerTests()
        {
            Ui.Start();
        }

        /// <summary>
        /// Shows the calendar on a form of its own, sets its date only once it is shown, and pumps
        /// so it is laid out and painted; callers close it through FindForm.
        /// </summary>
        private static Calendar Shown(DateTime day)
        {
            var calendar = new Calendar { Size = new Size(227, 140) };
            Ui.Holding(calendar);
            calendar.InitDate = day;
            Ui.Pump();
            return calendar;
        }

        /// <summary>
        /// The button opens the calendar on today below the field; closing it leaves the empty
        /// mask, and a picked day lands both in the text and in Value and marks the field modified.
        /// </summary>
        [Fact]
        public void TestrightSLEMini_DateButtonOpensTheCalendarByTheFieldAndThePickedDayIsWrittenIn()
        {
            using (var form = new TestrightSLEMini.Form1())
            {
                form.Show();
                Ui.Pump();
                var date = Ui.Field<pbDateSLE>(form, "pbDateSLE1");
                var button = Ui.Field<SLEButton>(date, "oPB");
                var picked = new DateTime(Today.Year, Today.Month, 15);
                Ui.Modal<dlgPECalendar>(button.PerformClick, d =>
                {
                    Assert.Equal(Today, d.Calendar.CurrentDate);
                    Ui.Below(form.RectangleToScreen(date.Bounds), d);
                    d.Close();
                });
                // The calendar was closed without a pick, so the field still shows only its empty
                // date mask.
                Assert.Equal("  /  /    ", date.Text);
                Ui.Modal<dlgPECalendar>(button.PerformClick, d => Ui.Pick(d.Calendar, picked));
                Assert.Equal(picked.ToString("d"), date.Text);
                Assert.Equal(picked, (DateTime)date.Value);
                // A double-click on the text opens the same calendar, now on the day already in
                // the field rather than on today.
                Ui.Modal<dlgPECalendar>(() => Ui.Mouse(date, "OnMouseDoubleClick", new Point(5, 5), MouseButtons.Left, 2), d =>
                {
                    Assert.Equal(picked, d.Calendar.CurrentDate);
                    d.Close();
                });
                Assert.Equal(picked.ToString("d"), date.Text);
                Assert.True(date.Modified);
            }
        }

        /// <summary>
        /// This field has no button: the calendar comes from a double-click or the context menu,
        /// and only the Today menu item changes the text.
        /// </summary>
        [Fact]
        public void WindowsFormsApplication1_Form2_CalendarByDoubleClickOrMenuTodayFromTheMenuAndCloseShowsTheField()
        {
            using (var form = new WindowsFormsApplication1.Form2())
            {
                form.Show();
                Ui.Pump();
                var date = Ui.Field<dateSLE>(form, "dateSLE1");
                Assert.Null(Ui.Field<SLEButton>(date, "oPB"));
                Ui.Modal<dlgPECalendar>(() => Ui.Mouse(date, "OnMouseDoubleClick", new Point(5, 5), MouseButtons.Left, 2), d =>
                {
                    Assert.Equal(Today, d.Calendar.CurrentDate);
                    d.Close();
                });
                // Closing the calendar without a pick keeps the text the form gave the field, even
                // though that text is not a date.
                Assert.Equal("Robin", date.Text);
                Ui.Modal<dlgPECalendar>(Ui.Menu(date, rightSLEStrings.Calendar).PerformClick, d => d.Close());
                Assert.Equal("Robin", date.Text);
                Assert.False(date.Modified);
                Ui.Menu(date, rightSLEStrings.Today).PerformClick();
                Assert.Equal(Today.ToString("d"), date.Text);
                Assert.True(date.Modified);
                string shown = null;
                // button1 shows a message box, found as whatever modal form appears; its text is
                // read from the box's private field before closing it.
                Ui.Modal<Form>(Ui.Field<Button>(form, "button1").PerformClick, box =>
                {
                    shown = Ui.Field<string>(box, "msgbox_text");
                    box.Close();
                });
                Assert.Equal("DateSLE1:Text " + Today.ToString("d") + "\r\nDateSLE1:Value " + Today.ToString("d"), shown);
                // After the message box the form itself is expected to be closed and disposed.
                Assert.True(form.IsDisposed);
            }
        }

        /// <summary>
        /// A worked check of the grid position: 7 December 2012 is a Friday, so with Sunday first
        /// it falls in column 6; the month starts on a Saturday, column 7 of row 1, so the 7th is
        /// in row 2.
        /// </summary>
        [Fact]
        public void WindowsFormsApplication1_Form3_OpensOnTheDateItsDesignerGave()
        {
            using (var form = new WindowsFormsApplication1.Form3())
            {
                form.Show();
                Ui.Pump();
                var calendar = Ui.Field<Calendar>(form, "calendar1");
                Assert.Equal(new DateTime(2012, 12, 7), calendar.CurrentDate);
                Assert.Equal(6, calendar.CurrentColumnNumber);
                Assert.Equal(2, calendar.CurrentRowNumber);
            }
        }

        /// <summary>
        /// Keys are sent to OnKeyUp as Windows Forms would hand them over; each step starts from
        /// the date the previous one left.
        /// </summary>
        [Fact]
        public void Calendar_KeysMoveByDayWeekMonthAndToTheMonthsEnds()
        {
            Calendar calendar = Shown(new DateTime(2026, 12, 13));
            void Key(Keys key, DateTime expected)
            {
                Ui.Call(calendar, "OnKeyUp", new KeyEventArgs(key));
                Assert.Equal(expected, calendar.CurrentDate);
            }
            Key(Keys.Right, new DateTime(2026, 12, 14));
            Key(Keys.Left, new DateTime(2026, 12, 13));
            Key(Keys.Down, new DateTime(2026, 12, 20));
            Key(Keys.Up, new DateTime(2026, 12, 13));
            Key(Keys.PageDown, new DateTime(2027, 1, 13));
            Key(Keys.PageUp, new DateTime(2026, 12, 13));
            Key(Keys.End, new DateTime(2026, 12, 31));
            // End moved to the 31st; paging forward keeps the day where the month has it, then
            // gives 28 for February 2027, which has no 29th.
            Key(Keys.PageDown, new DateTime(2027, 1, 31));
            Key(Keys.PageDown, new DateTime(2027, 2, 28));
            Key(Keys.Home, new DateTime(2027, 2, 1));
            calendar.FindForm().Close();
        }

        /// <summary>
        /// Counts OnPaint calls so a test can tell whether setting a date caused the grid to be
        /// redrawn.
        /// </summary>
        private class PaintCounting : Calendar
        {
            public int Paints;

            protected override void OnPaint(PaintEventArgs e)
            {
                Paints++;
                base.OnPaint(e);
            }
        }

        [Fact]
        public void Calendar_ADateSetInAMonthNotShownRedrawsTheGrid()
        {
            var calendar = new PaintCounting { Size = new Size(227, 140) };
            using (Ui.Holding(calendar))
            {
                // Paged, then arrowed, from December into January: a date then set in January of the
                // old year, or in the old December, lies outside the grid shown.
                foreach (Keys key in new[] { Keys.PageDown, Keys.Down })
                {
                    // InitDate resets the start to 27 December for each key, so each pass starts
                    // from the same place.
                    calendar.InitDate = new DateTime(2026, 12, 27);
                    Ui.Call(calendar, "OnKeyUp", new KeyEventArgs(key));
                    Ui.Pump();
                    // Paints counted after the key has been handled and pumped, so only the
                    // repaint caused by the new date is measured.
                    int before = calendar.Paints;
                    // After Down the grid shows January 2027 and 20 December is behind it; after
                    // PageDown 10 January 2026 is a year earlier than the grid shown.
                    calendar.CurrentDate = key == Keys.Down ? new DateTime(2026, 12, 20) : new DateTime(2026, 1, 10);
                    Ui.Pump();
                    Assert.True(calendar.Paints > before, key.ToString());
                }
            }
        }

        /// <summary>
        /// Clicks in the header: near the left edge goes back a month, near liRight goes forward
        /// one; a click on the year opens an editor holding the year.
        /// </summary>
        [Fact]
        public void Calendar_HeaderArrowsChangeMonthAndTheYearBoxCommitsOnEnterOrTab()
        {
            Calendar calendar = Shown(new DateTime(2026, 12, 13));
            Ui.Mouse(calendar, "OnMouseUp", new Point(5, 10));
            Assert.Equal(new DateTime(2026, 11, 13), calendar.CurrentDate);
            Ui.Mouse(calendar, "OnMouseUp", new Point(Ui.Field<int>(calendar, "liRight") - 5, 10));
            Assert.Equal(new DateTime(2026, 12, 13), calendar.CurrentDate);

            var year = Ui.Field<global::rightSLE.Internal.winRect>(calendar, "YearRect");
            Ui.Mouse(calendar, "OnMouseUp", new Point((year.Left + year.Right) / 2, (year.Top + year.Bottom) / 2));
            Assert.Equal(2026, calendar.oYearSle.Value);
            calendar.oYearSle.Value = 2030;
            // Enter in the year editor commits the year, keeping month and day, and removes the
            // editor, so oYearSle is null afterwards.
            Ui.Call(calendar.oYearSle, "OnKeyPress", new KeyPressEventArgs('\r'));
            Assert.Equal(new DateTime(2030, 12, 13), calendar.CurrentDate);
            Assert.Null(calendar.oYearSle);
            // EditYear opens the editor again so that committing with Tab can be checked the same
            // way.
            calendar.EditYear();
            calendar.oYearSle.Value = 2028;
            Ui.Call(calendar.oYearSle, "ProcessTabKey", true);
            Assert.Equal(new DateTime(2028, 12, 13), calendar.CurrentDate);
            calendar.FindForm().Close();
        }

        /// <summary>
        /// Picking from the month menu keeps the day, and from the 31st a month that is too short
        /// gives its last day.
        /// </summary>
        [Fact]
        public void Calendar_MonthNameOpensAMenuOfMonths()
        {
            Calendar calendar = Shown(new DateTime(2026, 12, 13));
            var month = Ui.Field<global::rightSLE.Internal.winRect>(calendar, "MonthRect");
            // The menu lists the months below the name, one 19-pixel item each: March is the third.
            Point march = calendar.PointToScreen(new Point(month.Left + 20, month.Bottom + 3 + 19 * 2 + 9));
            // The click comes from another thread after a pause, so it arrives while the UI thread
            // is still inside the OnMouseUp call that shows the menu.
            var user = new System.Threading.Thread(() =>
            {
                System.Threading.Thread.Sleep(700);
                System.Diagnostics.Process.Start("xdotool", $"mousemove {march.X} {march.Y} click 1").WaitForExit();
            });
            user.Start();
            Ui.Mouse(calendar, "OnMouseUp", new Point(month.Left + 5, (month.Top + month.Bottom) / 2));
            user.Join();
            Ui.Pump();
            Assert.Equal(new DateTime(2026, 3, 13), calendar.CurrentDate);
            // From the 31st, a shorter month gives its last day.
            calendar.InitDate = new DateTime(2026, 3, 31);
            // A menu of its own is enough here: its second item, February, is handed straight to
            // MonthMenuClick with no menu shown.
            var months = new ContextMenu(new[] { new MenuItem("January"), new MenuItem("February") });
            calendar.MonthMenuClick(months.MenuItems[1], EventArgs.Empty);
            Assert.Equal(new DateTime(2026, 2, 28), calendar.CurrentDate);
            calendar.FindForm().Close();
        }

        /// <summary>
        /// A holiday is given as date text, a name and a colour as comma-separated red, green and
        /// blue values.
        /// </summary>
        [Fact]
        public void Calendar_HolidaysAreFilledInTheirColourWithTheirTooltip()
        {
            Calendar calendar = Shown(new DateTime(2026, 12, 13));
            var christmas = new DateTime(2026, 12, 25);
            calendar.Holiday = new ArrayList { new Days("12/25/2026", "Christmas", "255, 0, 0") };
            var picture = new Bitmap(calendar.Width, calendar.Height);
            // Draws the control into a bitmap so that pixel colours can be read without taking the
            // screen.
            calendar.DrawToBitmap(picture, new Rectangle(Point.Empty, calendar.Size));
            Point cell = Ui.Cell(calendar, christmas);
            // The point 10 pixels left of the cell's centre and 5 below it must be red for the
            // 25th and not red for the 26th, so the fill belongs to the holiday alone.
            Assert.Equal(Color.FromArgb(255, 0, 0).ToArgb(), picture.GetPixel(cell.X - 10, cell.Y + 5).ToArgb());
            Assert.NotEqual(Color.FromArgb(255, 0, 0).ToArgb(), picture.GetPixel(Ui.Cell(calendar, christmas.AddDays(1)).X - 10, cell.Y + 5).ToArgb());
            var tip = Ui.Field<ToolTip>(calendar, "oToolTip");
            // Hovering over the holiday sets the tooltip to its name; hovering over the 24th
            // leaves it empty.
            Ui.Mouse(calendar, "OnMouseMove", cell, MouseButtons.None, 0);
            Assert.Equal("Christmas", tip.GetToolTip(calendar));
            Ui.Mouse(calendar, "OnMouseMove", Ui.Cell(calendar, christmas.AddDays(-1)), MouseButtons.None, 0);
            Assert.Equal("", tip.GetToolTip(calendar));
            calendar.FindForm().Close();
        }

        /// <summary>
        /// With a range of 10 to 20 December, moves that leave it are refused and the 13th stays;
        /// the range ends are inclusive, so Down to the 20th is accepted.
        /// </summary>
        [Fact]
        public void Calendar_DateRangeRefusesDaysOutsideItAndNullRemovesIt()
        {
            Calendar calendar = Shown(new DateTime(2026, 12, 13));
            calendar.DateRange = new wmDateRange("12/10/2026", "12/20/2026");
            // Up would give 6 December, PageDown 13 January, and the click 25 December: all
            // outside, so none of them moves the date.
            Ui.Call(calendar, "OnKeyUp", new KeyEventArgs(Keys.Up));
            Assert.Equal(new DateTime(2026, 12, 13), calendar.CurrentDate);
            Ui.Call(calendar, "OnKeyUp", new KeyEventArgs(Keys.PageDown));
            Assert.Equal(new DateTime(2026, 12, 13), calendar.CurrentDate);
            Ui.Mouse(calendar, "OnMouseUp", Ui.Cell(calendar, new DateTime(2026, 12, 25)));
            Assert.Equal(new DateTime(2026, 12, 13), calendar.CurrentDate);
            Ui.Call(calendar, "OnKeyUp", new KeyEventArgs(Keys.Down));
            Assert.Equal(new DateTime(2026, 12, 20), calendar.CurrentDate);
            calendar.DateRange = null;
            // With no range, Down from the 20th reaches the 27th freely.
            Ui.Call(calendar, "OnKeyUp", new KeyEventArgs(Keys.Down));
            Assert.Equal(new DateTime(2026, 12, 27), calendar.CurrentDate);
            // A new range that excludes the current date, 27 December, moves the date; the test
            // expects the range's last day.
            calendar.DateRange = new wmDateRange(new DateTime(2027, 1, 1), new DateTime(2027, 1, 10));
            Assert.Equal(new DateTime(2027, 1, 10), calendar.CurrentDate);
            calendar.FindForm().Close();
        }

        /// <summary>
        /// The calendar dialog looks up methods of these names on the form that owns the field;
        /// this form records what it is called with.
        /// </summary>
        public class OwnerForm : Form
        {
            public DateTime? Month;
            public DateTime? Day;
            public DateTime? RightClicked;
            /// <summary>
            /// FirstDayoftheWeek on the field is expected to reach the calendar as its
            /// FirstDayOfWeek.
            /// </summary>
            public dateSLE Date = new dateSLE { Text = "12/13/2026", FirstDayoftheWeek = 2 };

            public OwnerForm()
            {
                Controls.Add(Date);
            }

            /// <summary>
            /// Called when the shown month changes; whatever list it returns is taken as that
            /// month's holidays, here one named day on the 20th.
            /// </summary>
            public ArrayList onMonthYearMove(DateTime month)
            {
                Month = month;
                return new ArrayList { new Days(new DateTime(month.Year, month.Month, 20), "Party") };
            }

            /// <summary>
            /// Returning null must still let the calendar work, with no holidays added by this
            /// call.
            /// </summary>
            public ArrayList onDayMove(DateTime day)
            {
                Day = day;
                return null;
            }

            public void onHolidayDateRightClick(dlgPECalendar dialog, DateTime day) => RightClicked = day;
        }

        /// <summary>
        /// The owner's methods are expected to have run for 13 December by the time the dialog is
        /// up, and its holiday on the 20th to be marked.
        /// </summary>
        [Fact]
        public void DateField_CalendarCallsTheOwnersMethodsAndTakesItsHolidaysAndFirstWeekday()
        {
            using (var owner = new OwnerForm())
            {
                owner.Show();
                Ui.Pump();
                Ui.Modal<dlgPECalendar>(owner.Date.HandleButton, d =>
                {
                    // Refresh forces a paint, and the pump lets it finish before anything is
                    // checked.
                    d.Calendar.Refresh();
                    Ui.Pump();
                    Assert.Equal(2u, d.Calendar.FirstDayOfWeek);
                    Assert.Equal(new DateTime(2026, 12, 13), owner.Month);
                    Assert.Equal(new DateTime(2026, 12, 13), owner.Day);
                    var party = new DateTime(2026, 12, 20);
                    Assert.True(d.Calendar.isInHoliday(party) >= 0);
                    // The pointer is moved over the day first, then the right button goes down
                    // there, which should call onHolidayDateRightClick with that day.
                    Ui.Mouse(d.Calendar, "OnMouseMove", Ui.Cell(d.Calendar, party), MouseButtons.None, 0);
                    Ui.Mouse(d.Calendar, "OnMouseDown", Ui.Cell(d.Calendar, party), MouseButtons.Right);
                    Assert.Equal(party, owner.RightClicked);
                    d.Close();
                });
            }
        }

        /// <summary>
        /// The calculator opens below the field with the value formatted by the picture; Save
        /// writes the result back and Quit leaves the field as it was.
        /// </summary>
        [Fact]
        public void CalcField_OpensTheCalculatorWithItsNumberAndSaveWritesTheResultQuitLeavesIt()
        {
            var field = new pbCalcSLE { Type = SLEType.Numeric, Picture = "999.99", Size = new Size(100, 20) };
            using (Form form = Ui.Holding(field))
            {
                field.Value = 12;
                Ui.Modal<dlgPopupCalc>(Ui.Field<SLEButton>(field, "oPB").PerformClick, d =>
                {
                    Ui.Below(form.RectangleToScreen(field.Bounds), d);
                    Assert.Equal("12.00", Ui.Field<TextBox>(d, "txtCalcSLE").Text);
                    // A worked result: +/- turns 12 into -12, then plus 3 and equals gives -9,
                    // shown as "-9.".
                    foreach (string key in new[] { "BPlusMinus", "BPlus", "B3", "BEquals" })
                    {
                        Ui.Field<Button>(d, key).PerformClick();
                    }
                    Assert.Equal("-9.", Ui.Field<TextBox>(d, "txtCalcSLE").Text);
                    Ui.Field<Button>(d, "SaveExitButton").PerformClick();
                });
                // The picture 999.99 writes -9 back as " -9.00", with a leading space.
                Assert.Equal(" -9.00", field.Text);
                Assert.Equal(-9.0, (double)field.Value);
                // The 7 typed here is dropped, because Quit closes without writing.
                Ui.Modal<dlgPopupCalc>(() => Ui.Mouse(field, "OnMouseDoubleClick", new Point(5, 5), MouseButtons.Left, 2), d =>
                {
                    Ui.Field<Button>(d, "B7").PerformClick();
                    Ui.Field<Button>(d, "QuitButton").PerformClick();
                });
                Assert.Equal(" -9.00", field.Text);
                // The context menu opens the same calculator, which is closed with Quit.
                Ui.Modal<dlgPopupCalc>(Ui.Menu(field, rightSLEStrings.Calculator).PerformClick, d => Ui.Field<Button>(d, "QuitButton").PerformClick());
            }
        }

        /// <summary>
        /// Each Run clears the calculator, then for each pair sets the display text and applies the
        /// operator after it, returning what the display shows.
        /// </summary>
        [Fact]
        public void Calculator_MemoryPercentRootInversePowerAndDivideByZero()
        {
            var calc = new Calculator();
            string Run(params string[] steps)
            {
                calc.BClear();
                for (int i = 0; i < steps.Length; i += 2)
                {
                    calc.Text = steps[i];
                    calc.DoOperation(steps[i + 1]);
                }
                return calc.Text;
            }
            Assert.Equal("3.", Run("9", "S"));
            Assert.Equal("0.25", Run("4", "I"));
            Assert.Equal("1024.", Run("2", "^", "10", "="));
            Assert.Equal("220.", Run("200", "+", "10", "%"));
            Assert.Equal("50.", Run("200", "%", "25", "="));
            // Dividing by zero shows Error; C alone does not leave that state, only initcalc does.
            Assert.Equal("Error", Run("5", "/", "0", "="));
            calc.DoOperation("C");
            Assert.Equal("Error", calc.Text);
            calc.initcalc();
            Assert.Equal("7.", Run("3", "+", "4", "="));
            // A second equals repeats the last operation: 2 + 3 = gives 5, then 5 with + 3 again
            // gives 8.
            Assert.Equal("8.", Run("2", "+", "3", "=", "5.", "="));
            calc.BClear();
            calc.Text = "5";
            calc.DoOperation("+");
            // Adding to memory between the operator and the operand must not disturb the pending
            // addition, so 5 + 3 still gives 8.
            calc.BMemPlus("3");
            calc.Text = "3";
            calc.DoOperation("=");
            Assert.Equal("8.", calc.Text);
            calc.BMemClear();

            calc.BMemPlus("5");
            calc.BMemPlus("3");
            // MemoryText pads the number after the "M=" label; Memory holds the plain value: 5 + 3
            // = 8, times 2 = 16, less 16 = 0.
            Assert.Equal("M=          8.", calc.MemoryText);
            calc.BMemTimes("2");
            Assert.Equal(16, calc.Memory);
            calc.BMemMinus("16");
            Assert.Equal(0, calc.Memory);
            calc.BMemPlus("2.5");
            // The recalled value comes back padded, hence the Trim before comparing.
            Assert.Equal("2.5", calc.BMemRecall().Trim());
            calc.BMemClear();
            Assert.Equal(0, calc.Memory);
        }

        /// <summary>
        /// On this runtime a file dialog appears as a modal form whose owner field holds the dialog
        /// object, so the settings are read from it and the file name is typed into its combo box.
        /// </summary>
        [Fact]
        public void FileFields_OpenOrSaveDialogsWithTheirSettingsAndTheChosenPathLandsInTheField()
        {
            // A folder of its own: Mono's file dialogs can hang listing a crowded temp folder.
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "rightSLE-files")).FullName;
            string chosen = Path.Combine(folder, "rightSLE-chosen.txt");
            // The file is created first because an open dialog by default accepts only a file that
            // exists.
            File.WriteAllText(chosen, "");
            var open = new pbFileSLE { Title = "Pick one", Filter = "Text (*.txt)|*.txt", InitialDirectory = folder, Size = new Size(100, 20) };
            using (Ui.Holding(open))
            {
                Ui.Modal<Form>(Ui.Field<SLEButton>(open, "oPB").PerformClick, d =>
                {
                    var dialog = Ui.Field<OpenFileDialog>(d, "owner");
                    Assert.Equal("Pick one", dialog.Title);
                    Assert.Equal("Text (*.txt)|*.txt", dialog.Filter);
                    Assert.Equal(folder, dialog.InitialDirectory);
                    // Settle lets the dialog finish filling itself before the name is typed, so
                    // the typed name is not overwritten.
                    Ui.Settle();
                    Ui.Field<ComboBox>(dialog, "fileNameComboBox").Text = chosen;
                    Ui.Field<Button>(dialog, "openSaveButton").PerformClick();
                });
                Assert.Equal(chosen, open.Text);
            }
            // This field has no button and is opened by a double-click; a save dialog accepts a
            // file that does not exist yet.
            var save = new FileSLE { DialogType = FileType.SaveDialog };
            using (Ui.Holding(save))
            {
                string target = Path.Combine(folder, "rightSLE-saved.txt");
                Ui.Modal<Form>(() => Ui.Mouse(save, "OnMouseDoubleClick", new Point(5, 5), MouseButtons.Left, 2), d =>
                {
                    var dialog = Ui.Field<SaveFileDialog>(d, "owner");
                    Ui.Settle();
                    Ui.Field<ComboBox>(dialog, "fileNameComboBox").Text = target;
                    Ui.Field<Button>(dialog, "openSaveButton").PerformClick();
                });
                Assert.Equal(target, save.Text);
            }
        }

        [Fact]
        public void FolderField_FolderDialogPutsTheChosenFolderInTheField()
        {
            // The temp path ends in a separator; the field is expected to hold the folder without
            // one.
            string folder = Path.GetTempPath().TrimEnd('/');
            var field = new pbFolderSLE { Title = "Where", Size = new Size(100, 20) };
            using (Ui.Holding(field))
            {
                Ui.Modal<Form>(Ui.Field<SLEButton>(field, "oPB").PerformClick, d =>
                {
                    var dialog = Ui.Field<FolderBrowserDialog>(d, "owner");
                    Assert.Equal("Where", dialog.Description);
                    Ui.Settle();
                    // Settle before and after setting the path gives the dialog time to react
                    // before OK is pressed.
                    dialog.SelectedPath = folder;
                    Ui.Settle();
                    Ui.Field<Button>(dialog, "okButton").PerformClick();
                });
                Assert.Equal(folder, field.Text);
            }
        }

        /// <summary>
        /// Text_ is used because Form already has a Text property; the fields record what the
        /// search field passes to the owner.
        /// </summary>
        public class SearchingForm : Form
        {
            public object Field;
            public string Text_;
            public string Found;

            public void sleSearch(SearchSLE field, string text)
            {
                Field = field;
                Text_ = text;
            }

            public void Lookup(SearchSLE field, string text) => Found = text;
        }

        [Fact]
        public void SearchField_CallsItsOwnersSearchMethodWithItselfAndItsText()
        {
            using (var owner = new SearchingForm())
            {
                var field = new SearchSLE { Text = "smith" };
                owner.Controls.Add(field);
                // By default a double-click calls the owner's sleSearch with the field itself and
                // its text.
                Ui.Mouse(field, "OnMouseDoubleClick", new Point(5, 5), MouseButtons.Left, 2);
                Assert.Same(field, owner.Field);
                Assert.Equal("smith", owner.Text_);
                // SearchMethod names another owner method; "lookup" is expected to reach Lookup
                // despite the different case.
                field.SearchMethod = "lookup";
                field.HandleButton();
                Assert.Equal("smith", owner.Found);
            }
        }

        /// <summary>
        /// Style 0 shows the time of day; the other styles show elapsed time, kept across Stop and
        /// Start.
        /// </summary>
        [Fact]
        public void TimerField_ShowsTheClockElapsedSecondsOrMinutesAndStopBanksTheTime()
        {
            var field = new timerSLE { Style = 0 };
            field.sleTimer();
            Assert.Matches(@"^\d\d:\d\d:\d\d$", field.Text);
            field.Style = 1;
            field.Interval = 100;
            field.Start();
            // With a 100 ms interval, 1.2 seconds of running shows one whole elapsed second as
            // "1".
            System.Threading.Thread.Sleep(1200);
            Ui.Pump();
            Assert.Equal("1", field.Text);
            field.Stop();
            // Starting again after Stop keeps the second already counted, so the text is still
            // "1".
            field.Start();
            field.sleTimer();
            Assert.Equal("1", field.Text);
            field.Style = 2;
            field.sleTimer();
            Assert.Equal("0", field.Text);
            field.Style = 3;
            field.sleTimer();
            // In style 2 one second is 0 whole minutes; style 3 shows minutes to two places, so
            // one second, 0.0167 minutes, becomes "0.02".
            Assert.Equal("0.02", field.Text);
            field.Stop();
        }
    }
}
