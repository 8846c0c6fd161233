using System;
using System.Drawing;
using System.Windows.Forms;
using Vulcan;
using VulcanRTFuncs;
using solvoVia.wpf;
using WpfKey = System.Windows.Input.Key;

namespace solvoVia.wpf
{
    /// <summary>
    /// The picture functions of a picture, set at the 1-based index of their letter in "BCDERXZ(!A".
    /// </summary>
    public class PictureFuncFlags
    {
        public bool[] funcArray = new bool[11];
    }
}

namespace solvoVia
{
    /// <summary>
    /// A text box that edits through a picture mask (EditMask) when it has a Picture or a FieldSpec,
    /// and is a plain text box otherwise.
    /// </summary>
    public class SLE : TextBox
    {
        // Given their values by the library's start-up, rightSLE.Functions.__n9f7b49565799606c48825301.
        private static KeyHandling nDefaultProcessEnter;
        private static KeyHandling nDefaultProcessArrow;
        private static overwriteBehavior nDefaultOverwrite;

        protected EditMask oEditString;
        protected PictureSpec oFieldSpec;
        protected bool lFSAddedByClass;
        protected string cFieldSpec;
        protected string cClassFieldSpec;
        protected string cPicture;
        protected SLEType nType;
        protected overwriteBehavior nOverwrite;
        protected scrlModeBehavior nScrlMode;
        protected KeyHandling nProcessEnter;
        protected KeyHandling nProcessArrow;
        protected focusBehavior nSelectionOnFocus;
        protected int nLastSelectionStart;
        // Set while the mask writes the text, so that the write is not sent through the mask again.
        private bool lMaskWrites;

        /// <summary>
        /// Setting a default to Auto stores the library's own value, so a default is always concrete.
        /// </summary>
        public static KeyHandling DefaultProcessEnter
        {
            get { return nDefaultProcessEnter; }
            set { nDefaultProcessEnter = value == KeyHandling.Auto ? KeyHandling.Process : value; }
        }

        public static KeyHandling DefaultProcessArrow
        {
            get { return nDefaultProcessArrow; }
            set { nDefaultProcessArrow = value == KeyHandling.Auto ? KeyHandling.Process : value; }
        }

        public static overwriteBehavior DefaultOverwrite
        {
            get { return nDefaultOverwrite; }
            set { nDefaultOverwrite = value == overwriteBehavior.Auto ? overwriteBehavior.Never : value; }
        }

        public KeyHandling EffectiveProcessArrow => nProcessArrow == KeyHandling.Auto ? nDefaultProcessArrow : nProcessArrow;

        private KeyHandling EffectiveProcessEnter => nProcessEnter == KeyHandling.Auto ? nDefaultProcessEnter : nProcessEnter;

        private overwriteBehavior EffectiveOverwrite => nOverwrite == overwriteBehavior.Auto ? nDefaultOverwrite : nOverwrite;

        /// <summary>
        /// The caret as a 1-based position.
        /// </summary>
        public int __CurPos
        {
            get { return SelectionStart + 1; }
            set { Select(Math.Max(value - 1, 0), 0); }
        }

        /// <summary>
        /// Caret (1-based) and selection length as they were when the last key went down.
        /// </summary>
        public int __SavedCurPos { get; protected set; }

        public int __SavedCurLen { get; protected set; }

        /// <summary>
        /// Focus moves on once the last edit position of the mask is filled.
        /// </summary>
        public bool AutoFocusChange { get; set; }

        public override string Text
        {
            get { return base.Text; }
            set
            {
                if (oEditString == null || lMaskWrites || value == oEditString.AsString())
                {
                    base.Text = value;
                }
                else
                {
                    Masked(() => oEditString.Text = value);
                }
            }
        }

        /// <summary>
        /// The text as a value: through the field spec's Val, else unformatted by picture and type,
        /// else the text itself. Setting NIL changes nothing.
        /// </summary>
        public __Usual Value
        {
            get
            {
                if (oFieldSpec != null)
                {
                    return oFieldSpec.Val(Text);
                }
                return oEditString == null ? Text : Unmasked();
            }
            set
            {
                if (!Functions.IsNil(value))
                {
                    Text = value.ToString();
                }
            }
        }

        public string Picture
        {
            get { return cPicture; }
            set
            {
                if (value != cPicture)
                {
                    cPicture = value;
                    BuildMask();
                }
            }
        }

