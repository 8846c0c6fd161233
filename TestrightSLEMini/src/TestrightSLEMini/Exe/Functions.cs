/*
 * Entry point that initializes the runtime through Module1.__Init, runs Form1's message loop until
 * the form closes, then collects garbage and waits for finalizers before returning 0.
 */
namespace TestrightSLEMini.Exe
{
    using global::System;
    using global::System.Runtime.CompilerServices;
    using global::System.Runtime.InteropServices;
    using global::System.Windows.Forms;

    [CompilerGlobalScope]
    [StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto)]
    internal sealed class Functions
    {
        // Methods
        private Functions()
        {
        }

        [STAThread]
        public static int Start()
        {
            Module1.__Init();
            Application.EnableVisualStyles();
            // This must run before the first window is created, or WinForms throws
            // InvalidOperationException.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
            GC.Collect();
            GC.WaitForPendingFinalizers();
            return 0;
        }
    }
}
