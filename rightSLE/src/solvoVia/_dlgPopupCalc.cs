/*
 * Builds a calculator dialog: a right-aligned entry box, a memory label, a memory-key row, a
 * function-key row, a digit and operator keypad, and Quit and Save/Exit buttons. Quit carries
 * DialogResult.Cancel and is the CancelButton, so Escape or Quit closes the form with Cancel.
 * Save/Exit is the AcceptButton, so Enter clicks it, but it sets no DialogResult and so does not
 * close the form by itself.
 */
using System;
using System.Windows.Forms;
using VulcanRTFuncs;

namespace solvoVia
{
    /// <summary>
    /// Popup Calculator Dialog
    /// </summary>

    public class _dlgPopupCalc : System.Windows.Forms.Form
    {

        #region Windows Form Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        protected System.Windows.Forms.Button BMemRecall;
        protected System.Windows.Forms.Button BMemPlus;
        protected System.Windows.Forms.Button BMemMinus;
        protected System.Windows.Forms.Button BMemTimes;
        protected System.Windows.Forms.Button BMemClear;
        protected System.Windows.Forms.Button BPower;
        protected System.Windows.Forms.Button BPercent;
        protected System.Windows.Forms.Button BPlusMinus;
        protected System.Windows.Forms.Button BSquareRoot;
        protected System.Windows.Forms.Button BInvert;
        protected System.Windows.Forms.Button B7;
        protected System.Windows.Forms.Button B8;
        protected System.Windows.Forms.Button B9;
        protected System.Windows.Forms.Button Btimes;
        protected System.Windows.Forms.Button BClearEntry;
        protected System.Windows.Forms.Button B4;
        protected System.Windows.Forms.Button B5;
        protected System.Windows.Forms.Button B6;
        protected System.Windows.Forms.Button Bdivide;
        protected System.Windows.Forms.Button BClear;
        protected System.Windows.Forms.Button B1;
        protected System.Windows.Forms.Button B2;
        protected System.Windows.Forms.Button B3;
        protected System.Windows.Forms.Button BMinus;
        protected System.Windows.Forms.Button B0;
        protected System.Windows.Forms.Button BEquals;
        protected System.Windows.Forms.Button BDot;
        protected System.Windows.Forms.Button BPlus;
        protected System.Windows.Forms.Button QuitButton;
        protected System.Windows.Forms.Button SaveExitButton;
        /// <summary>
        /// Entry box at the top, text right-aligned like a calculator display.
        /// </summary>
        protected System.Windows.Forms.TextBox txtCalcSLE;
        protected System.Windows.Forms.Label ftMemory;
        private System.ComponentModel.IContainer components;
        public _dlgPopupCalc()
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

