/*
 * Tests the plan's gadgets: the toolbar choosing each gadget type, dragging, locking and closing,
 * and how each gadget reacts to parameter values. Place builds a Tool_Item at a known spot on the
 * plan panel. Feed loads values and their names into indata[0] and ticks the item's timer T, so
 * the gadget takes them at once. Events are raised directly through Ui rather than by real input.
 * Where a call opens a modal dialog or message box, Ui.Answer or Ui.FileDialog is armed first,
 * because that call does not return until the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using Thread = System.Threading.Thread;
using Timer = System.Windows.Forms.Timer;
using System.Windows.Forms;
using Tools;
using Xunit;

public class ToolsTests
{
    static Tool_Item Place(Plan plan, string type, string options = "new")
    {
        Tool_Item t = new Tool_Item(type, 7, plan.P, options);
        // The fixed start at 200,200 gives the drag checks known coordinates.
        t.C.Location = new Point(200, 200);
        t.C.Parent = plan.P;
        return t;
    }

    static void Feed(Tool_Item t, params string[] values)
    {
        string[] names = { "Параметр", "Уставка", "Уставка аварийной сигнализации", "Гистерезис" };
        t.indata[0] = new List<string>(values);
        // Names are taken in order, one per value, so Feed with no values leaves both lists empty;
        // this is how the tests produce Off.
        t.indata_name[0] = new List<string>(names).GetRange(0, values.Length);
        // Ticking T hands the fed values to the gadget before Feed returns.
        Ui.Tick(t.T);
    }

    [Fact]
    public void Toolbar_places_each_gadget_which_drags_locks_and_closes()
    {
        using (Plan plan = new Plan())
        {
            Panel bar = new Panel();
            bar.Parent = plan.P;
            Tool_board board = new Tool_board(bar);
            string[] types = { "Indicator", "Indicator_M", "Monitor", "Archive", "Label_" };
            Type[] gadgets = { typeof(Tools.Indicator_D.Gadget), typeof(Tools.Indicator_M.Gadget),
                typeof(Tools.Monitor.Gadget), typeof(Tools.Archive.Archive), typeof(Tools.Label_.Gadget) };
            for (int i = 0; i < bar.Controls.Count; i++)
            {
                // Hovering keeps the icon's window: a recreated one loses the click under Mono.
                IntPtr window = bar.Controls[i].Handle;
                Ui.Fire(bar.Controls[i], "MouseEnter", EventArgs.Empty);
                Ui.Fire(bar.Controls[i], "MouseLeave", EventArgs.Empty);
                Assert.Equal(window, bar.Controls[i].Handle);
                Ui.Fire(bar.Controls[i], "MouseClick", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                // Each icon's click sets board.TYPE, and its position in types picks the gadget
                // class expected.
                int n = Array.IndexOf(types, board.TYPE);
                Tool_Item t = Place(plan, board.TYPE);
                Assert.IsType(gadgets[n], t.C);

                // Indicator_M is dragged through its PB child; the other gadgets take mouse input
                // on themselves.
                Control surface = t.C is Tools.Indicator_M.Gadget ? Ui.Get<Control>(t.C, "PB") : t.C;
                Ui.Fire(surface, "MouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                Ui.Fire(surface, "MouseMove", new MouseEventArgs(MouseButtons.Left, 0, 12, 9, 0));
                Ui.Fire(surface, "MouseUp", new MouseEventArgs(MouseButtons.Left, 1, 12, 9, 0));
                // Pressed at (5,5) and moved to (12,9), the gadget shifts by (7,4): 200+7=207 and
                // 200+4=204.
                Assert.Equal(new Point(207, 204), t.C.Location);

                PictureBox cross = Ui.Get<PictureBox>(t.C, "P1_close");
                // Locking hides the close cross; after one tick of T_M, a drag towards (30,30)
                // still leaves the gadget where it was.
                t.BeholdState(true);
                Assert.False(cross.Visible);
                Ui.Tick(Ui.Get<Timer>(t.C, "T_M"));
                Ui.Fire(surface, "MouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                Ui.Fire(surface, "MouseMove", new MouseEventArgs(MouseButtons.Left, 0, 30, 30, 0));
                Assert.Equal(new Point(207, 204), t.C.Location);

                t.BeholdState(false);
                // Once unlocked, the cross disposes the gadget and stops the item's timer.
                Ui.Fire(cross, "MouseClick", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                Assert.True(t.C.IsDisposed);
                Assert.False(t.T.Enabled);
            }
            // Placing and closing gadgets leaves all five toolbar icons in place.
            Assert.Equal(5, bar.Controls.Count);
        }
    }

    [Fact]
    public void Indicator_M_shows_the_parameter_and_Off_without_input()
    {
        using (Plan plan = new Plan())
        {
            Tool_Item t = Place(plan, "Indicator_M");
            Feed(t, "25.0", "30.0");
            // The first value is shown, and the item passes on its input list as its output, the
            // same object.
            Assert.Equal("25.0", Ui.Get<string>(t.C, "parametr"));
            Assert.Same(t.indata, t.outdata);
            Feed(t);
            Assert.Equal("Off", Ui.Get<string>(t.C, "parametr"));
        }
    }

    [Fact]
    public void Digital_indicator_shows_the_value_its_option_button_selects()
    {
        using (Plan plan = new Plan())
        {
            Tool_Item t = Place(plan, "Indicator");
            Tools.Indicator_D.Gadget g = (Tools.Indicator_D.Gadget)t.C;
            // A new digital indicator starts on option "1", which shows the first value.
            Assert.Equal("1", t.options);
            Feed(t, "25.0", "30.0", "40.0", "1.5");
            Assert.Equal("25.0", Ui.Get<string>(g, "parametr"));

            // panel3 steps the option, so the next feed shows the second value.
            Ui.Click(g.panel3);
            Feed(t, "25.0", "30.0", "40.0", "1.5");
            Assert.Equal("2", t.options);
            Assert.Equal("30.0", Ui.Get<string>(g, "parametr"));

            // With four values fed, three more steps go from 2 through 3 and 4 and wrap back to 1.
            Ui.Click(g.panel3); Ui.Click(g.panel3); Ui.Click(g.panel3);
            string opt;
            t.set_options(out opt);
            Assert.Equal("1", opt);

            // With only one value fed, stepping to option 2 selects nothing, so Off is shown.
            Feed(t, "25.0");
            Ui.Click(g.panel3);
            Feed(t, "25.0");
            Assert.Equal("Off", Ui.Get<string>(g, "parametr"));
        }
    }

    [Fact]
    public void Journal_lists_only_changed_values_and_skips_none_close_Off()
    {
        using (Plan plan = new Plan())
        {
            Tool_Item t = Place(plan, "Monitor");
            ListBox list = Ui.Of<ListBox>(t.C);
            // The first feed logs one line per value, each ending in the name and the value.
            Feed(t, "25.0", "30.0");
            Assert.Equal(2, list.Items.Count);
            Assert.EndsWith(" Параметр: 25.0", list.Items[0].ToString());
            // Feeding the same values again adds nothing.
            Feed(t, "25.0", "30.0");
            Assert.Equal(2, list.Items.Count);
            // Only the changed parameter gets logged; "close" in the second slot adds no line.
            Feed(t, "26.0", "close");
            Assert.Equal(3, list.Items.Count);
            Assert.EndsWith(" Параметр: 26.0", list.Items[2].ToString());
            // "none" and "Off" add nothing, and the journal's options stay "new".
            Feed(t, "none", "Off");
            Assert.Equal(3, list.Items.Count);
            string opt;
            t.set_options(out opt);
            Assert.Equal("new", opt);
        }
    }

    [Fact]
    public void Archive_asks_a_name_records_the_parameter_and_pauses()
    {
        using (Plan plan = new Plan())
        {
            // The archive writes under Archive beside the program, and any t16.txt left over from
            // a previous run is removed first.
            Directory.CreateDirectory(Application.StartupPath + "/Archive");
            string file = Application.StartupPath + "/Archive/t16.txt";
            File.Delete(file);
            Tool_Item t = Place(plan, "Archive");
            // "set" opens the naming dialog as a child of the plan panel.
            t.set_parametr("set");
            Tools.Archive.SET_name ss = Ui.Of<Tools.Archive.SET_name>(plan.P);
            // Confirming with an empty name creates no file and leaves the dialog open.
            Ui.Click(ss.button1);
            Assert.False(File.Exists(file));
            ss.textBox1.Text = "t16";
            // The name gets .txt appended, and the dialog closes.
            Ui.Click(ss.button1);
            Assert.Equal("t16.txt", t.options);
            Assert.True(ss.IsDisposed);

            Feed(t, "25.0", "30.0");
            // Fed values arm REC_Delay; its tick writes BEGIN and then one line of date, time and
            // value.
            Timer rec = Ui.Get<Timer>(t.C, "REC_Delay");
            Assert.True(rec.Enabled);
            Ui.Tick(rec);
            string[] lines = File.ReadAllLines(file);
            Assert.Equal(2, lines.Length);
            Assert.Equal("BEGIN", lines[0]);
            // The date is everything before the last space, parsed in the current culture.
            Assert.Equal(DateTime.Now.Date, DateTime.Parse(lines[1].Substring(0, lines[1].LastIndexOf(' '))).Date);
            Assert.EndsWith(" 25.0", lines[1]);

            // An Off value is not recorded.
            Feed(t, "Off");
            Ui.Tick(rec);
            Assert.Equal(2, File.ReadAllLines(file).Length);

            PictureBox dot = Ui.Get<PictureBox>(t.C, "P2_rec");
            // The dot toggles recording: the first click stops REC_Delay and the second restarts
            // it. Locking the gadget disables the dot.
            Ui.Fire(dot, "MouseClick", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            Assert.False(rec.Enabled);
            Ui.Fire(dot, "MouseClick", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            Assert.True(rec.Enabled);
            t.BeholdState(true);
            Assert.False(dot.Enabled);

            // Unlinked with its file deleted, it writes no more to that file.
            Ui.Answer(DialogResult.Yes);
            // "delete" asks for confirmation, hence the Yes armed above; it removes the file and
            // resets options to "new".
            t.set_parametr("delete");
            Assert.Equal("new", t.options);
            Assert.False(File.Exists(file));
            Feed(t, "26.0");
            Ui.Tick(rec);
            Assert.False(File.Exists(file));
            // The gadget is linked and named again, so the cross has a file to remove.
            t.set_parametr("set");
            ss = Ui.Of<Tools.Archive.SET_name>(plan.P);
            ss.textBox1.Text = "t16";
            Ui.Click(ss.button1);

            t.BeholdState(false);
            PictureBox cross = Ui.Get<PictureBox>(t.C, "P1_close");
            // Cancel at the close prompt keeps the gadget; Yes disposes it and deletes its file.
            Ui.Answer(DialogResult.Cancel);
            Ui.Fire(cross, "MouseClick", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            Assert.False(t.C.IsDisposed);
            Ui.Answer(DialogResult.Yes);
            Ui.Fire(cross, "MouseClick", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            Assert.True(t.C.IsDisposed);
            Assert.False(File.Exists(file));

            // Linked but not yet named: the viewer finds the archive empty, and Yes at the cross
            // has no file to delete.
            Tool_Item u = Place(plan, "Archive");
            u.set_parametr("set");
            // OK is armed before P3_work's click, because the viewer's message blocks that click.
            Ui.Answer(DialogResult.OK);
            Ui.Fire(Ui.Get<PictureBox>(u.C, "P3_work"), "MouseClick", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            Ui.Answer(DialogResult.Yes);
            Ui.Fire(Ui.Get<PictureBox>(u.C, "P1_close"), "MouseClick", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            Assert.True(u.C.IsDisposed);
        }
    }

    [Fact]
    public void Archive_viewer_lists_all_rows_one_day_or_all_again()
    {
        // ru-RU reads the rows' day.month.year timestamps.
        Thread.CurrentThread.CurrentCulture = new CultureInfo("ru-RU");
        string[] rows = { "12.12.2026 9:00:00 BEGIN", "12.12.2026 9:00:10 25.0",
                          "13.12.2026 10:00:00 BEGIN", "13.12.2026 10:00:10 26.5" };
        Tools.Archive.WorkArchive w = new Tools.Archive.WorkArchive(rows, "t17.txt");
        ListBox list = Ui.Of<ListBox>(w);
        var chart = Ui.Of<System.Windows.Forms.DataVisualization.Charting.Chart>(w);
        // The full archive fills six list items, the last being 26.5 as a double, and puts three
        // points on the chart.
        Assert.Equal(6, list.Items.Count);
        Assert.Equal(26.5, (double)list.Items[5]);
        Assert.Equal(3, chart.Series[0].Points.Count);

        Ui.Of<DateTimePicker>(w).Value = new DateTime(2026, 12, 12);
        Button show = null, all = null;
        foreach (Control c in w.Controls)
        {
            if (c.Text == "Показать") show = (Button)c;
            if (c.Text == "Показать все") all = (Button)c;
        }
        // Showing 12 Dec keeps only that day's rows, listed as time then value, with BEGIN
        // appearing as "0".
        Ui.Fire(show, "Click", EventArgs.Empty);
        Assert.Equal(new object[] { "12.12.2026 9:00:00", "0", "12.12.2026 9:00:10", "25" }, list.Items.Cast<object>());
        // "Показать все" restores the full list, and the chart keeps its three points.
        Ui.Fire(all, "Click", EventArgs.Empty);
        Assert.Equal(6, list.Items.Count);
        Assert.Equal(3, chart.Series[0].Points.Count);

        Directory.CreateDirectory(Application.StartupPath + "/Archive");
        // The archive file is written with the same rows, so the exported copy can be compared
        // against them.
        File.WriteAllLines(Application.StartupPath + "/Archive/t17.txt", rows);
        string copy = Path.GetTempPath() + "t17-export.txt";
        File.Delete(copy);
        // The Save dialog is answered in advance, since Export blocks on it.
        Ui.FileDialog(copy, "Save");
        Ui.Fire(w.Controls.Cast<Control>().Single(c => c.Text == "Экспорт"), "Click", EventArgs.Empty);
        Assert.Equal(rows, File.ReadAllLines(copy));
        w.Dispose();

        Ui.Answer(DialogResult.OK);
        // With only a BEGIN row, the viewer shows a message, answered OK, and is already disposed
        // when the constructor returns.
        w = new Tools.Archive.WorkArchive(new[] { "13.12.2026 10:00:00 BEGIN" }, "t17.txt");
        Assert.True(w.IsDisposed);

        // Under a culture with a decimal point the values are read as written.
        Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        w = new Tools.Archive.WorkArchive(new[] { "12/12/2026 09:00:00 BEGIN", "12/12/2026 09:00:10 25.5" }, "t17.txt");
        // The invariant culture only has to hold while the constructor parses the rows; 25.5 was
        // read with its decimal point.
        Thread.CurrentThread.CurrentCulture = new CultureInfo("ru-RU");
        Assert.Equal(25.5, (double)Ui.Of<ListBox>(w).Items[1]);
        w.Dispose();
    }

    [Fact]
    public void Caption_says_Nadpis_and_changes_on_Enter_unless_locked()
    {
        using (Plan plan = new Plan())
        {
            Tool_Item t = Place(plan, "Label_");
            Label label = Ui.Get<Label>(t.C, "label1");
            TextBox box = Ui.Get<TextBox>(t.C, "textBox1");
            // A new caption reads Надпись. Clicking it opens the text box, Return commits the
            // text, and options then report that text.
            Assert.Equal("Надпись", label.Text);
            Ui.Click(label);
            Assert.True(box.Visible);
            box.Text = "Котёл 1";
            Ui.Key(box, Keys.Return);
            Assert.Equal("Котёл 1", label.Text);
            string opt;
            t.set_options(out opt);
            Assert.Equal("Котёл 1", opt);

            // Once locked, a click no longer opens the text box.
            t.BeholdState(true);
            Ui.Click(label);
            Assert.False(box.Visible);
        }
    }
}
