/// <summary>
/// Runs the program through Functions.Start on a single-threaded apartment thread and returns its
/// result as the exit code.
/// </summary>
internal static class Program
{
    [System.STAThread]
    private static int Main() => WindowsFormsApplication1.Exe.Functions.Start();
}
