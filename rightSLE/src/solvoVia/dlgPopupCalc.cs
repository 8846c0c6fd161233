/*
 * Drives a popup calculator form built on _dlgPopupCalc, whose display txtCalcSLE, memory label
 * ftMemory and buttons are used here. SetupDlg seeds a Calculator with the unformatted text of a
 * rightSLE and wires the buttons; digit buttons edit the display directly, while operator buttons
 * first copy the unformatted display into the calculator and then call DoOperation. Root,
 * reciprocal and equals copy the calculator's text back to the display, and memory buttons refresh
 * ftMemory from MemoryText. Save and Exit resolves a pending operator and exposes the final
 * display through Value.
 */
using System;
using Vulcan;
using static VulcanRTFuncs.Functions;
namespace solvoVia
{
    public class dlgPopupCalc : _dlgPopupCalc
    {
        protected object oOwner;
        /// <summary>
        /// Source control whose text seeds the calculator and whose RemoveFormatting strips display
        /// text before it is parsed.
        /// </summary>
        protected rightSLE oCalcSLE;
        protected Calculator oCalculator;
        protected string sExport;

        /// <summary>
        /// Neither this constructor nor the single-argument one runs SetupDlg, so oCalculator stays
        /// null and the buttons stay unwired until SetupDlg is called.
        /// </summary>
        public dlgPopupCalc() : base()
        {
            oCalcSLE = new rightSLE();
        }

        public dlgPopupCalc(object oOwningForm
        , rightSLE oCalc) : base()
        {
            oCalcSLE = oCalc;
            oOwner = oOwningForm;
            SetupDlg();
        }

        public dlgPopupCalc(rightSLE oCalc) : base()
        {
            oCalcSLE = oCalc;
        }

        public void B9_Click(object sender, EventArgs e)
        {
            HandleNumber("9");
        }

        public string Value
        {
            get
            {
                // Null until Save and Exit runs; Quit closes without setting it.
                return sExport;
            }
        }