        /// <summary>
        /// The name of a PictureSpec class whose type, picture, length and decimals set up the mask.
        /// Null or empty means no spec, or the spec that the class itself added.
        /// </summary>
        public string FieldSpec
        {
            get { return cFieldSpec; }
            set
            {
                cFieldSpec = value;
                ApplyFieldSpec();
            }
        }

        protected string _FieldSpec
        {
            get { return cClassFieldSpec; }
            set
            {
                cClassFieldSpec = value;
                ApplyFieldSpec();
            }
        }

        private void ApplyFieldSpec()
        {
            string cName = !string.IsNullOrEmpty(cFieldSpec) ? cFieldSpec : lFSAddedByClass ? cClassFieldSpec : null;
            oFieldSpec = string.IsNullOrEmpty(cName) ? null : global::rightSLE.Functions.CreateClass(cName) as PictureSpec;
            BuildMask();
        }

        /// <summary>
        /// The text unformatted by the mask's picture and type ("CCNDL" holds the Unformat type letter at
        /// the index of each SLEType; Auto edits as Character).
        /// </summary>
        private __Usual Unmasked() => Functions.Unformat(Text, oEditString.Picture, "CCNDL"[(int)oEditString.Type].ToString());

        private void Masked(Action oAction)
        {
            bool lOld = lMaskWrites;
            lMaskWrites = true;
            try
            {
                oAction();
            }
            finally
            {
                lMaskWrites = lOld;
            }
        }

        /// <summary>
        /// Makes the mask from the picture, type, overwrite and scroll settings, the field spec filling
        /// in what the field leaves unset. The value shown so far is shown again through the new mask.
        /// </summary>
        protected void BuildMask()
        {
            string cPic = cPicture;
            SLEType nMaskType = nType;
            string cDefaultTemplate = null;
            if (oFieldSpec != null)
            {
                if (nMaskType == SLEType.Auto)
                {
                    nMaskType = oFieldSpec.Type;
                }
                if (oFieldSpec.Length > 0 && nMaskType == SLEType.Numeric)
                {
                    cDefaultTemplate = oFieldSpec.Decimals == 0 ? new string('9', oFieldSpec.Length)
                        : new string('9', oFieldSpec.Length - oFieldSpec.Decimals - 1) + "." + new string('9', oFieldSpec.Decimals);
                }
                else if (oFieldSpec.Length > 0 && nMaskType == SLEType.Character)
                {
                    cDefaultTemplate = new string('X', oFieldSpec.Length);
                }
                if (string.IsNullOrEmpty(cPic))
                {
                    cPic = !string.IsNullOrEmpty(oFieldSpec.Picture) ? oFieldSpec.Picture : nMaskType == SLEType.Date ? "@D" : cDefaultTemplate;
                }
            }
            string cKeep = oEditString == null ? Text
                : oEditString.IsEmpty ? "" : Unmasked().ToString();
            if (string.IsNullOrEmpty(cPic))
            {
                oEditString = null;
                Masked(() => Text = cKeep);
                return;
            }
            Masked(() => oEditString = new EditMask(this, cPic, nMaskType, EffectiveOverwrite, cDefaultTemplate, nScrlMode == scrlModeBehavior.Auto ? scrlModeBehavior.Full : nScrlMode));
            if (cKeep.Trim().Length > 0)
            {
                Text = cKeep;
            }
        }

