namespace WindowsFormsApplication1
{
	using System;
	using Vulcan;
	using VulcanRTFuncs;
	using System.Drawing;
	using System.Windows.Forms;
	using System.ComponentModel;
	using solvoVia;

	public partial class Form2
	{
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Label label1;
		private solvoVia.dateSLE dateSLE1;
		private System.ComponentModel.IContainer components = null;

		private void button1_Click(object sender, System.EventArgs e)
		{
			try
			{
				System.Windows.Forms.MessageBox.Show(("DateSLE1:Text " + ((SLE)this.dateSLE1).Text + "\r" + "\n" + "DateSLE1:Value " + ((SLE)this.dateSLE1).Value .ToString()));
			}
			catch(System.Exception exception)
			{
				System.Windows.Forms.MessageBox.Show(exception.ToString());
			}
			finally
			{
				this.Close();
			}
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form2));
			this.button1 = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.dateSLE1 = new solvoVia.dateSLE();
			((Control)this).SuspendLayout();
			((Control)this.button1).Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right));
			((Control)this.button1).Location = new System.Drawing.Point(103, 185);
			((Control)this.button1).Name = "button1";
			((Control)this.button1).Size = new System.Drawing.Size(75, 23);
			((Control)this.button1).TabIndex = 0;
			((Control)this.button1).Text = "&Close";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new EventHandler(this.button1_Click);
			this.label1.AutoSize = true;
			((Control)this.label1).Location = new System.Drawing.Point(59, 73);
			((Control)this.label1).Name = "label1";
			((Control)this.label1).Size = new System.Drawing.Size(30, 13);
			((Control)this.label1).TabIndex = 2;
			((Control)this.label1).Text = "Date";
			((SLE)this.dateSLE1).__CurPos = 1;
			this.dateSLE1.AlignCalendarLeft = true;
			((SLE)this.dateSLE1).AutoFocusChange = false;
			this.dateSLE1.CalendarMode = CalendarDoubleClickBehavior.Auto;
			((rightSLE)this.dateSLE1).CustomBitmapHandling = ImageHandling.Auto;
			this.dateSLE1.DateRange = null;
			((SLE)this.dateSLE1).FieldSpec = null;
			this.dateSLE1.FirstDayoftheWeek = 99u;
			this.dateSLE1.Holiday = (System.Collections.ArrayList)resources.GetObject("dateSLE1.Holiday");
			((SLE)this.dateSLE1).Location = new System.Drawing.Point(113, 73);
			((SLE)this.dateSLE1).Name = "dateSLE1";
			((rightSLE)this.dateSLE1).Overwrite = overwriteBehavior.Auto;
			((rightSLE)this.dateSLE1).Owner = null;
			((SLE)this.dateSLE1).Picture = null;
			((rightSLE)this.dateSLE1).ProcessArrow = KeyHandling.Auto;
			((rightSLE)this.dateSLE1).ProcessEnter = KeyHandling.Auto;
			((rightSLE)this.dateSLE1).scrlMode = scrlModeBehavior.Auto;
			((rightSLE)this.dateSLE1).selectionOnFocus = focusBehavior.Auto;
			((SLE)this.dateSLE1).Size = new System.Drawing.Size(129, 20);
			((SLE)this.dateSLE1).TabIndex = 3;
			((SLE)this.dateSLE1).Text = "Robin";
			((rightSLE)this.dateSLE1).Type = default(SLEType);
			((SLE)this.dateSLE1).Value = null;
			((rightSLE)this.dateSLE1).zSetButton = KeyHandling.Auto;
			this.AutoScaleDimensions = new System.Drawing.SizeF((float)6, (float)13);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			((Control)this).ClientSize = new System.Drawing.Size(284, 261);
			((Control)this).Controls.Add(this.dateSLE1);
			((Control)this).Controls.Add(this.label1);
			((Control)this).Controls.Add(this.button1);
			((Control)this).Name = "Form2";
			((Control)this).Text = "Form2";
			((Control)this).ResumeLayout(false);
			((Control)this).PerformLayout();
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