        /// <summary>
        /// Rows sit at y = 73, 102, 129, 158, 187 and 216, with columns about 39 pixels apart. B0
        /// is 71 wide and spans two columns. BEquals is 55 tall and covers rows 187 and 216 (187 +
        /// 55 = 242). SuspendLayout and ResumeLayout bracket the setup so layout runs once at the
        /// end.
        /// </summary>
        private void InitializeComponent()
        {
            this.ftMemory = new System.Windows.Forms.Label();
            this.BMemRecall = new System.Windows.Forms.Button();
            this.BMemPlus = new System.Windows.Forms.Button();
            this.BMemMinus = new System.Windows.Forms.Button();
            this.BMemTimes = new System.Windows.Forms.Button();
            this.BMemClear = new System.Windows.Forms.Button();
            this.BPower = new System.Windows.Forms.Button();
            this.BPercent = new System.Windows.Forms.Button();
            this.BPlusMinus = new System.Windows.Forms.Button();
            this.BSquareRoot = new System.Windows.Forms.Button();
            this.BInvert = new System.Windows.Forms.Button();
            this.B7 = new System.Windows.Forms.Button();
            this.B8 = new System.Windows.Forms.Button();
            this.B9 = new System.Windows.Forms.Button();
            this.Btimes = new System.Windows.Forms.Button();
            this.BClearEntry = new System.Windows.Forms.Button();
            this.B4 = new System.Windows.Forms.Button();
            this.B5 = new System.Windows.Forms.Button();
            this.B6 = new System.Windows.Forms.Button();
            this.Bdivide = new System.Windows.Forms.Button();
            this.BClear = new System.Windows.Forms.Button();
            this.B1 = new System.Windows.Forms.Button();
            this.B2 = new System.Windows.Forms.Button();
            this.B3 = new System.Windows.Forms.Button();
            this.BMinus = new System.Windows.Forms.Button();
            this.B0 = new System.Windows.Forms.Button();
            this.BDot = new System.Windows.Forms.Button();
            this.BPlus = new System.Windows.Forms.Button();
            this.QuitButton = new System.Windows.Forms.Button();
            this.SaveExitButton = new System.Windows.Forms.Button();
            this.BEquals = new System.Windows.Forms.Button();
            this.txtCalcSLE = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // ftMemory
            // 
            this.ftMemory.AutoSize = true;
            this.ftMemory.Location = new System.Drawing.Point(103, 45);
            this.ftMemory.Name = "ftMemory";
            this.ftMemory.Size = new System.Drawing.Size(84, 13);
            this.ftMemory.TabIndex = 1;
            this.ftMemory.Text = "Memory Content";
            this.ftMemory.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // BMemRecall
            // 
            this.BMemRecall.Location = new System.Drawing.Point(3, 73);
            this.BMemRecall.Name = "BMemRecall";
            this.BMemRecall.Size = new System.Drawing.Size(32, 23);
            this.BMemRecall.TabIndex = 2;
            this.BMemRecall.Text = "MR";
            this.BMemRecall.UseVisualStyleBackColor = true;
            // 
            // BMemPlus
            // 
            this.BMemPlus.Location = new System.Drawing.Point(41, 73);
            this.BMemPlus.Name = "BMemPlus";
            this.BMemPlus.Size = new System.Drawing.Size(33, 23);
            this.BMemPlus.TabIndex = 3;
            this.BMemPlus.Text = "M+";
            this.BMemPlus.UseVisualStyleBackColor = true;
            // 
            // BMemMinus
            // 
            this.BMemMinus.Location = new System.Drawing.Point(80, 73);
            this.BMemMinus.Name = "BMemMinus";
            this.BMemMinus.Size = new System.Drawing.Size(33, 23);
            this.BMemMinus.TabIndex = 4;
            this.BMemMinus.Text = "M-";
            this.BMemMinus.UseVisualStyleBackColor = true;
            // 
            // BMemTimes
            // 
            this.BMemTimes.Location = new System.Drawing.Point(119, 73);
            this.BMemTimes.Name = "BMemTimes";
            this.BMemTimes.Size = new System.Drawing.Size(33, 23);
            this.BMemTimes.TabIndex = 5;
            this.BMemTimes.Text = "Mx";
            this.BMemTimes.UseVisualStyleBackColor = true;
            // 
            // BMemClear
            // 
            this.BMemClear.Location = new System.Drawing.Point(158, 73);
            this.BMemClear.Name = "BMemClear";
            this.BMemClear.Size = new System.Drawing.Size(33, 23);
            this.BMemClear.TabIndex = 6;
            this.BMemClear.Text = "MC";
            this.BMemClear.UseVisualStyleBackColor = true;
            // 
            // BPower
            // 
            this.BPower.Location = new System.Drawing.Point(3, 102);
            this.BPower.Name = "BPower";
            this.BPower.Size = new System.Drawing.Size(33, 23);
            this.BPower.TabIndex = 7;
            this.BPower.Text = "^";
            this.BPower.UseVisualStyleBackColor = true;
            // 
            // BPercent
            // 
            this.BPercent.Location = new System.Drawing.Point(42, 102);
            this.BPercent.Name = "BPercent";
            this.BPercent.Size = new System.Drawing.Size(33, 23);
            this.BPercent.TabIndex = 8;
            this.BPercent.Text = "%";
            this.BPercent.UseVisualStyleBackColor = true;
            // 
            // BPlusMinus
            // 
            this.BPlusMinus.Location = new System.Drawing.Point(80, 102);
            this.BPlusMinus.Name = "BPlusMinus";
            this.BPlusMinus.Size = new System.Drawing.Size(33, 23);
            this.BPlusMinus.TabIndex = 9;
            this.BPlusMinus.Text = "+/-";
            this.BPlusMinus.UseVisualStyleBackColor = true;
            // 
            // BSquareRoot
            // 
            this.BSquareRoot.Location = new System.Drawing.Point(120, 102);
            this.BSquareRoot.Name = "BSquareRoot";
            this.BSquareRoot.Size = new System.Drawing.Size(33, 23);
            this.BSquareRoot.TabIndex = 10;
            this.BSquareRoot.Text = "Sq";
            this.BSquareRoot.UseVisualStyleBackColor = true;
            // 
            // BInvert
            // 
            this.BInvert.Location = new System.Drawing.Point(159, 102);
            this.BInvert.Name = "BInvert";
            this.BInvert.Size = new System.Drawing.Size(33, 23);
            this.BInvert.TabIndex = 11;
            this.BInvert.Text = "1/x";
            this.BInvert.UseVisualStyleBackColor = true;
            // 
            // B7
            // 
            this.B7.Location = new System.Drawing.Point(2, 129);
            this.B7.Name = "B7";
            this.B7.Size = new System.Drawing.Size(33, 26);
            this.B7.TabIndex = 12;
            this.B7.Text = "7";
            this.B7.UseVisualStyleBackColor = true;
            // 
            // B8
            // 
            this.B8.Location = new System.Drawing.Point(41, 129);
            this.B8.Name = "B8";
            this.B8.Size = new System.Drawing.Size(33, 26);
            this.B8.TabIndex = 13;
            this.B8.Text = "8";
            this.B8.UseVisualStyleBackColor = true;
            // 
            // B9
            // 
            this.B9.Location = new System.Drawing.Point(80, 129);
            this.B9.Name = "B9";
            this.B9.Size = new System.Drawing.Size(33, 26);
            this.B9.TabIndex = 14;
            this.B9.Text = "9";
            this.B9.UseVisualStyleBackColor = true;
            // 
            // Btimes
            // 
            this.Btimes.Location = new System.Drawing.Point(119, 129);
            this.Btimes.Name = "Btimes";
            this.Btimes.Size = new System.Drawing.Size(33, 26);
            this.Btimes.TabIndex = 15;
            this.Btimes.Text = "x";
            this.Btimes.UseVisualStyleBackColor = true;
            // 
            // BClearEntry
            // 
            this.BClearEntry.Location = new System.Drawing.Point(158, 129);
            this.BClearEntry.Name = "BClearEntry";
            this.BClearEntry.Size = new System.Drawing.Size(33, 26);
            this.BClearEntry.TabIndex = 16;
            this.BClearEntry.Text = "CE";
            this.BClearEntry.UseVisualStyleBackColor = true;
            // 
            // B4
            // 
            this.B4.Location = new System.Drawing.Point(2, 158);
            this.B4.Name = "B4";
            this.B4.Size = new System.Drawing.Size(33, 26);
            this.B4.TabIndex = 17;
            this.B4.Text = "4";
            this.B4.UseVisualStyleBackColor = true;
            // 
            // B5
            // 
            this.B5.Location = new System.Drawing.Point(41, 158);
            this.B5.Name = "B5";
            this.B5.Size = new System.Drawing.Size(33, 26);
            this.B5.TabIndex = 18;
            this.B5.Text = "5";
            this.B5.UseVisualStyleBackColor = true;
            // 
            // B6
            // 
            this.B6.Location = new System.Drawing.Point(80, 158);
            this.B6.Name = "B6";
            this.B6.Size = new System.Drawing.Size(33, 26);
            this.B6.TabIndex = 19;
            this.B6.Text = "6";
            this.B6.UseVisualStyleBackColor = true;
            // 
            // Bdivide
            // 
            this.Bdivide.Location = new System.Drawing.Point(118, 158);
            this.Bdivide.Name = "Bdivide";
            this.Bdivide.Size = new System.Drawing.Size(33, 26);
            this.Bdivide.TabIndex = 20;
            this.Bdivide.Text = "/";
            this.Bdivide.UseVisualStyleBackColor = true;
            // 
            // BClear
            // 
            this.BClear.Location = new System.Drawing.Point(157, 158);
            this.BClear.Name = "BClear";
            this.BClear.Size = new System.Drawing.Size(33, 26);
            this.BClear.TabIndex = 21;
            this.BClear.Text = "C";
            this.BClear.UseVisualStyleBackColor = true;
            // 
            // B1
            // 
            this.B1.Location = new System.Drawing.Point(2, 187);
            this.B1.Name = "B1";
            this.B1.Size = new System.Drawing.Size(33, 26);
            this.B1.TabIndex = 22;
            this.B1.Text = "1";
            this.B1.UseVisualStyleBackColor = true;
            // 
            // B2
            // 
            this.B2.Location = new System.Drawing.Point(41, 187);
            this.B2.Name = "B2";
            this.B2.Size = new System.Drawing.Size(33, 26);
            this.B2.TabIndex = 23;
            this.B2.Text = "2";
            this.B2.UseVisualStyleBackColor = true;
            // 
            // B3
            // 
            this.B3.Location = new System.Drawing.Point(80, 187);
            this.B3.Name = "B3";
            this.B3.Size = new System.Drawing.Size(33, 26);
            this.B3.TabIndex = 24;
            this.B3.Text = "3";
            this.B3.UseVisualStyleBackColor = true;
            // 
            // BMinus
            // 
            this.BMinus.Location = new System.Drawing.Point(119, 187);
            this.BMinus.Name = "BMinus";
            this.BMinus.Size = new System.Drawing.Size(33, 26);
            this.BMinus.TabIndex = 25;
            this.BMinus.Text = "-";
            this.BMinus.UseVisualStyleBackColor = true;
            // 
            // B0
            // 
            this.B0.Location = new System.Drawing.Point(2, 216);
            this.B0.Name = "B0";
            this.B0.Size = new System.Drawing.Size(71, 26);
            this.B0.TabIndex = 26;
            this.B0.Text = "0";
            this.B0.UseVisualStyleBackColor = true;
            // 
            // BDot
            // 
            this.BDot.Location = new System.Drawing.Point(80, 216);
            this.BDot.Name = "BDot";
            this.BDot.Size = new System.Drawing.Size(33, 26);
            this.BDot.TabIndex = 27;
            this.BDot.Text = ".";
            this.BDot.UseVisualStyleBackColor = true;
            // 
            // BPlus
            // 
            this.BPlus.Location = new System.Drawing.Point(119, 216);
            this.BPlus.Name = "BPlus";
            this.BPlus.Size = new System.Drawing.Size(33, 26);
            this.BPlus.TabIndex = 28;
            this.BPlus.Text = "+";
            this.BPlus.UseVisualStyleBackColor = true;
            // 
            // QuitButton
            // 
            this.QuitButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.QuitButton.Location = new System.Drawing.Point(1, 261);
            this.QuitButton.Name = "QuitButton";
            this.QuitButton.Size = new System.Drawing.Size(72, 26);
            this.QuitButton.TabIndex = 29;
            this.QuitButton.Text = "Quit";
            this.QuitButton.UseVisualStyleBackColor = true;
            // 
            // SaveExitButton
            // 
            this.SaveExitButton.Location = new System.Drawing.Point(104, 261);
            this.SaveExitButton.Name = "SaveExitButton";
            this.SaveExitButton.Size = new System.Drawing.Size(83, 26);
            this.SaveExitButton.TabIndex = 30;
            this.SaveExitButton.Text = "Save / Exit";
            this.SaveExitButton.UseVisualStyleBackColor = true;
            // 
            // BEquals
            // 
            this.BEquals.Location = new System.Drawing.Point(157, 187);
            this.BEquals.Name = "BEquals";
            this.BEquals.Size = new System.Drawing.Size(33, 55);
            this.BEquals.TabIndex = 31;
            this.BEquals.Text = "=";
            this.BEquals.UseVisualStyleBackColor = true;
            // 
            // txtCalcSLE
            // 
            this.txtCalcSLE.Location = new System.Drawing.Point(3, 12);
            this.txtCalcSLE.Name = "txtCalcSLE";
            this.txtCalcSLE.Size = new System.Drawing.Size(187, 20);
            this.txtCalcSLE.TabIndex = 1;
            this.txtCalcSLE.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // _dlgPopupCalc
            // 
            this.AcceptButton = this.SaveExitButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.QuitButton;
            this.ClientSize = new System.Drawing.Size(198, 296);
            this.Controls.Add(this.txtCalcSLE);
            this.Controls.Add(this.BEquals);
            this.Controls.Add(this.SaveExitButton);
            this.Controls.Add(this.QuitButton);
            this.Controls.Add(this.BPlus);
            this.Controls.Add(this.BDot);
            this.Controls.Add(this.B0);
            this.Controls.Add(this.BMinus);
            this.Controls.Add(this.B3);
            this.Controls.Add(this.B2);
            this.Controls.Add(this.B1);
            this.Controls.Add(this.BClear);
            this.Controls.Add(this.Bdivide);
            this.Controls.Add(this.B6);
            this.Controls.Add(this.B5);
            this.Controls.Add(this.B4);
            this.Controls.Add(this.BClearEntry);
            this.Controls.Add(this.Btimes);
            this.Controls.Add(this.B9);
            this.Controls.Add(this.B8);
            this.Controls.Add(this.B7);
            this.Controls.Add(this.BInvert);
            this.Controls.Add(this.BSquareRoot);
            this.Controls.Add(this.BPlusMinus);
            this.Controls.Add(this.BPercent);
            this.Controls.Add(this.BPower);
            this.Controls.Add(this.BMemClear);
            this.Controls.Add(this.BMemTimes);
            this.Controls.Add(this.BMemMinus);
            this.Controls.Add(this.BMemPlus);
            this.Controls.Add(this.BMemRecall);
            this.Controls.Add(this.ftMemory);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "_dlgPopupCalc";
            this.Text = "Calculator";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
