using System;

namespace rightSLE.Internal {
    /// <summary>
    /// Each member is a distinct power of two, so several transforms can be combined in one value.
    /// </summary>
    [Flags]
    internal enum TransformFunc {
        None = 0,
        Left = 1,
        Credit = 2,
        Date = 4,
        British = 8,
        NonTemplate = 16,
        Debit = 32,
        ZeroBlank = 64,
        /// <summary>
        /// Two separate bits let the left and right parentheses be set independently.
        /// </summary>
        ParenLeft = 128,
        ParenRight = 256,
        Upper = 512,
    }
}
