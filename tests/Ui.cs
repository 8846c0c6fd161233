using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives forms and fields in the tests: the programs' start-up, keys as Windows Forms hands them to a
/// control, protected members, and dialogs that a field opens modally.
/// </summary>
public static class Ui
{
    private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

    /// <summary>What the programs do first, in the culture that the expected texts are written in.</summary>
    public static void Start()
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = new CultureInfo("en-US");
        rightSLE.Functions.__n9f7b49565799606c48825301();
        VulcanRTFuncs.Functions.__n9f7b49565799606c48825301();
    }

    public static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, Any).GetValue(o);

    public static object Call(object o, string name, params object[] args) =>
        o.GetType().GetMethods(Any).First(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(o, args);

    /// <summary>A key going down; the character follows when the control lets it.</summary>
    public static KeyEventArgs Press(Control c, Keys key, char? ch = null)
    {
        var e = new KeyEventArgs(key);
        Call(c, "OnKeyDown", e);
        if (ch != null && !e.SuppressKeyPress)
        {
            Call(c, "OnKeyPress", new KeyPressEventArgs(ch.Value));
        }
        return e;
    }

    public static void Type(Control c, string text)
    {
        foreach (char ch in text)
        {
            Keys key = char.IsLetterOrDigit(ch) ? (Keys)char.ToUpper(ch) : ch == '.' ? Keys.OemPeriod : ch == '-' ? Keys.OemMinus : ch == ' ' ? Keys.Space : Keys.None;
            Press(c, key, ch);
        }
    }

    /// <summary>Real input from the desktop, through xdotool; the program then handles it.</summary>
    public static void Desktop(string xdotool)
    {
        using (var tool = System.Diagnostics.Process.Start("xdotool", xdotool))
        {
            tool.WaitForExit();
        }
        for (int i = 0; i < 20; i++)
        {
            Pump();
            System.Threading.Thread.Sleep(25);
        }
    }

    public static void Pump()
    {
        for (int i = 0; i < 5; i++)
        {
            Application.DoEvents();
        }
    }

    /// <summary>Runs open, which shows a modal T, and acts on the dialog once it is up.</summary>
    public static void Modal<T>(Action open, Action<T> act) where T : Form
    {
        var timer = new Timer { Interval = 50 };
        Exception failure = null;
        timer.Tick += (o, e) =>
        {
            T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
            if (dialog == null)
            {
                return;
            }
            timer.Stop();
            try
            {
                act(dialog);
            }
            catch (Exception ex)
            {
                failure = ex;
                dialog.Close();
            }
        };
        timer.Start();
        open();
        timer.Stop();
        if (failure != null)
        {
            throw new Exception("in the dialog", failure);
        }
    }
}
