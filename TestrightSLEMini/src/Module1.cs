/*
 * Startup setup that stores the executable's module in State, clears CompilerOptionVO11, then
 * calls both libraries' __n9f7b49565799606c48825301 routines in that order.
 */
using global::System;
using global::Vulcan.Runtime;

internal class Module1
{
    // Methods
    internal static void __Init()
    {
        try
        {
            State.AppModule = typeof(TestrightSLEMini.Exe.Functions).Module;
            State.CompilerOptionVO11 = false;
            rightSLE.Functions.__n9f7b49565799606c48825301();
            VulcanRTFuncs.Functions.__n9f7b49565799606c48825301();
        }
        catch (Exception obj2)
        {
            // The original failure is kept as the inner exception.
            throw new Exception("Error when executing code in INIT procedure", obj2);
        }
    }
}
