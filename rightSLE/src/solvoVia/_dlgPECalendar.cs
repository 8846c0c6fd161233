/*
 * Shows one Calendar control in a fixed-border dialog titled Calendar, with no minimize or
 * maximize box. The calendar sits at the origin at 227 by 140, slightly larger than the 223 by 139
 * client area. Dispose frees the components container only when it exists.
 */
using System.Drawing;
using System.Globalization;
using System.Windows;
using System.Windows.Forms;

namespace solvoVia
{
    /// <summary>
    /// Class for the  _dlgPECalendar Dialog
    /// </summary>
    public class _dlgPECalendar : System.Windows.Forms.Form
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        protected Calendar oCalendar;
        private global::System.ComponentModel.IContainer components;
        public _dlgPECalendar()
            :
            base()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.oCalendar = new solvoVia.Calendar();
            this.SuspendLayout();
            // 
            // oCalendar
            // 
            this.oCalendar.Location = new System.Drawing.Point(0, 0);
            this.oCalendar.Name = "oCalendar";
            this.oCalendar.Size = new System.Drawing.Size(227, 140);
            this.oCalendar.TabIndex = 0;
            // 
            // _dlgPECalendar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(223, 139);
            this.Controls.Add(this.oCalendar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "_dlgPECalendar";
            this.Text = "Calendar";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
