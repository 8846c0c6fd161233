/// <summary>
/// Start runs the runtime setup in Module1.__initialize, enables visual styles, opens one form
/// chosen from the first command-line argument and forces a garbage collection after it closes. The
/// setup records the entry module, turns the VO11 option off, calls the init routine of both
/// libraries and wraps any failure.
/// </summary>
internal class Module1
{
	internal static void __initialize()
	{
		try
		{
			Vulcan.Runtime.State.AppModule = typeof(global::WindowsFormsApplication1.Exe.Functions).Module;
			Vulcan.Runtime.State.CompilerOptionVO11 = false;
			rightSLE.Functions.__n9f7b49565799606c48825301();
			VulcanRTFuncs.Functions.__n9f7b49565799606c48825301();
		}
		catch (System.Exception exception)
		{
			// The inner exception keeps the original failure and its stack trace.
			throw new System.Exception("Error when executing code in INIT procedure", exception);
		}
	}
}

namespace WindowsFormsApplication1.Exe
{
	[System.Runtime.CompilerServices.CompilerGlobalScope]
	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
	internal sealed class Functions
	{
		private Functions()
		{
		}

		[System.STAThread]
		public static int Start()
		{
			Module1.__initialize();
			System.Windows.Forms.Application.EnableVisualStyles();
			System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
			// The form named by the first argument (Form1, Form3) is opened, Form2 otherwise; Run
			// returns once it closes.
			string[] aArgs = System.Environment.GetCommandLineArgs();
			// With no argument the empty string matches neither name, so Form2 opens.
			string cForm = aArgs.Length > 1 ? aArgs[1] : "";
			System.Windows.Forms.Application.Run(cForm == "Form1" ? new Form1() : cForm == "Form3" ? new Form3() : (System.Windows.Forms.Form)new Form2());
			// Collects, then blocks until pending finalizers have run, before returning 0.
			System.GC.Collect();
			System.GC.WaitForPendingFinalizers();
			return 0;
		}
	}
}
