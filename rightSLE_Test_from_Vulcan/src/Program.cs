/// <summary>
/// Runs the program through Functions.Start, without marking the main thread single-threaded
/// apartment, and returns no exit code.
/// </summary>
internal static class Program
{
    private static void Main() => rightSLE_Test_from_Vulcan.Exe.Functions.Start();
}