        /// <summary>
        /// Enter reaches OnKeyDown whatever the form's accept button.
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
        {
            return (keyData & Keys.KeyCode) == Keys.Enter || base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            __SavedCurPos = SelectionStart + 1;
            __SavedCurLen = SelectionLength;
            base.OnKeyDown(e);
            if (e.Handled)
            {
                return;
            }
            if (e.KeyCode == Keys.Enter)
            {
                // Process moves on and Ignore eats the key; IgnoreAndSendOn lets it reach KeyPress.
                if (EffectiveProcessEnter == KeyHandling.Process)
                {
                    MoveFocus(true);
                }
                e.SuppressKeyPress = EffectiveProcessEnter != KeyHandling.IgnoreAndSendOn;
                return;
            }
            if ((e.KeyCode == Keys.Up || e.KeyCode == Keys.Down) && EffectiveProcessArrow == KeyHandling.Process)
            {
                MoveFocus(e.KeyCode == Keys.Down);
                e.SuppressKeyPress = true;
                return;
            }
            if (oEditString == null || e.Modifiers != Keys.None)
            {
                return;
            }
            // EditMask compares with WPF's key codes; the decimal keys are decimal keys in numbers only.
            WpfKey nKey = WpfKey.None;
            switch (e.KeyCode)
            {
                case Keys.Left: nKey = WpfKey.Left; break;
                case Keys.Right: nKey = WpfKey.Right; break;
                case Keys.Home: nKey = WpfKey.Home; break;
                case Keys.End: nKey = WpfKey.End; break;
                case Keys.Delete: nKey = ReadOnly ? WpfKey.None : WpfKey.Delete; break;
                case Keys.Back: nKey = ReadOnly ? WpfKey.None : WpfKey.Back; break;
                case Keys.OemPeriod: nKey = oEditString.Type == SLEType.Numeric ? WpfKey.OemPeriod : WpfKey.None; break;
                case Keys.Decimal: nKey = oEditString.Type == SLEType.Numeric ? WpfKey.Decimal : WpfKey.None; break;
            }
            if (nKey != WpfKey.None)
            {
                Masked(() => oEditString.ProcessKeyEvent((int)nKey));
                e.SuppressKeyPress = true;
            }
            else if (ReadOnly && (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back))
            {
                e.SuppressKeyPress = true;
            }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (e.Handled || oEditString == null || char.IsControl(e.KeyChar))
            {
                return;
            }
            e.Handled = true;
            if (ReadOnly)
            {
                return;
            }
            char cKey = e.KeyChar;
            Masked(() =>
            {
                if (cKey == ' ' || cKey == 'X')
                {
                    // Their codes equal Key.Delete and Key.Decimal, so they are typed the way
                    // ProcessKeyEvent types any other character.
                    int iCurPos = __SavedCurPos;
                    if (__SavedCurLen > 0 && !oEditString.IsEmpty)
                    {
                        oEditString.DeleteSelection(iCurPos, iCurPos + __SavedCurLen);
                    }
                    oEditString.ProcessChar(cKey.ToString());
                }
                else
                {
                    oEditString.ProcessKeyEvent(cKey);
                }
            });
            if (AutoFocusChange && __CurPos > oEditString.PrevEditPos(oEditString.TemplateLength))
            {
                MoveFocus(true);
            }
        }

        private void MoveFocus(bool lForward)
        {
            Control oContainer = (Control)FindForm() ?? Parent;
            oContainer?.SelectNextControl(this, lForward, true, true, true);
        }

        /// <summary>
        /// Places the caret or selection as selectionOnFocus says; Auto is Home.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            switch (nSelectionOnFocus)
            {
                case focusBehavior.End:
                    Select(TextLength, 0);
                    break;
                case focusBehavior.All:
                    SelectAll();
                    break;
                case focusBehavior.Trimmed:
                    Select(0, Text.TrimEnd().Length);
                    break;
                case focusBehavior.Numeric:
                    int nDecimal = Text.IndexOf(System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
                    Select(nDecimal < 0 ? TextLength : nDecimal, 0);
                    break;
                case focusBehavior.RememberLast:
                    Select(Math.Min(nLastSelectionStart, TextLength), 0);
                    break;
                default:
                    Select(0, 0);
                    oEditString?.TestFirstChar();
                    break;
            }
        }

        protected override void OnLostFocus(EventArgs e)
        {
            nLastSelectionStart = SelectionStart;
            base.OnLostFocus(e);
        }
    }

    /// <summary>
    /// The entry field of the library: an SLE with an optional button beside it (SLEButton), a
    /// Cut/Copy/Paste/Undo menu, an owner for late-bound calls and helpers for its popups.
    /// </summary>
    public class rightSLE : SLE
    {
        protected object oOwner;
        protected SLEButton oPB;
        protected string cImageName;
        protected ImageHandling nCustomBitmapHandling;

        public rightSLE()
        {
            ContextMenu = new ContextMenu(new[]
            {
                new MenuItem(rightSLEStrings.Cut, (o, e) => { Cut(); Text = Text; }),
                new MenuItem(rightSLEStrings.Copy, (o, e) => Copy()),
                new MenuItem(rightSLEStrings.Paste, (o, e) => { Paste(); Text = Text; }),
                new MenuItem(rightSLEStrings.Undo, (o, e) => { Undo(); Text = Text; }),
            });
        }

