/*
 * Prints the key-handling defaults of solvoVia.SLE, changes them, then creates two rightSLE
 * objects and prints their effective Arrow behaviour as one object's ProcessArrow is changed.
 * Start drives the whole run: it initializes the runtime first, prints each before/after pair,
 * waits for a key, then releases the objects and forces a garbage collection.
 */
using System;
using Vulcan;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using rightSLE_Test_from_Vulcan.Exe;

#pragma warning disable 1591

internal class Module1 {
    internal static void InitializeRuntime() {
        try {
            // The module of this assembly's Functions type is recorded before the two init calls
            // run.
            Vulcan.Runtime.State.AppModule = typeof(Functions).Module;
            rightSLE.Functions.__n9f7b49565799606c48825301();
            VulcanRTFuncs.Functions.__n9f7b49565799606c48825301();
        } catch (System.Exception exception) {
            // Any failure is rethrown under one message, with the original exception kept as the
            // inner exception.
            throw new System.Exception("Error when executing code in INIT procedure", exception);
        }
    }
}
namespace rightSLE_Test_from_Vulcan.Exe {
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilerGlobalScope]
    sealed internal class Functions {
        private Functions() {
        }
        /// <summary>
        /// These are class-level defaults on SLE, not settings of any one instance.
        /// </summary>
        public static void SetupRightSLE() {
            solvoVia.SLE.DefaultProcessEnter = solvoVia.KeyHandling.Process;
            solvoVia.SLE.DefaultProcessArrow = solvoVia.KeyHandling.Ignore;
            solvoVia.SLE.DefaultOverwrite = solvoVia.overwriteBehavior.Onkey;
        }
        public static void Start() {
            // This must come first, because the QOut calls below go through the runtime it sets
            // up.
            Module1.InitializeRuntime();
            VulcanRTFuncs.Functions.QOut("This is rightSLE's initial default setting for processing Enter:",__Usual.op_Implicit(solvoVia.SLE.DefaultProcessEnter));
            VulcanRTFuncs.Functions.QOut("This is rightSLE's initial default setting for processing Arrow:",__Usual.op_Implicit(solvoVia.SLE.DefaultProcessArrow));
            VulcanRTFuncs.Functions.QOut("   This is rightSLE's initial default setting for the InsertKey:",__Usual.op_Implicit(solvoVia.SLE.DefaultOverwrite));
            VulcanRTFuncs.Functions.QOut();
            VulcanRTFuncs.Functions.QOut("Changing RightSLE's defaults");
            // The same three values are printed just before and just after this call, so the
            // output shows exactly what it changed.
            SetupRightSLE();
            VulcanRTFuncs.Functions.QOut("This is rightSLE's current default setting for processing Enter:",__Usual.op_Implicit(solvoVia.SLE.DefaultProcessEnter));
            VulcanRTFuncs.Functions.QOut("This is rightSLE's current default setting for processing Arrow:",__Usual.op_Implicit(solvoVia.SLE.DefaultProcessArrow));
            VulcanRTFuncs.Functions.QOut("   This is rightSLE's current default setting for the InsertKey:",__Usual.op_Implicit(solvoVia.SLE.DefaultOverwrite));
            VulcanRTFuncs.Functions.QOut();
            // Both objects are created after the defaults were changed.
            var o1 = new solvoVia.rightSLE();
            var o2 = new solvoVia.rightSLE();
            VulcanRTFuncs.Functions.QOut("Initial effective Arrow behaviour on o1:",__Usual.op_Implicit(o1.EffectiveProcessArrow));
            VulcanRTFuncs.Functions.QOut("Initial effective Arrow behaviour on o2:",__Usual.op_Implicit(o2.EffectiveProcessArrow));
            VulcanRTFuncs.Functions.QOut();
            VulcanRTFuncs.Functions.QOut("Changing o1's Arrow setting to Process");
            // Only o1 is changed, so o2's output is the reference to compare against.
            o1.ProcessArrow = solvoVia.KeyHandling.Process;
            VulcanRTFuncs.Functions.QOut("Current effective Arrow behaviour on o1:",__Usual.op_Implicit(o1.EffectiveProcessArrow));
            VulcanRTFuncs.Functions.QOut("Current effective Arrow behaviour on o2:",__Usual.op_Implicit(o2.EffectiveProcessArrow));
            VulcanRTFuncs.Functions.QOut();
            VulcanRTFuncs.Functions.QOut("Changing o1's Arrow setting to Auto");
            // Auto is set on o1 only, and both objects are printed again for comparison.
            o1.ProcessArrow = solvoVia.KeyHandling.Auto;
            VulcanRTFuncs.Functions.QOut("Current effective Arrow behaviour on o1:",__Usual.op_Implicit(o1.EffectiveProcessArrow));
            VulcanRTFuncs.Functions.QOut("Current effective Arrow behaviour on o2:",__Usual.op_Implicit(o2.EffectiveProcessArrow));
            VulcanRTFuncs.Functions.QOut();
            // Waits for a key press so the output can be read before teardown.
            VulcanRTFuncs.Functions._wait();
            // Both references are cleared and a collection is forced, and WaitForPendingFinalizers
            // blocks until the finalizers queued by it have run.
            o1 = null;
            o2 = null;
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
    }
}
