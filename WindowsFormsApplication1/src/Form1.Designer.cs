namespace WindowsFormsApplication1
{
	using System;
	using Vulcan;
	using VulcanRTFuncs;
	using System.Drawing;
	using System.Windows.Forms;
	using System.ComponentModel;
	using solvoVia;

	public partial class Form1
	{
		private solvoVia.rightSLE rightSLE1;
		private solvoVia.rightSLE rightSLE2;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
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
			this.rightSLE1 = new solvoVia.rightSLE();
			this.rightSLE2 = new solvoVia.rightSLE();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			((Control)this).SuspendLayout();
			((SLE)this.rightSLE1).__CurPos = 1;
			((SLE)this.rightSLE1).AutoFocusChange = false;
			((rightSLE)this.rightSLE1).CustomBitmapHandling = ImageHandling.Auto;
			((SLE)this.rightSLE1).FieldSpec = "Char_50_Caps";
			((SLE)this.rightSLE1).Location = new System.Drawing.Point(167, 75);
			((SLE)this.rightSLE1).Name = "rightSLE1";
			((rightSLE)this.rightSLE1).Overwrite = overwriteBehavior.Auto;
			((rightSLE)this.rightSLE1).Owner = null;
			((SLE)this.rightSLE1).Picture = null;
			((rightSLE)this.rightSLE1).ProcessArrow = KeyHandling.Auto;
			((rightSLE)this.rightSLE1).ProcessEnter = KeyHandling.Ignore;
			((rightSLE)this.rightSLE1).scrlMode = scrlModeBehavior.Auto;
			((rightSLE)this.rightSLE1).selectionOnFocus = focusBehavior.Auto;
			((SLE)this.rightSLE1).Size = new System.Drawing.Size(316, 20);
			((SLE)this.rightSLE1).TabIndex = 0;
			((rightSLE)this.rightSLE1).Type = default(SLEType);
			((rightSLE)this.rightSLE1).zSetButton = KeyHandling.Auto;
			((SLE)this.rightSLE2).__CurPos = 1;
			((SLE)this.rightSLE2).AutoFocusChange = false;
			((rightSLE)this.rightSLE2).CustomBitmapHandling = ImageHandling.Auto;
			((SLE)this.rightSLE2).FieldSpec = null;
			((SLE)this.rightSLE2).Location = new System.Drawing.Point(167, 105);
			((SLE)this.rightSLE2).Name = "rightSLE2";
			((rightSLE)this.rightSLE2).Overwrite = overwriteBehavior.Auto;
			((rightSLE)this.rightSLE2).Owner = null;
			((SLE)this.rightSLE2).Picture = null;
			((rightSLE)this.rightSLE2).ProcessArrow = KeyHandling.Auto;
			((rightSLE)this.rightSLE2).ProcessEnter = KeyHandling.Auto;
			((rightSLE)this.rightSLE2).scrlMode = scrlModeBehavior.Auto;
			((rightSLE)this.rightSLE2).selectionOnFocus = focusBehavior.Auto;
			((SLE)this.rightSLE2).Size = new System.Drawing.Size(316, 20);
			((SLE)this.rightSLE2).TabIndex = 1;
			((rightSLE)this.rightSLE2).Type = default(SLEType);
			((rightSLE)this.rightSLE2).zSetButton = KeyHandling.Auto;
			this.textBox1.Location = new System.Drawing.Point(167, 142);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(316, 20);
			this.textBox1.TabIndex = 2;
			this.label1.AutoSize = true;
			((Control)this.label1).Location = new System.Drawing.Point(108, 78);
			((Control)this.label1).Name = "label1";
			((Control)this.label1).Size = new System.Drawing.Size(53, 13);
			((Control)this.label1).TabIndex = 3;
			((Control)this.label1).Text = "rightSLE1";
			this.label2.AutoSize = true;
			((Control)this.label2).Location = new System.Drawing.Point(108, 108);
			((Control)this.label2).Name = "label2";
			((Control)this.label2).Size = new System.Drawing.Size(53, 13);
			((Control)this.label2).TabIndex = 4;
			((Control)this.label2).Text = "rightSLE2";
			this.label3.AutoSize = true;
			((Control)this.label3).Location = new System.Drawing.Point(109, 145);
			((Control)this.label3).Name = "label3";
			((Control)this.label3).Size = new System.Drawing.Size(52, 13);
			((Control)this.label3).TabIndex = 5;
			((Control)this.label3).Text = "TextBox1";
			this.AutoScaleDimensions = new System.Drawing.SizeF((float)6, (float)13);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			((Control)this).ClientSize = new System.Drawing.Size(609, 352);
			((Control)this).Controls.Add(this.label3);
			((Control)this).Controls.Add(this.label2);
			((Control)this).Controls.Add(this.label1);
			((Control)this).Controls.Add(this.textBox1);
			((Control)this).Controls.Add(this.rightSLE2);
			((Control)this).Controls.Add(this.rightSLE1);
			((Control)this).Name = "Form1";
			((Control)this).Text = "Form1";
			((Control)this).ResumeLayout(false);
			((Control)this).PerformLayout();
		}
	}
}
