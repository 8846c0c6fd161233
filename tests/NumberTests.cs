/*
 * Checks how Transform lays numbers out through a picture and how numeric fields turn typed
 * digits, the decimal key, minus and Backspace into text and Value. One test switches the current
 * culture to French so the picture's point and comma follow it.
 */
namespace Tests
{
    using System.Globalization;
    using System.Windows.Forms;
    using solvoVia;
    using Xunit;

    /// <summary>Numbers through a picture: rightSLE_WPF.Functions.Transform(double, string) and numeric fields.</summary>
    public class NumberTests
    {
        public NumberTests()
        {
            Ui.Start();
        }

        [Theory]
        [InlineData(1234.5, "9,999,999.99", "    1,234.50")]
        [InlineData(-12.5, "999.99", "-12.50")]
        [InlineData(0.5, "999.99", "  0.50")]
        [InlineData(2.345, "999.99", "  2.35")]
        [InlineData(1234567, "9,999,999", "1,234,567")]
        [InlineData(12345, "999", "***")]
        [InlineData(-123.5, "999.99", "******")]
        [InlineData(0, "@Z 999.99", "      ")]
        [InlineData(5, "@C 999", "  5 CR")]
        [InlineData(-5, "@C 999", " -5")]
        [InlineData(-5, "@X 999", "  5 DB")]
        [InlineData(-12.5, "@( 999.99", "(12.50)")]
        [InlineData(12.5, "@) 999.99", " 12.50")]
        [InlineData(12.5, "@B 999.99", "12.50 ")]
        [InlineData(1234, "@R 99-99", "12-34")]
        [InlineData(12.5, "", "12.5")]
        [InlineData(-12.5, "@(", "(12.5)")]
        public void Transform_LaysANumberOutThroughThePicture(double number, string picture, string expected)
        {
            Assert.Equal(expected, rightSLE_WPF.Functions.Transform(number, picture));
        }

        [Fact]
        public void NumericField_ShowsItsValueAndTakesDigitsDecimalKeyMinusAndBackspace()
        {
            // An empty numeric field shows zero in the picture's layout; Value reads the number
            // back.
            var field = new rightSLE { Type = SLEType.Numeric, Picture = "999.99" };
            Assert.Equal("  0.00", field.Text);
            field.Value = 12.5;
            Assert.Equal(" 12.50", field.Text);
            Assert.Equal(12.5, (double)field.Value);

            field.Text = "";
            // Digits fill the integer part until the point key moves on to decimals; Backspace
            // removes the last decimal, and a trailing minus makes the number negative.
            Ui.Type(field, "123");
            Assert.Equal("123.00", field.Text);
            Ui.Press(field, Keys.OemPeriod, '.');
            Ui.Type(field, "45");
            Assert.Equal("123.45", field.Text);
            Ui.Press(field, Keys.Back);
            Assert.Equal(123.4, (double)field.Value);

            field.Text = "";
            Ui.Type(field, "12-");
            Assert.Equal("-12.00", field.Text);
            Assert.Equal(-12.0, (double)field.Value);

            var grouped = new rightSLE { Type = SLEType.Numeric, Picture = "99,999.99" };
            grouped.Select(grouped.Text.Length, 0); // where a click past the text puts the caret
            // Typed from the end, the point and group comma fall in place: 1234.5 becomes
            // 1,234.50.
            Ui.Type(grouped, "1234.5");
            Assert.Equal(" 1,234.50", grouped.Text);
        }

        [Fact]
        public void IntegerField_TakesDigitsInPlaceOfItsZero()
        {
            var field = new rightSLE { FieldSpec = "IntegerFS" };
            var plain = new rightSLE { Type = SLEType.Numeric, Picture = "999" };
            using (Ui.Holding(new TextBox(), field, plain))
            {
                // Tab moves focus from the text box into the IntegerFS field, as a keyboard user
                // would reach it.
                SendKeys.SendWait("{TAB}");
                Ui.Type(field, "98");
                // Typed digits replace the zero and are right-aligned; IntegerFS adds group
                // commas.
                Assert.Equal("        98", field.Text);
                field.Text = "";
                Ui.Type(field, "98765432");
                Assert.Equal("98,765,432", field.Text);
                Ui.Type(plain, "98");
                Assert.Equal(" 98", plain.Text);
                // A digit typed right after a leading currency sign joins the others at the end.
                var money = new rightSLE { Type = SLEType.Numeric, Picture = "$999" };
                Ui.Type(money, "12");
                Assert.Equal("$ 12", money.Text);
                money.Select(1, 0);
                Ui.Type(money, "3");
                Assert.Equal("$123", money.Text);
            }
        }

        [Fact]
        public void NumericField_KeepsThePicturesPointWhereTheCultureWritesAComma()
        {
            CultureInfo.CurrentCulture = new CultureInfo("fr-FR");
            // The group separator is read from the culture rather than written out.
            string group = NumberFormatInfo.CurrentInfo.NumberGroupSeparator;
            var field = new rightSLE { Type = SLEType.Numeric, Picture = "9,999.99" };
            // The picture's point shows as the culture's comma, and a typed comma acts as the
            // decimal key.
            Assert.Equal("    0,00", field.Text);
            Ui.Type(field, "1234,5");
            Assert.Equal("1" + group + "234,50", field.Text);
        }

        [Fact]
        public void NumberFS_FieldShowsItsValueWithGroupSeparators()
        {
            var field = new rightSLE { FieldSpec = "NumberFS" };
            // NumberFS shows zero as 0.00 in a width of 12 and rounds typed decimals to two:
            // 1234567.891 gives 1,234,567.89.
            Assert.Equal("        0.00", field.Text);
            field.Value = 1234.5;
            Assert.Equal("    1,234.50", field.Text);
            Assert.Equal(1234.5, (double)field.Value);
            field.Text = "";
            Ui.Type(field, "1234567.891");
            Assert.Equal("1,234,567.89", field.Text);
            Assert.Equal(1234567.89, (double)field.Value);
        }
    }
}
