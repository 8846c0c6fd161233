/*
 * Drives the entry fields as a user would: forms from the sample programs are shown and pumped,
 * keys go through the Ui helpers, and the asserts read Text, Value, selection and the form's
 * ActiveControl. The key and overwrite defaults on SLE are static, so a setting made in one test
 * holds for fields made later in the process. One test runs the sample program as its own process
 * and sends it real keys through the desktop.
 */
namespace Tests
{
    using System;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using solvoVia;
    using Xunit;

    /// <summary>The entry field: masked typing, field specs, values, key settings, focus and its button.</summary>
    public class FieldTests
    {
        public FieldTests()
        {
            Ui.Start();
        }

        [Fact]
        public void TestrightSLEMini_PhoneFieldTypesThroughItsMaskAndRefusesLetters()
        {
            using (var form = new TestrightSLEMini.Form1())
            {
                form.Show();
                Ui.Pump();
                // The empty mask shows its literals with spaces in the digit places.
                var phone = Ui.Field<rightSLE>(form, "rightSLE1");
                Assert.Equal("(   )    -    ", phone.Text);
                phone.Focus();
                Ui.Pump();
                // The letters are refused and the ten digits fill the places in order, skipping
                // the literals; Value returns only the digits.
                Ui.Type(phone, "555a1234567X");
                Assert.Equal("(555) 123-4567", phone.Text);
                Assert.Equal("5551234567", phone.Value.ToString());
                // The button closes the form, which leaves it disposed.
                Ui.Field<Button>(form, "button1").PerformClick();
                Assert.True(form.IsDisposed);
            }
        }

        [Fact]
        public void TestrightSLEMini_NameFieldUpperCasesWhatIsTyped()
        {
            using (var form = new TestrightSLEMini.Form1())
            {
                form.Show();
                Ui.Pump();
                var name = Ui.Field<rightSLE>(form, "cText");
                // The field shows its starting text in capitals; typed letters are upper-cased and
                // inserted before that text, which moves right.
                Assert.Equal("JORDAN", name.Text.TrimEnd());
                name.Focus();
                Ui.Pump();
                Ui.Type(name, "lee ");
                Assert.Equal("LEE JORDAN", name.Text.TrimEnd());
            }
        }

        [Fact]
        public void TestrightSLEMini_EnterInTheNameFieldMovesFocusToClose()
        {
            // The program as its users run it: Tab twice to the name field, Enter, then Space presses
            // the button that has the focus, and only Close ends the program.
            var start = new System.Diagnostics.ProcessStartInfo("mono", "TestrightSLEMini.exe")
            {
                WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
                UseShellExecute = false,
            };
            using (var program = System.Diagnostics.Process.Start(start))
            {
                // Waits for the window named Form1, focuses it and moves the pointer over it
                // before any key is sent.
                Ui.Desktop("search --sync --name ^Form1$ windowfocus --sync mousemove --window %1 60 60 sleep 1");
                Ui.Desktop("key Tab Tab Return space");
                // Killing a program still running after 10 seconds keeps it from outliving the
                // test.
                bool closed = program.WaitForExit(10000);
                if (!closed)
                {
                    program.Kill();
                }
                Assert.True(closed);
            }
        }

        [Fact]
        public void TestrightSLEMini_DateFieldTakesADateThroughTheDateSpec()
        {
            using (var form = new TestrightSLEMini.Form1())
            {
                form.Show();
                Ui.Pump();
                var date = Ui.Field<pbDateSLE>(form, "pbDateSLE1");
                // Only digits are typed; the slashes are literals the caret skips. Setting Value
                // reads back the same date.
                Assert.Equal("  /  /    ", date.Text);
                date.Focus();
                Ui.Pump();
                Ui.Type(date, "12252026");
                Assert.Equal("12/25/2026", date.Text);
                Assert.Equal(new DateTime(2026, 12, 25), (DateTime)date.Value);
                date.Value = new DateTime(2027, 7, 4);
                Assert.Equal(new DateTime(2027, 7, 4), (DateTime)date.Value);
            }
        }

