using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Raises a control's or timer's events as a user or the message loop would, and finds controls
/// and private state by name.
/// </summary>
static class Ui
{
    const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    public static void Fire(object o, string evt, EventArgs e)
    {
        for (Type t = o.GetType(); t != null; t = t.BaseType)
        {
            MethodInfo m = t.GetMethod("On" + evt, All, null, new[] { e.GetType() }, null)
                ?? t.GetMethod("On" + evt, All);
            if (m != null) { m.Invoke(o, new object[] { e }); return; }
        }
        throw new MissingMethodException(o.GetType().Name, "On" + evt);
    }

    public static void Click(Control c)
    {
        Fire(c, "Click", EventArgs.Empty);
        Fire(c, "MouseClick", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
    }

    public static void Tick(Timer t) { Fire(t, "Tick", EventArgs.Empty); }

    public static void Key(Control c, Keys k) { Fire(c, "KeyDown", new KeyEventArgs(k)); }

    /// <summary>
    /// Runs act on the next modal window, such as a message box or a dialog, once it is open.
    /// </summary>
    public static void Modal(Action<Form> act)
    {
        Timer t = new Timer();
        t.Interval = 50;
        int seen = 0;
        t.Tick += delegate
        {
            foreach (Form f in Application.OpenForms)
            {
                // Acts once the window has stood open for a few ticks, ready for input.
                if (!f.Modal || !f.Visible || ++seen < 4) continue;
                t.Dispose();
                act(f);
                return;
            }
        };
        t.Start();
    }

    /// <summary>
    /// Presses the button giving r in the next message box.
    /// </summary>
    public static void Answer(DialogResult r)
    {
        Modal(f => Find<Button>(f, b => b.Text == r.ToString()).PerformClick());
    }

    /// <summary>
    /// Types the path into the next file dialog and presses its button ("Open" or "Save").
    /// </summary>
    public static void FileDialog(string path, string button)
    {
        Modal(f =>
        {
            Find<ComboBox>(f, c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
            Find<Button>(f, b => b.Text == button).PerformClick();
        });
    }

    /// <summary>
    /// Lets the message loop run (timers, background replies) until done holds or the time is up.
    /// </summary>
    public static bool Pump(Func<bool> done, int ms)
    {
        DateTime end = DateTime.Now.AddMilliseconds(ms);
        while (!done() && DateTime.Now < end)
        {
            Application.DoEvents();
            System.Threading.Thread.Sleep(5);
        }
        return done();
    }

    public static T Find<T>(Control root, Func<T, bool> match) where T : Control
    {
        foreach (Control c in root.Controls)
        {
            if (c is T && match((T)c)) return (T)c;
            T d = Find(c, match);
            if (d != null) return d;
        }
        return null;
    }

    public static T Get<T>(object o, string field)
    {
        for (Type t = o.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(field, All);
            if (f != null) return (T)f.GetValue(o);
        }
        throw new MissingFieldException(o.GetType().Name, field);
    }

    public static Control Find(Control root, string name)
    {
        return root.Controls.Find(name, true).FirstOrDefault();
    }

    public static T Of<T>(Control root) where T : Control
    {
        return Find<T>(root, c => true);
    }
}

/// <summary>
/// A shown window holding the plan, as the program's main window holds it.
/// </summary>
class Plan : IDisposable
{
    public Form F = new Form();
    public Panel P = new Panel();

    public Plan()
    {
        F.Size = new System.Drawing.Size(900, 700);
        P.Dock = DockStyle.Fill;
        P.Parent = F;
        F.Show();
    }

    public void Dispose() { F.Dispose(); }
}