        public void SetupDlg()
        {
            try
            {
                // Any exception here, including one from the source control, is shown in a message
                // box and leaves the dialog only partly set up.
                string cCal2 = oCalcSLE.RemoveFormatting(oCalcSLE.Text);
                oCalculator = new Calculator();
                WireEvents();
                oCalculator.Text = cCal2;
                txtCalcSLE.Text = oCalculator.Text;
                // The memory label starts empty; a new Calculator holds 0 in memory.
                ftMemory.Text = "";
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        public void BMemMinus_Click(object sender, EventArgs e)
        {
            // Memory buttons pass the display text as shown, without RemoveFormatting.
            oCalculator.BMemMinus(txtCalcSLE.Text);
            ftMemory.Text = oCalculator.MemoryText;
        }
        /// <summary>
        /// Each call adds another handler to every button, so a second call would run each action
        /// twice per click.
        /// </summary>
        public void WireEvents()
        {
            txtCalcSLE.KeyPress += new System.Windows.Forms.KeyPressEventHandler(txtCalcSLE_KeyPress);
            BMemRecall.Click += new System.EventHandler(BMemRecall_Click);
            BMemPlus.Click += new System.EventHandler(BMemPlus_Click);
            BMemMinus.Click += new System.EventHandler(BMemMinus_Click);
            BMemTimes.Click += new System.EventHandler(BMemTimes_Click);
            BMemClear.Click += new System.EventHandler(BMemClear_Click);
            BPower.Click += new System.EventHandler(BPower_Click);
            BInvert.Click += new System.EventHandler(BInvert_Click);
            BDot.Click += new System.EventHandler(BDot_Click);
            BClear.Click += new System.EventHandler(BClear_Click);
            BClearEntry.Click += new System.EventHandler(BClearEntry_Click);
            BPlus.Click += new System.EventHandler(BPlus_Click);
            BPlusMinus.Click += new System.EventHandler(BPlusMinus_Click);
            BMinus.Click += new System.EventHandler(BMinus_Click);
            Btimes.Click += new System.EventHandler(BTimes_Click);
            Bdivide.Click += new System.EventHandler(BDivide_Click);
            BPercent.Click += new System.EventHandler(BPercent_Click);
            BSquareRoot.Click += new System.EventHandler(BSquareRoot_Click);
            BEquals.Click += new System.EventHandler(BEquals_Click);
            B0.Click += new System.EventHandler(B0_Click);
            B1.Click += new System.EventHandler(B1_Click);
            B2.Click += new System.EventHandler(B2_Click);
            B3.Click += new System.EventHandler(B3_Click);
            B4.Click += new System.EventHandler(B4_Click);
            B5.Click += new System.EventHandler(B5_Click);
            B6.Click += new System.EventHandler(B6_Click);
            B7.Click += new System.EventHandler(B7_Click);
            B8.Click += new System.EventHandler(B8_Click);
            B9.Click += new System.EventHandler(B9_Click);
            QuitButton.Click += new System.EventHandler(QuitButton_Click);
            SaveExitButton.Click += new System.EventHandler(SaveExitButton_Click);
        }
        public void SaveExitButton_Click(object sender, EventArgs e)
        {
            // With display "3" after 12 +, FinalCheck turns it into 15; without a pending operator
            // the display is exported unchanged.
            oCalculator.Text = oCalcSLE.RemoveFormatting(txtCalcSLE.Text);
            if (oCalculator.FinalCheck())
                txtCalcSLE.Text = oCalculator.Text;
            sExport = txtCalcSLE.Text;
            Close();
        }

        public void txtCalcSLE_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
        }

        public void BMemClear_Click(object sender, EventArgs e)
        {
            // BMemClear already calls DoOperation(""); the second call here repeats it.
            oCalculator.BMemClear();
            ftMemory.Text = "";
            oCalculator.DoOperation("");
        }

        public void BPower_Click(object sender, EventArgs e)
        {
            oCalculator.Text = oCalcSLE.RemoveFormatting(txtCalcSLE.Text);
            oCalculator.DoOperation("^");
        }

        public void BMemPlus_Click(object sender, EventArgs e)
        {
            oCalculator.BMemPlus(txtCalcSLE.Text);
            ftMemory.Text = oCalculator.MemoryText;
        }

        public void BMinus_Click(object sender, EventArgs e)
        {
            oCalculator.Text = oCalcSLE.RemoveFormatting(txtCalcSLE.Text);
            oCalculator.DoOperation("-");
        }

        public void BPlusMinus_Click(object sender, EventArgs e)
        {
            // Toggles a leading minus on the display text only; the calculator sees the new sign
            // when the next operator button copies the display in, and DoOperation("") makes a
            // digit typed next start a new entry.
            if (!Empty((__Usual)txtCalcSLE.Text))
            {
                if (Left(txtCalcSLE.Text, 1) == "-")
                    txtCalcSLE.Text = SubStr((__Usual)txtCalcSLE.Text, (__Usual)2);
                else
                    txtCalcSLE.Text = "-" + txtCalcSLE.Text;
                oCalculator.DoOperation("");
            }
        }

        public void BMemRecall_Click(object sender, EventArgs e)
        {
            // The recalled text keeps any leading spaces MemoryText puts before the value.
            txtCalcSLE.Text = oCalculator.BMemRecall();
        }

        public void BMemTimes_Click(object sender, EventArgs e)
        {
            oCalculator.BMemTimes(txtCalcSLE.Text);
            ftMemory.Text = oCalculator.MemoryText;
        }

        public void BInvert_Click(object sender, EventArgs e)
        {
            oCalculator.Text = oCalcSLE.RemoveFormatting(txtCalcSLE.Text);
            oCalculator.DoOperation("I");
            txtCalcSLE.Text = oCalculator.Text;
        }

        public void BDot_Click(object sender, EventArgs e)
        {
            HandleNumber(".");
        }

        public void BClear_Click(object sender, EventArgs e)
        {
            // Unlike Calculator.BClear, which shows "0.", this leaves the display blank because
            // initcalc empties Text; memory is kept.
            oCalculator.initcalc();
            oCalculator.EditLevel = 0;
            txtCalcSLE.Text = oCalculator.Text;
        }

        public void HandleNumber(string cKey)
        {
            // AutoClear returns true on the first digit after an operator, clear, error or memory
            // key, and the display is blanked before the digit is added: "12", "+", "3" shows "3".
            bool lTCal2 = oCalculator.AutoClear();
            if (lTCal2)
                txtCalcSLE.Text = "";
            txtCalcSLE.Text = txtCalcSLE.Text + cKey;
        }

        public void BClearEntry_Click(object sender, EventArgs e)
        {
            // Forcing edit level 0 lets AutoClear empty the entry and the error latch while
            // keeping both operands and the pending operator.
            oCalculator.EditLevel = 0;
            oCalculator.AutoClear();
            txtCalcSLE.Text = oCalculator.Text;
        }

        public void B2_Click(object sender, EventArgs e)
        {
            HandleNumber("2");
        }

        public void BPlus_Click(object sender, EventArgs e)
        {
            oCalculator.Text = oCalcSLE.RemoveFormatting(txtCalcSLE.Text);
            // Binary operator buttons do not refresh the display; the entry stays shown until
            // digits replace it.
            oCalculator.DoOperation("+");
        }

        public void BSquareRoot_Click(object sender, EventArgs e)
        {
            oCalculator.Text = oCalcSLE.RemoveFormatting(txtCalcSLE.Text);
            oCalculator.DoOperation("S");
            txtCalcSLE.Text = oCalculator.Text;
        }

        public void BEquals_Click(object sender, EventArgs e)
        {
            oCalculator.Text = oCalcSLE.RemoveFormatting(txtCalcSLE.Text);
            oCalculator.DoOperation("=");
            txtCalcSLE.Text = oCalculator.Text;
        }

        public void BTimes_Click(object sender, EventArgs e)
        {
            oCalculator.Text = oCalcSLE.RemoveFormatting(txtCalcSLE.Text);
            oCalculator.DoOperation("*");
        }

        public void BDivide_Click(object sender, EventArgs e)
        {
            oCalculator.Text = oCalcSLE.RemoveFormatting(txtCalcSLE.Text);
            oCalculator.DoOperation("/");
        }

        public void BPercent_Click(object sender, EventArgs e)
        {
            oCalculator.Text = oCalcSLE.RemoveFormatting(txtCalcSLE.Text);
            oCalculator.DoOperation("%");
        }

        public void B0_Click(object sender, EventArgs e)
        {
            HandleNumber("0");
        }

        public void B8_Click(object sender, EventArgs e)
        {
            HandleNumber("8");
        }

        public void B1_Click(object sender, EventArgs e)
        {
            HandleNumber("1");
        }

        public void B3_Click(object sender, EventArgs e)
        {
            HandleNumber("3");
        }

        public void B4_Click(object sender, EventArgs e)
        {
            HandleNumber("4");
        }

        public void B5_Click(object sender, EventArgs e)
        {
            HandleNumber("5");
        }

        public void B6_Click(object sender, EventArgs e)
        {
            HandleNumber("6");
        }

        public void B7_Click(object sender, EventArgs e)
        {
            HandleNumber("7");
        }

        public void QuitButton_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