        [Fact]
        public void WindowsFormsApplication1_Form1_FieldSpecByClassNameAndEnterIgnoredOrMovingOn()
        {
            using (var form = new WindowsFormsApplication1.Form1())
            {
                form.Show();
                Ui.Pump();
                var withSpec = Ui.Field<rightSLE>(form, "rightSLE1");
                var plain = Ui.Field<rightSLE>(form, "rightSLE2");
                // Char_50_Caps pads the text to 50, and ProcessEnter Ignore suppresses Enter and
                // keeps focus. A typed x is upper-cased and inserted at the start, with the length
                // held at 50.
                Assert.Equal("FieldSpec:='Char_50_Caps'  ProcessEnter:=Ignore".PadRight(50), withSpec.Text);
                withSpec.Focus();
                Ui.Pump();
                Assert.True(Ui.Press(withSpec, Keys.Enter, '\r').SuppressKeyPress);
                Assert.Same(withSpec, form.ActiveControl);
                Ui.Type(withSpec, "x");
                Assert.StartsWith("XFieldSpec", withSpec.Text);
                Assert.Equal(50, withSpec.Text.Length);

                // The plain field has no spec and ProcessEnter Auto, so Enter follows the default
                // and moves focus to textBox1.
                Assert.Equal("FieldSpec:=NULL  ProcessEnter:=Auto", plain.Text);
                plain.Focus();
                Ui.Pump();
                Ui.Press(plain, Keys.Enter, '\r');
                Assert.Same(Ui.Field<TextBox>(form, "textBox1"), form.ActiveControl);
            }
        }

        [Fact]
        public void WindowsFormsApplication1_Form2_ValueNullLeavesTheTextAndValueIsTheTextWithoutMask()
        {
            using (var form = new WindowsFormsApplication1.Form2())
            {
                // The text is not a date, yet Value returns it unchanged and setting Value
                // replaces it.
                var date = Ui.Field<dateSLE>(form, "dateSLE1");
                Assert.Equal("Robin", date.Text);
                Assert.Equal("Robin", date.Value.ToString());
                date.Value = "Lee";
                Assert.Equal("Lee", date.Text);
            }
        }

        [Fact]
        public void Defaults_AreConcreteAndAFieldFollowsThemWhileItsOwnSettingIsAuto()
        {
            var field = new rightSLE();
            var next = new Button();
            using (Form form = Ui.Holding(field, next))
            {
                // With the field's ProcessArrow on Auto it takes the default; Ignore leaves the
                // Down key unsuppressed, while Process suppresses it and moves focus to the next
                // control.
                SLE.DefaultProcessArrow = KeyHandling.Ignore;
                Assert.Equal(KeyHandling.Ignore, field.EffectiveProcessArrow);
                field.Focus();
                Assert.False(Ui.Press(field, Keys.Down).SuppressKeyPress);
                field.ProcessArrow = KeyHandling.Process;
                Assert.Equal(KeyHandling.Process, field.EffectiveProcessArrow);
                Assert.True(Ui.Press(field, Keys.Down).SuppressKeyPress);
                Assert.Same(next, form.ActiveControl);
                field.ProcessArrow = KeyHandling.Auto;
                Assert.Equal(KeyHandling.Ignore, field.EffectiveProcessArrow);

                // Auto is not kept as a default: it reads back as Process for the keys and Never
                // for overwrite.
                SLE.DefaultProcessArrow = KeyHandling.Auto;
                SLE.DefaultProcessEnter = KeyHandling.Auto;
                SLE.DefaultOverwrite = overwriteBehavior.Auto;
                Assert.Equal(KeyHandling.Process, SLE.DefaultProcessArrow);
                Assert.Equal(KeyHandling.Process, SLE.DefaultProcessEnter);
                Assert.Equal(overwriteBehavior.Never, SLE.DefaultOverwrite);
                Assert.Equal(KeyHandling.Process, field.EffectiveProcessArrow);

                // __CurPos 1 is the first character, so the typed z replaces the a when the
                // default is Always.
                SLE.DefaultOverwrite = overwriteBehavior.Always;
                var overwriting = new rightSLE { Picture = "XXXX", Text = "abc" };
                overwriting.__CurPos = 1;
                Ui.Type(overwriting, "z");
                Assert.Equal("zbc ", overwriting.Text);
            }
        }

