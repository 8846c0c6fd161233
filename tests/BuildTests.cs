/*
 * Runs the built programs and helpers: a console program started as a child process, whose printed
 * lines must appear in a fixed order, then PictureSpec layouts and reads, both function classes'
 * Transform, date and rectangle helpers, and the reflection helpers that create classes and call
 * methods by name. xUnit makes a new instance per test, so Ui.Start runs before each one.
 */
namespace Tests
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using solvoVia;
    using Xunit;
    using Wpf = rightSLE_WPF.Functions;
    using Lib = rightSLE.Functions;

    /// <summary>What the build made runnable: rightSLE_Test_from_Vulcan, PictureSpec, the Transform forms and the helpers.</summary>
    public class BuildTests
    {
        public BuildTests()
        {
            Ui.Start();
        }

        [Fact]
        public void rightSLE_Test_from_Vulcan_PrintsTheDefaultsAndHowTwoFieldsFollowThem()
        {
            var start = new ProcessStartInfo("mono", "rightSLE_Test_from_Vulcan.exe")
            {
                WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            };
            using (Process program = Process.Start(start))
            {
                // One character answers the final key prompt; closing the stream then ends the
                // input.
                program.StandardInput.Write("x");
                program.StandardInput.Close();
                // ReadToEnd returns once the program closes its output, so the text is whole
                // before the 20 second exit wait.
                string output = program.StandardOutput.ReadToEnd();
                Assert.True(program.WaitForExit(20000));
                string[] expected =
                {
                    "initial default setting for processing Enter: Process",
                    "initial default setting for processing Arrow: Process",
                    "initial default setting for the InsertKey: Never",
                    "current default setting for processing Arrow: Ignore",
                    "current default setting for the InsertKey: Onkey",
                    "Initial effective Arrow behaviour on o1: Ignore",
                    "Initial effective Arrow behaviour on o2: Ignore",
                    "Current effective Arrow behaviour on o1: Process",
                    "Current effective Arrow behaviour on o2: Ignore",
                    "Current effective Arrow behaviour on o1: Ignore",
                    "Current effective Arrow behaviour on o2: Ignore",
                    "Press any key to continue...",
                };
                int at = 0;
                foreach (string line in expected)
                {
                    // Each search starts at the previous match, so the lines must come in this
                    // order; the o1 line between the two identical o2 lines makes the second one
                    // need its own occurrence.
                    at = output.IndexOf(line, at, StringComparison.Ordinal);
                    Assert.True(at >= 0, line + " in\n" + output);
                }
                Assert.Equal(0, program.ExitCode);
            }
        }

        [Fact]
        public void PictureSpec_TransformsAndReadsValuesByType()
        {
            var caps = new WindowsFormsApplication1.Char_50_Caps();
            // Char_50_Caps capitalises the first letter and pads to 50; a null value lays out as
            // empty for character, date and logic specs.
            Assert.Equal("Jordan".PadRight(50), caps.Transform("jordan"));
            Assert.Equal("abc", caps.Val("abc").ToString().TrimEnd());
            Assert.Equal("", new PictureSpec(SLEType.Character, 10).Transform(null));
            Assert.Equal("", new PictureSpec("D").Transform(null));
            Assert.Equal("", new solvoVia.wpf.PictureSpec(SLEType.Logic).Transform(null).ToString());
            // NumberFS groups and rounds, 1234567.891 to 1,234,567.89; MoneyFS(8, 2) right-aligns
            // 12.5, and six digits in MoneyFS(6, 2) come back as given.
            Assert.Equal("1,234,567.89", new solvoVia.wpf.NumberFS().Transform("1234567.891"));
            Assert.Equal("  1234.50", new PictureSpec("N", 9, 2).Transform("1234.5"));
            Assert.Equal("   12.50", new solvoVia.wpf.MoneyFS(8, 2).Transform("12.5"));
            Assert.Equal("123456", new solvoVia.wpf.MoneyFS(6, 2).Transform("123456"));
            // Val undoes the layout: padding and group separators go, a leading minus stays, T
            // reads as true and a null date as an empty string.
            Assert.Equal(1234.5, (double)new solvoVia.wpf.NumberFS().Val("    1,234.50"));
            Assert.Equal(-12.5, (double)new PictureSpec("N", 6, 2).Val("-12.50"));
            Assert.Equal(new DateTime(2026, 12, 25), (DateTime)new solvoVia.wpf.DateFS().Val("12/25/2026"));
            Assert.True((bool)new solvoVia.wpf.LogicFS().Val("T").Value);
            Assert.Equal("", new solvoVia.wpf.DateFS().Val(null).Value);
        }

        [Fact]
        public void PictureSpec_RefusesMissingLengthsUnknownTypesAndDecimalsOutsideNumbers()
        {
            // ApplicationException comes for a numeric spec without length, a zero character
            // length, an unknown type letter, decimals on a date or a zero length set later;
            // lowercase m is taken as Character.
            Assert.Throws<ApplicationException>(() => new PictureSpec("N"));
            Assert.Throws<ApplicationException>(() => new PictureSpec(SLEType.Character, 0));
            Assert.Throws<ApplicationException>(() => new PictureSpec("Q"));
            Assert.Equal(SLEType.Character, new PictureSpec("m", 3).Type);
            Assert.Throws<ApplicationException>(() => new PictureSpec("D").Decimals = 2);
            Assert.Throws<ApplicationException>(() => new PictureSpec("C", 5).Length = 0);
        }

        [Theory]
        [InlineData("123456", "@R 999-999", "123-456")]
        [InlineData("1234567", "999-999", "123-567")]
        [InlineData("abc", "@! XXX", "ABC")]
        [InlineData("abc", "!XX", "Abc")]
        [InlineData("ab", "XXXX", "ab  ")]
        [InlineData("abc", "", "abc")]
        public void Transform_LaysTextOutThroughThePictureInBothFunctionClasses(string text, string picture, string expected)
        {
            // @R inserts the picture's literals (123456 gives 123-456); without it a literal
            // replaces the input character at its place, so 999-999 drops the 4 of 1234567. @!
            // upper-cases all, ! one position, X pads with spaces, and an empty picture leaves the
            // text alone.
            Assert.Equal(expected, Lib.Transform(text, picture));
            Assert.Equal(expected, Wpf.Transform(text, picture));
        }

        [Theory]
        [InlineData(true, "", "T")]
        [InlineData(false, "L", "F")]
        [InlineData(true, "Y", "Y")]
        [InlineData(false, "@R Y", "N")]
        [InlineData(true, "LL", "T ")]
        [InlineData(true, "LY", "TY")]
        public void Transform_ShowsLogicAsTFOrYNInBothFunctionClasses(bool value, string picture, string expected)
        {
            // No picture or L gives T or F, Y gives Y or N even after @R; in LL only the first
            // position shows the value.
            Assert.Equal(expected, Lib.Transform(value, picture));
            Assert.Equal(expected, Wpf.Transform(value, picture));
        }

        [Theory]
        [InlineData("@D", "12/5/2026")]
        [InlineData("@E", "05/12/2026")]
        [InlineData("@DE", "12/5/2026")]
        public void Transform_ShowsDatesShortOrBritishInBothFunctionClasses(string picture, string expected)
        {
            // @D shows month, day and year unpadded, @E a two-digit day before a two-digit month;
            // with both, @D wins.
            var date = new DateTime(2026, 12, 5);
            Assert.Equal(expected, Lib.Transform(date, picture));
            Assert.Equal(expected, Wpf.Transform(date, picture));
        }

        [Fact]
        public void DateHelpers_CountMonthsLeapYearsAndWeekdays()
        {
            // DateDec counts back days. Leap years: every 400th year, no other century year, and
            // other years divisible by four.
            Assert.Equal(new DateTime(2026, 2, 26), Lib.DateDec(new DateTime(2026, 3, 1), 3));
            Assert.Equal(new DateTime(2024, 2, 1), Lib.FirstDayofMonth(new DateTime(2024, 2, 17)));
            Assert.Equal(new DateTime(2024, 2, 29), Lib.LastDayofMonth(new DateTime(2024, 2, 17)));
            Assert.Equal(new DateTime(2026, 12, 31), Lib.LastDayofMonth(new DateTime(2026, 12, 1)));
            Assert.True(Lib.IsLeapYear(2000));
            Assert.True(Lib.IsLeapYear(2024));
            Assert.False(Lib.IsLeapYear(1900));
            Assert.False(Lib.IsLeapYear(2026));
            Assert.Equal(3, Lib.FirstDayOfWeek(new DateTime(2026, 12, 13)));
            // PointInSide counts the Right and Bottom edges as inside: 20, 20 is in, x 21 is out.
            var rect = new global::rightSLE.Internal.winRect { Left = 10, Top = 10, Right = 20, Bottom = 20 };
            Assert.True(Lib.PointInSide(ref rect, 20, 20));
            Assert.False(Lib.PointInSide(ref rect, 21, 15));
        }

        public class Target
        {
            public string Seen;

            public int Twice(int n) => 2 * n;

            public void Note(object o, string text) => Seen = text;
        }

        [Fact]
        public void Reflection_CreatesClassesAndCallsMethodsByNameInAnyCase()
        {
            // Type names match in any case and an unknown name gives null; MoneyFS, built above
            // only with width and decimals, makes CreateClass throw.
            Assert.IsType<WindowsFormsApplication1.Char_50_Caps>(Lib.CreateClass("char_50_caps"));
            Assert.IsType<solvoVia.wpf.DateFS>(Lib.CreateClass("DateFS"));
            Assert.Null(Lib.CreateClass("NoSuchClassAnywhere"));
            Assert.Throws<SystemException>(() => Lib.CreateClass("MoneyFS"));

            var target = new Target();
            Assert.True(Lib.CheckMethod(target, "TWICE"));
            Assert.False(Lib.CheckMethod(target, "Thrice"));
            Assert.False(Lib.CheckMethod(null, "Twice"));
            // Arguments are converted to the parameter types, so the string 7 doubles to 14; an
            // unknown method or null target gives null, while a wrong count or an unconvertible
            // string throws SystemException.
            Assert.Equal(14, Lib.RunDynamicMethod(target, "twice", new object[] { "7" }));
            Lib.RunDynamicMethod(target, "Note", new object[] { this, "seen" });
            Assert.Equal("seen", target.Seen);
            Assert.Null(Lib.RunDynamicMethod(target, "Missing", new object[0]));
            Assert.Null(Lib.RunDynamicMethod(null, "Twice", new object[] { 1 }));
            var wrongCount = Assert.Throws<SystemException>(() => Lib.RunDynamicMethod(target, "Twice", new object[0]));
            Assert.Equal("Error invoking Method", wrongCount.Message);
            Assert.Throws<SystemException>(() => Lib.RunDynamicMethod(target, "Twice", new object[] { "seven" }));
        }
    }
}
