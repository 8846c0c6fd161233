namespace TestrightSLEMini
{
    using global::System;
    using global::System.Collections;
    using global::System.ComponentModel;
    using global::System.Diagnostics;
    using global::System.Drawing;
    using global::System.Runtime.InteropServices;
    using global::System.Windows.Forms;
    using global::solvoVia;

    [StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto)]
    public partial class Form1 : Form
    {
        // Fields
        private Button button1;
        private rightSLE cText;
        private IContainer components;
        private rightSLE rightSLE1;
        private pbDateSLE pbDateSLE1;

        // Methods
        public Form1()
        {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            string str = this.rightSLE1.Value.ToString();
            base.Close();
        }

        private void InitializeComponent()
        {
            global::System.ComponentModel.ComponentResourceManager resources = new ComponentResourceManager(typeof(Form1));
            this.button1 = new Button();
            this.rightSLE1 = new rightSLE();
            this.cText = new rightSLE();
            this.pbDateSLE1 = new pbDateSLE();
            base.SuspendLayout();
            this.button1.Location = new Point(0x69, 190);
            this.button1.Name = "button1";
            this.button1.Size = new Size(0x4b, 0x17);
            this.button1.TabIndex = 4;
            this.button1.Text = "Close";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            this.rightSLE1.__CurPos = 1;
            this.rightSLE1.AutoFocusChange = false;
            this.rightSLE1.CustomBitmapHandling = ImageHandling.Auto;
            this.rightSLE1.FieldSpec = null;
            this.rightSLE1.Location = new Point(0x69, 0x53);
            this.rightSLE1.Name = "rightSLE1";
            this.rightSLE1.Overwrite = overwriteBehavior.Auto;
            this.rightSLE1.Owner = null;
            this.rightSLE1.Picture = "@R (999) 999-9999";
            this.rightSLE1.ProcessArrow = KeyHandling.Auto;
            this.rightSLE1.ProcessEnter = KeyHandling.Auto;
            this.rightSLE1.scrlMode = scrlModeBehavior.Auto;
            this.rightSLE1.selectionOnFocus = focusBehavior.Auto;
            this.rightSLE1.Size = new Size(100, 20);
            this.rightSLE1.TabIndex = 2;
            this.rightSLE1.Type = SLEType.Auto;
            this.rightSLE1.zSetButton = KeyHandling.Auto;
            this.cText.__CurPos = 1;
            this.cText.AutoFocusChange = false;
            this.cText.CustomBitmapHandling = ImageHandling.Auto;
            this.cText.FieldSpec = null;
            this.cText.Location = new Point(0x69, 0x79);
            this.cText.Name = "cText";
            this.cText.Overwrite = overwriteBehavior.Auto;
            this.cText.Owner = null;
            this.cText.Picture = "!!!!!!!!!!!!!!!!!!!!";
            this.cText.ProcessArrow = KeyHandling.Process;
            this.cText.ProcessEnter = KeyHandling.IgnoreAndSendOn;
            this.cText.scrlMode = scrlModeBehavior.Auto;
            this.cText.selectionOnFocus = focusBehavior.Auto;
            this.cText.Size = new Size(0xa7, 20);
            this.cText.TabIndex = 3;
            this.cText.Text = "Jordan";
            this.cText.Type = SLEType.Auto;
            this.cText.zSetButton = KeyHandling.Auto;
            this.cText.KeyPress += new KeyPressEventHandler(this.cText_KeyPress);
            this.pbDateSLE1.__CurPos = 1;
            this.pbDateSLE1.AlignCalendarLeft = true;
            this.pbDateSLE1.AutoFocusChange = false;
            this.pbDateSLE1.CalendarMode = CalendarDoubleClickBehavior.Auto;
            this.pbDateSLE1.CustomBitmapHandling = ImageHandling.Auto;
            this.pbDateSLE1.DateRange = null;
            this.pbDateSLE1.FieldSpec = "";
            this.pbDateSLE1.FirstDayoftheWeek = 0x63;
            this.pbDateSLE1.Holiday = (ArrayList) resources.GetObject("pbDateSLE1.Holiday");
            this.pbDateSLE1.Location = new Point(0x69, 0x2a);
            this.pbDateSLE1.Name = "pbDateSLE1";
            this.pbDateSLE1.Overwrite = overwriteBehavior.Auto;
            this.pbDateSLE1.Owner = null;
            this.pbDateSLE1.Picture = null;
            this.pbDateSLE1.ProcessArrow = KeyHandling.Auto;
            this.pbDateSLE1.ProcessEnter = KeyHandling.Auto;
            this.pbDateSLE1.scrlMode = scrlModeBehavior.Auto;
            this.pbDateSLE1.selectionOnFocus = focusBehavior.Auto;
            this.pbDateSLE1.Size = new Size(100, 20);
            this.pbDateSLE1.TabIndex = 1;
            this.pbDateSLE1.Type = SLEType.Auto;
            this.pbDateSLE1.zSetButton = KeyHandling.Auto;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(0x11c, 0x106);
            base.Controls.Add(this.pbDateSLE1);
            base.Controls.Add(this.cText);
            base.Controls.Add(this.rightSLE1);
            base.Controls.Add(this.button1);
            base.Name = "Form1";
            this.Text = "Form1";
            base.Load += new EventHandler(this.Form1_Load);
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