        [Fact]
        public void Enter_MovesOnIsEatenOrIsSentOnToKeyPressHandlers()
        {
            var field = new rightSLE();
            var next = new Button();
            using (Form form = Ui.Holding(field, next))
            {
                // Ignore eats Enter and keeps focus; IgnoreAndSendOn leaves it unsuppressed so
                // KeyPress handlers see the carriage return; Process suppresses it and moves on.
                char seen = ' ';
                field.KeyPress += (o, e) => seen = e.KeyChar;
                field.Focus();
                field.ProcessEnter = KeyHandling.Ignore;
                Assert.True(Ui.Press(field, Keys.Enter, '\r').SuppressKeyPress);
                Assert.Same(field, form.ActiveControl);
                field.ProcessEnter = KeyHandling.IgnoreAndSendOn;
                Assert.False(Ui.Press(field, Keys.Enter, '\r').SuppressKeyPress);
                Assert.Equal('\r', seen);
                Assert.Same(field, form.ActiveControl);
                field.ProcessEnter = KeyHandling.Process;
                Assert.True(Ui.Press(field, Keys.Enter, '\r').SuppressKeyPress);
                Assert.Same(next, form.ActiveControl);
            }
        }

        [Fact]
        public void AutoFocusChange_MovesOnOnceTheLastPositionIsFilled()
        {
            var field = new rightSLE { Picture = "@R (999) 999-9999", AutoFocusChange = true };
            var next = new Button();
            using (Form form = Ui.Holding(field, next))
            {
                field.Focus();
                Ui.Pump();
                // Nine digits leave the last place empty and focus stays; the tenth fills it and
                // focus moves to the button.
                Ui.Type(field, "555123456");
                Assert.Same(field, form.ActiveControl);
                Ui.Type(field, "7");
                Assert.Same(next, form.ActiveControl);
            }
        }

        /// <summary>
        /// Auto and Home put the caret at 1, the first digit place after the parenthesis; End puts
        /// it after the 14 characters and All selects them; Trimmed selects the 4 characters
        /// without trailing spaces; Numeric puts the caret at 5, before the point of 1,234.50.
        /// </summary>
        [Theory]
        [InlineData(focusBehavior.Auto, "@R (999) 999-9999", "55512", 1, 0)]
        [InlineData(focusBehavior.Home, "@R (999) 999-9999", "55512", 1, 0)]
        [InlineData(focusBehavior.End, "@R (999) 999-9999", "55512", 14, 0)]
        [InlineData(focusBehavior.All, "@R (999) 999-9999", "55512", 0, 14)]
        [InlineData(focusBehavior.Trimmed, "XXXXXXXX", "ab c", 0, 4)]
        [InlineData(focusBehavior.Numeric, "9,999.99", "1234.5", 5, 0)]
        public void Focus_PlacesTheCaretOrSelectionAsSelectionOnFocusSays(focusBehavior placement, string picture, string text, int start, int length)
        {
            var field = new rightSLE { Picture = picture, selectionOnFocus = placement };
            // A picture with a point marks the field Numeric, so Text is laid out as a number.
            if (picture.Contains("."))
            {
                field.Type = SLEType.Numeric;
            }
            field.Text = text;
            var other = new TextBox();
            using (Ui.Holding(other, field))
            {
                field.Focus();
                Ui.Pump();
                Assert.Equal(start, field.SelectionStart);
                Assert.Equal(length, field.SelectionLength);
            }
        }

        [Fact]
        public void Focus_RememberLastReturnsToWhereTheCaretWasWhenFocusLeft()
        {
            var field = new rightSLE { Text = "abcdef", selectionOnFocus = focusBehavior.RememberLast };
            var other = new TextBox();
            using (Ui.Holding(field, other))
            {
                field.Focus();
                Ui.Pump();
                // The caret set while focused is remembered when focus leaves; the Select(0, 0)
                // made meanwhile is dropped on return.
                field.Select(4, 0);
                other.Focus();
                Ui.Pump();
                field.Select(0, 0);
                field.Focus();
                Ui.Pump();
                Assert.Equal(4, field.SelectionStart);
            }
        }

        /// <summary>
        /// Typing z at the first character: Always and Onkey replace the a, Never inserts it and
        /// pushes the text right within the five places.
        /// </summary>
        [Theory]
        [InlineData(overwriteBehavior.Always, "zbc  ")]
        [InlineData(overwriteBehavior.Never, "zabc ")]
        [InlineData(overwriteBehavior.Onkey, "zbc  ")]
        public void Overwrite_ReplacesOrInsertsTheTypedCharacter(overwriteBehavior overwrite, string expected)
        {
            var field = new rightSLE { Overwrite = overwrite, Picture = "XXXXX", Text = "abc" };
            field.__CurPos = 1;
            Ui.Type(field, "z");
            Assert.Equal(expected, field.Text);
        }