        public SLEType Type
        {
            get { return nType; }
            set
            {
                if (value != nType)
                {
                    nType = value;
                    BuildMask();
                }
            }
        }

        public overwriteBehavior Overwrite
        {
            get { return nOverwrite; }
            set
            {
                if (value != nOverwrite)
                {
                    nOverwrite = value;
                    BuildMask();
                }
            }
        }

        public scrlModeBehavior scrlMode
        {
            get { return nScrlMode; }
            set
            {
                if (value != nScrlMode)
                {
                    nScrlMode = value;
                    BuildMask();
                }
            }
        }

        public focusBehavior selectionOnFocus
        {
            get { return nSelectionOnFocus; }
            set { nSelectionOnFocus = value; }
        }

        public KeyHandling ProcessEnter
        {
            get { return nProcessEnter; }
            set { nProcessEnter = value; }
        }

        public KeyHandling ProcessArrow
        {
            get { return nProcessArrow; }
            set { nProcessArrow = value; }
        }

        public KeyHandling zSetButton { get; set; }

        /// <summary>
        /// The object whose methods the field's popups call by name; the field's form unless set.
        /// </summary>
        public object Owner
        {
            get { return oOwner ?? (oOwner = FindForm()); }
            set { oOwner = value; }
        }

        public ImageHandling CustomBitmapHandling
        {
            get { return nCustomBitmapHandling; }
            set
            {
                nCustomBitmapHandling = value;
                if (oPB != null)
                {
                    AssignImage(cImageName);
                }
            }
        }

        /// <summary>
        /// What the field's button does; nothing here.
        /// </summary>
        public virtual void HandleButton()
        {
        }

        /// <summary>
        /// Gives the field its button with the named bitmap: from the library's resources, or with
        /// CustomBitmap from the file name.bmp beside the program.
        /// </summary>
        public void AssignImage(string cName)
        {
            cImageName = cName;
            if (oPB == null)
            {
                oPB = new SLEButton(this);
                oPB.TabStop = false;
            }
            if (nCustomBitmapHandling == ImageHandling.CustomBitmap)
            {
                string cFile = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, cName + ".bmp");
                oPB.Image = System.IO.File.Exists(cFile) ? new Bitmap(cFile) : null;
            }
            else
            {
                oPB.Image = Properties.Resources.ResourceManager.GetObject(cName) as Bitmap;
            }
            PlaceButton();
        }

        private void PlaceButton()
        {
            if (oPB != null)
            {
                oPB.Parent = Parent;
                oPB.SetBounds(Right, Top, Height, Height);
            }
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            PlaceButton();
        }

        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
            PlaceButton();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            PlaceButton();
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            if (oPB != null)
            {
                oPB.Enabled = Enabled;
            }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (oPB != null)
            {
                // Placed again once shown, after the form has scaled its controls.
                PlaceButton();
                oPB.Visible = Visible;
            }
        }

        /// <summary>
        /// Places a popup next to the field: below it, or above where the screen has no room below,
        /// inside the working area.
        /// </summary>
        public void SetOrigin(Form oDialog)
        {
            Rectangle rField = Parent == null ? Bounds : Parent.RectangleToScreen(Bounds);
            Rectangle rWork = Screen.FromRectangle(rField).WorkingArea;
            int nTop = rField.Bottom + oDialog.Height <= rWork.Bottom ? rField.Bottom : rField.Top - oDialog.Height;
            oDialog.StartPosition = FormStartPosition.Manual;
            oDialog.Location = new Point(Math.Max(rWork.Left, Math.Min(rField.Left, rWork.Right - oDialog.Width)), Math.Max(rWork.Top, nTop));
        }

        /// <summary>
        /// Keeps a leading minus, the digits and the decimal separator of the text.
        /// </summary>
        public string RemoveFormatting(string cText)
        {
            string cSign = cText.TrimStart().StartsWith("-") ? "-" : "";
            if (oEditString != null)
            {
                return cSign + oEditString.RemoveFormatting(cText);
            }
            string cDecSep = System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
            System.Text.StringBuilder oResult = new System.Text.StringBuilder();
            foreach (char c in cText)
            {
                if (char.IsDigit(c) || cDecSep.IndexOf(c) >= 0)
                {
                    oResult.Append(c);
                }
            }
            return cSign + oResult.ToString();
        }
    }
}
