using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true, MaxParallelThreads = 1)]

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

    /// <summary>A form holding the controls one below the other, shown.</summary>
    public static Form Holding(params Control[] controls)
    {
        var form = new Form { ClientSize = new Size(400, 300) };
        for (int i = 0; i < controls.Length; i++)
        {
            controls[i].Location = new Point(10, 10 + 40 * i);
            controls[i].TabIndex = i;
            form.Controls.Add(controls[i]);
        }
        form.Show();
        Pump();
        return form;
    }

    /// <summary>A field of the object, declared in its class or a base class.</summary>
    public static T Field<T>(object o, string name)
    {
        Type type = o.GetType();
        while (type.GetField(name, Any) == null)
        {
            type = type.BaseType;
        }
        return (T)type.GetField(name, Any).GetValue(o);
    }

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
        Settle();
    }

    /// <summary>Lets a dialog finish filling itself (the file dialogs list folders on a thread of their own).</summary>
    public static void Settle()
    {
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

    /// <summary>A mouse event as Windows Forms hands it to the control.</summary>
    public static void Mouse(Control c, string on, Point p, MouseButtons button = MouseButtons.Left, int clicks = 1) =>
        Call(c, on, new MouseEventArgs(button, clicks, p.X, p.Y, 0));

    /// <summary>The middle of a day's cell in the calendar's grid.</summary>
    public static Point Cell(solvoVia.Calendar calendar, DateTime day)
    {
        int width = Field<int>(calendar, "liWidth") / 7, height = Field<int>(calendar, "liHeight") / 7;
        int first = calendar.CastDate2Column(new DateTime(day.Year, day.Month, 1));
        int row = (day.Day + first - 2) / 7 + 1;
        return new Point((calendar.CastDate2Column(day) - 1) * width + width / 2, Field<int>(calendar, "liHead") + row * height + height / 2);
    }

    /// <summary>Clicks a day, then double-clicks it, as a user picks it.</summary>
    public static void Pick(solvoVia.Calendar calendar, DateTime day)
    {
        Point p = Cell(calendar, day);
        Mouse(calendar, "OnMouseUp", p);
        Mouse(calendar, "OnMouseDoubleClick", p, MouseButtons.Left, 2);
    }

    /// <summary>A popup placed just below the field (a window manager's frame may shift it a little).</summary>
    public static void Below(Rectangle field, Form popup)
    {
        Assert.InRange(popup.Left - field.Left, 0, 5);
        Assert.InRange(popup.Top - field.Bottom, 0, 35);
    }

    public static MenuItem Menu(Control c, string caption) => c.ContextMenu.MenuItems.Cast<MenuItem>().First(m => m.Text == caption);

    /// <summary>Runs open, which shows a modal T, and acts on the dialog once it is up.</summary>
    public static void Modal<T>(Action open, Action<T> act) where T : Form
    {
        var timer = new Timer { Interval = 50 };
        Exception failure = null;
        timer.Tick += (o, e) =>
        {
            T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && f.Modal);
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
