namespace WindowsFormsApplication1
{
	using System;
	using Vulcan;
	using VulcanRTFuncs;
	using System.Drawing;
	using System.Windows.Forms;
	using System.ComponentModel;
	using solvoVia;

	public partial class Form3
	{
		private solvoVia.Calendar calendar1;
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if(disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.calendar1 = new solvoVia.Calendar();
			((Control)this).SuspendLayout();
			this.calendar1.CurrentDate = new System.DateTime(2012, 12, 7, 0, 0, 0, 0);
			this.calendar1.DateRange = null;
			((Control)this.calendar1).Location = new System.Drawing.Point(55, 36);
			((Control)this.calendar1).Name = "calendar1";
			((Control)this.calendar1).Size = new System.Drawing.Size(150, 150);
			((Control)this.calendar1).TabIndex = 0;
			this.AutoScaleDimensions = new System.Drawing.SizeF((float)6, (float)13);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			((Control)this).ClientSize = new System.Drawing.Size(284, 261);
			((Control)this).Controls.Add(this.calendar1);
			((Control)this).Name = "Form3";
			((Control)this).Text = "Form3";
			((Control)this).ResumeLayout(false);
		}
	}
}
