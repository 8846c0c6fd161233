/*
 * Declares the option types shared by the edit control and its helpers. TransformFunc is a set of
 * bit flags for text transforms. winRect and winPoint keep their fields in declaration order so
 * they can be passed to native Windows calls. In solvoVia, every behaviour enum except
 * TemplateInfo gives Auto the value 0, so a field of those types that is never assigned reads as
 * Auto.
 */
using System;
using System.Windows.Forms;
using global::rightSLE.Internal;
using global::VulcanRTFuncs;

namespace rightSLE
{
    namespace Internal
    {
        /// <summary>
        /// Each member is a distinct power of two, so options combine with | and are tested with
        /// &amp;. For example, Left | Upper is 0x201, and (value &amp; Upper) != 0 detects
        /// upper-casing. None is 0 and matches no bit.
        /// </summary>
        [Flags]
        internal enum TransformFunc
        {
            Left = 1,
            Credit = 2,
            Date = 4,
            British = 8,
            NonTemplate = 0x10,
            Debit = 0x20,
            ZeroBlank = 0x40,
            ParenLeft = 0x80,
            ParenRight = 0x100,
            Upper = 0x200,
            None = 0
        }

        /// <summary>
        /// A window rectangle in pixels, laid out as the Windows API's RECT.
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential)]
        public struct winRect
        {
            /// <summary>
            /// Sequential layout fixes the field order, so reordering these fields changes what
            /// native code reads. Right and Bottom are edges, not sizes: Left 10 and Right 110 give
            /// a width of 110 - 10 = 100.
            /// </summary>
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        /// <summary>
        /// A point in pixels, laid out as the Windows API's POINT.
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential)]
        public struct winPoint
        {
            public int x;
            public int y;
        }
    }
}

namespace solvoVia
{
    public enum CalendarDoubleClickBehavior
    {
        Auto = 0,
        Today = 1,
        Calendar = 2
    }

    public enum FileType
    {
        Auto = 0,
        OpenDialog = 1,
        SaveDialog = 2
    }

    public enum ImageHandling
    {
        Auto = 0,
        InternalBitMap = 1,
        CustomBitmap = 2
    }

    public enum KeyHandling
    {
        Auto = 0,
        Process = 1,
        Ignore = 2,
        IgnoreAndSendOn = 3
    }

    public enum SLEType
    {
        Auto = 0,
        Character = 1,
        Numeric = 2,
        Date = 3,
        Logic = 4
    }

    /// <summary>
    /// Members 1 to 10 are consecutive codes, not bit flags, so they cannot be OR-ed together like
    /// TransformFunc. With no zero member, default(TemplateInfo) is an unnamed 0.
    /// </summary>
    public enum TemplateInfo
    {
        LeftJust = 1,
        DispCR = 2,
        SetDate = 3,
        BritDate = 4,
        InsNonTemp = 5,
        DispDB = 6,
        ZeroBlank = 7,
        NegInParen = 8,
        ConvUpper = 9,
        AlphaOnly = 10,
        DEFAULT_STRING_TEMPL_SIZE = 0x80
    }

    /// <summary>
    /// Members are listed out of numeric order, but each value from 0 to 6 appears exactly once.
    /// </summary>
    public enum focusBehavior
    {
        All = 3,
        Auto = 0,
        End = 2,
        Home = 1,
        Numeric = 5,
        RememberLast = 6,
        Trimmed = 4
    }

    public enum overwriteBehavior
    {
        Always = 1,
        Auto = 0,
        Never = 2,
        Onkey = 3
    }

    public enum scrlModeBehavior
    {
        Auto = 0,
        Full = 1,
        No = 3,
        Part = 2
    }
}
