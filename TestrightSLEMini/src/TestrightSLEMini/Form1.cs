/*
 * Event handlers for Form1: pressing Enter in cText moves focus onward, and loading the form sets
 * cText's value.
 */
namespace TestrightSLEMini
{
    using global::System;
    using global::System.ComponentModel;
    using global::System.Diagnostics;
    using global::System.Drawing;
    using global::System.Windows.Forms;

    public partial class Form1 : Form
    {
        // Methods
        private void cText_KeyPress(object sender, KeyPressEventArgs e)
        {
            char keyChar = e.KeyChar;
            switch (keyChar)
            {
                case '\r':
                    // The injected Tab moves focus by tab order, from cText (TabIndex 3) to the
                    // Close button (TabIndex 4).
                    SendKeys.Send("{TAB}");
                    break;
            }
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            this.cText.Value = "Jordan";
        }
    }
}