        [Fact]
        public void ReadOnly_FieldChangesNothingWhenTyped()
        {
            // Neither typing nor Delete changes a read-only field; the text stays padded to the
            // picture's five places.
            var field = new rightSLE { Picture = "XXXXX", Text = "abc", ReadOnly = true };
            field.__CurPos = 1;
            Ui.Type(field, "z");
            Ui.Press(field, Keys.Delete);
            Assert.Equal("abc  ", field.Text);
        }

        [Fact]
        public void Menu_CutPasteAndUndoSendTheTextThroughTheMaskAgain()
        {
            var field = new rightSLE { Picture = "@R (999) 999-9999" };
            using (Ui.Holding(field))
            {
                // Menu items are found by their caption from rightSLEStrings.
                MenuItem Item(string caption) => Array.Find(field.ContextMenu.MenuItems.Cast<MenuItem>().ToArray(), m => m.Text == caption);
                Clipboard.SetText("5551234567");
                field.SelectAll();
                // Pasted digits go through the mask like typed ones. Copy puts the laid-out text
                // on the clipboard, and Cut then leaves the bare mask.
                Item(rightSLEStrings.Paste).PerformClick();
                Assert.Equal("(555) 123-4567", field.Text);
                field.SelectAll();
                Item(rightSLEStrings.Copy).PerformClick();
                Item(rightSLEStrings.Cut).PerformClick();
                Assert.Equal("(   )    -    ", field.Text);
                Assert.Equal("(555) 123-4567", Clipboard.GetText());
            }
        }

        [Fact]
        public void Button_SitsBesideTheFieldWithoutTabStopAndFollowsEnabledAndVisible()
        {
            var field = new pbCalcSLE { Size = new Size(100, 20) };
            using (Form form = Ui.Holding(field))
            {
                // The button belongs to the form, not the field, and sits as a square of the
                // field's height against its right edge.
                var button = Ui.Field<SLEButton>(field, "oPB");
                Assert.Same(form, button.Parent);
                Assert.Equal(new Rectangle(field.Right, field.Top, field.Height, field.Height), button.Bounds);
                Assert.False(button.TabStop);
                Assert.NotNull(button.Image);
                // Disabling or hiding the field does the same to the button, and CustomBitmap
                // removes its image.
                field.Enabled = false;
                Assert.False(button.Enabled);
                field.Visible = false;
                Assert.False(button.Visible);
                field.CustomBitmapHandling = ImageHandling.CustomBitmap;
                Assert.Null(button.Image);
            }
        }

        [Fact]
        public void SetOrigin_PlacesAPopupBelowTheFieldOrAboveWhereThereIsNoRoom()
        {
            var field = new rightSLE { Size = new Size(100, 20) };
            using (Form form = Ui.Holding(field))
            using (var popup = new Form { Size = new Size(200, 150) })
            {
                // The window manager may still be moving the new form into its frame.
                Ui.Settle();
                // The popup's top left is put at the field's bottom left in screen coordinates.
                Rectangle onScreen = form.RectangleToScreen(field.Bounds);
                field.SetOrigin(popup);
                Assert.Equal(new Point(onScreen.Left, onScreen.Bottom), popup.Location);
                Rectangle work = Screen.FromControl(field).WorkingArea;
                // This height reaches one pixel past the working area's bottom, so SetOrigin
                // places the popup above the field, no higher than the area's top.
                popup.Height = work.Bottom - onScreen.Bottom + 1;
                field.SetOrigin(popup);
                Assert.Equal(Math.Max(work.Top, onScreen.Top - popup.Height), popup.Top);
            }
        }

        [Fact]
        public void Mask_TakesTheDefaultTemplateWhenItsPictureGivesNone()
        {
            // @A takes letters only, so the digit is dropped. With an empty picture EditMask uses
            // the default template it is given.
            var letters = new rightSLE { Picture = "@A" };
            Ui.Type(letters, "abc1d");
            Assert.Equal("abcd", letters.Text.TrimEnd());
            var mask = new solvoVia.wpf.EditMask(new rightSLE(), "", SLEType.Character, overwriteBehavior.Never, "XXXXX", scrlModeBehavior.Full);
            Assert.Equal("XXXXX", mask.Template);
        }

        [Fact]
        public void RemoveFormatting_KeepsDigitsAndTheDecimalSeparator()
        {
            // Currency signs, group separators and trailing letters are removed, as are the
            // literals of a phone picture.
            Assert.Equal("1234.50", new rightSLE().RemoveFormatting("$1,234.50 CR"));
            Assert.Equal("5551234567", new rightSLE { Picture = "@R (999) 999-9999" }.RemoveFormatting("(555) 123-4567"));
        }
    }
}
