/*
 * Drives the main monitor window the way a user does: menus, the "+" tile, toolbar icons and
 * marker drags. Its private lists (devices, list panels, binds, gadgets) are read by name through
 * Ui.Get. Refresh ticks the refresh timers by hand, so link and value changes appear at fixed
 * points. Add, Place and Drop chain into longer scenarios, and ProjectMenuTests reuses Menu and
 * Devices to run the project menu from save to exit.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NorteNo;
using NorteNo.Components;
using NorteNo.Components.AllComp;
using ObriVo;
using Tools;
using Xunit;
using Timer = System.Windows.Forms.Timer;

/// <summary>
/// The main window, driven through its own menus, buttons and markers.
/// </summary>
public class MonitorTests
{
    static Global_Monitor Open(bool reset = true)
    {
        // Without a reset, a test can seed the database or Program.Dev first, or reopen on what
        // the previous window saved and logged.
        if (reset) Home.Reset("/dev/ttyUSB0");
        Global_Monitor g = new Global_Monitor();
        g.Show();
        return g;
    }

    /// <summary>
    /// Internal so ProjectMenuTests can read the same list.
    /// </summary>
    internal static List<DeviceSTR> Devices(Global_Monitor g) { return Ui.Get<List<DeviceSTR>>(g, "Devices"); }
    static List<DevPanel> Panels(Global_Monitor g) { return Ui.Get<List<DevPanel>>(g, "DevPanLIST"); }
    static List<DataBind> Binds(Global_Monitor g) { return Ui.Get<List<DataBind>>(g, "BindList"); }
    static List<Tool_Item> Tools(Global_Monitor g) { return Ui.Get<List<Tool_Item>>(g, "ToolList"); }
    static DrPanel DR(Global_Monitor g) { return Ui.Get<DrPanel>(g, "DR"); }
    static Control Plan(Global_Monitor g) { return Ui.Get<Control>(g, "plate1"); }
    internal static void Menu(Global_Monitor g, string item) { Ui.Get<ToolStripMenuItem>(g, item).PerformClick(); }

    static void Refresh(Global_Monitor g)
    {
        // The bind timer runs first, then the tool timer, then each gadget's own timer. Gadgets
        // whose control was disposed, such as a closed caption, are skipped.
        Ui.Tick(Ui.Get<Timer>(g, "BindRefresh"));
        Ui.Tick(Ui.Get<Timer>(g, "ToolRefresh"));
        foreach (Tool_Item t in Tools(g)) if (!t.C.IsDisposed) Ui.Tick(t.T);
    }

    /// <summary>
    /// "+", then the address and OK in AddDevicer, then the channel count.
    /// </summary>
    internal static DeviceSTR Add(Global_Monitor g, string adr, string channels)
    {
        // A left click at (5, 5) on panel5 of the DR panel is the "+" that opens AddDevicer.
        Ui.Fire(DR(g).panel5, "MouseClick", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
        // The last AddDevicer among the open forms is the one just opened.
        AddDevicer ad = Application.OpenForms.Cast<Form>().Select(f => Ui.Of<AddDevicer>(f)).Last(a => a != null);
        // The address choices are the addresses in Program.Dev. Tests that reset leave the list
        // empty and type the address instead.
        Assert.Equal(Program.Dev.Select(d => d[1]), Ui.Get<ComboBox>(ad, "address").Items.Cast<string>());
        Ui.Get<ComboBox>(ad, "address").Text = adr;
        // The handler for the channel-count prompt is queued before OK, because the click that
        // shows the prompt only returns after the handler's own button closes it.
        Ui.Modal(f => { Ui.Of<TextBox>(f).Text = channels; Ui.Of<Button>(f).PerformClick(); });
        Ui.Find<Button>(ad, b => b.Text == "OK").PerformClick();
        // The dialog may close after OK returns, so messages are pumped for up to 3 seconds.
        Assert.True(Ui.Pump(() => ad.IsDisposed, 3000));
        return Devices(g).Last();
    }

    /// <summary>
    /// A gadget from the toolbar, moved to where it should stand.
    /// </summary>
    static Tool_Item Place(Global_Monitor g, Type icon, int x, int y)
    {
        Control bar = Ui.Get<Control>(g, "plate2");
        // Single needs exactly one icon of that type on the toolbar.
        Control i = bar.Controls.Cast<Control>().Single(c => c.GetType() == icon);
        Ui.Fire(i, "MouseClick", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
        // A click on an icon appends its gadget to the end of the tool list.
        Tool_Item t = Tools(g).Last();
        t.C.Location = new Point(x, y);
        return t;
    }

    /// <summary>
    /// Drags the blue marker of a device channel onto the gadget, or elsewhere when it is null.
    /// </summary>
    static void Drop(DataBind b, Control target)
    {
        Ui.Fire(b.OUTcontrol, "MouseDown", new MouseEventArgs(MouseButtons.Left, 1, 3, 3, 0));
        // The marker is moved between MouseDown and MouseUp, so the drop handler sees its final
        // place. With a target, that place is 10 px inside the gadget's corner. Without one, it is
        // the point (450, 330) on the plan.
        b.OUTcontrol.Location = target == null ? new Point(450, 330) : new Point(target.Left + 10, target.Top + 10);
        Ui.Fire(b.OUTcontrol, "MouseUp", new MouseEventArgs(MouseButtons.Left, 1, 3, 3, 0));
    }

    static DataBind Channel(Global_Monitor g, DeviceSTR d, int ch)
    {
        // Single needs exactly one bind for each device and channel pair.
        return Binds(g).Single(b => b.IP_in == d.IP && b.IP_in_ch == ch);
    }

    [Fact]
    public void Opens_a_new_project_in_edit_mode_with_the_last_port()
    {
        using (Global_Monitor g = Open())
        {
            Assert.Equal("NORTENO-Monitor - NewProject.cnd", g.Text);
            Assert.Equal("/dev/ttyUSB0", Program.ActivePort);
            Assert.Equal("/dev/ttyUSB0", Program.ActiveP.PortName);
            Assert.True(Ui.Get<ToolStripMenuItem>(g, "редактированиеToolStripMenuItem").Checked);
            // The log holds the project name, then its folder joined with a backslash.
            Assert.Equal(new[] { "NewProject.cnd", Home.Dir + "\\Projects" }, File.ReadAllLines(Home.Dir + "/FileInf.log"));
        }
        // With no last port stored, the window shows a dialog, answered OK by the queued handler,
        // and takes the first port name.
        Home.Reset("");
        Ui.Modal(f => Ui.Find<Button>(f, b => b.Text == "OK").PerformClick());
        using (Global_Monitor g = Open(false))
            Assert.Equal(SerialPort0(), Program.ActivePort);

        // A stored stop-bit index of 3 (none) gives one stop bit.
        Home.Reset("/dev/ttyUSB0");
        // Values follow the table's column order: user, port, then the setting indexes. The
        // stop-bit index is 3.
        Home.Sql("INSERT INTO Comconfig VALUES ('Оператор', '/dev/ttyUSB0', 3, 0, 3, 3, 0)");
        using (Global_Monitor g = Open(false))
            Assert.Equal(System.IO.Ports.StopBits.One, Program.ActiveP.StopBits);
    }

    static string SerialPort0() { return System.IO.Ports.SerialPort.GetPortNames()[0]; }

    [Fact]
    public void Adding_devices_puts_tiles_list_panels_and_markers_and_removing_closes_up()
    {
        Home.Reset("/dev/ttyUSB0");
        Program.Dev.Add(new[] { "ТРИД", "1" });
        Program.Dev.Add(new[] { "ТРИД", "5" });
        using (Global_Monitor g = Open(false))
        {
            DeviceSTR a = Add(g, "1", "4"), b = Add(g, "5", "2"), c = Add(g, "12", "0");
            // The device with "0" channels still shows one indicator, so the counts are 4, 2 and
            // 1.
            Assert.Equal(new[] { 4, 2, 1 }, Devices(g).Select(d => ((Control)Ui.Find(d.plugin, "panel1")).Controls.OfType<ind>().Count(i => i.Visible)));
            Assert.Same(Plan(g), a.plugin.Parent);
            // Tiles are placed in a row with 10 px between them.
            Assert.Equal(a.plugin.Right + 10, b.plugin.Left);
            Assert.Equal(new[] { "001:", "005:", "012:" }, Panels(g).Select(p => p.label1.Text));
            // List panels stack 26 px apart.
            Assert.Equal(new[] { 0, 26, 52 }, Panels(g).Select(p => p.Top));
            // There is one bind for each shown channel: 4 + 2 + 1 = 7.
            Assert.Equal(7, Binds(g).Count);
            Assert.All(Binds(g), x => Assert.True(x.INcontrol.Visible));

            // panel2 of the second list panel removes device b. The bind list is only updated on
            // the next BindRefresh tick, which leaves 7 - 2 = 5 binds, and the remaining panels
            // restack from 2.
            Ui.Click(Panels(g)[1].panel2);
            Ui.Tick(Ui.Get<Timer>(g, "BindRefresh"));
            Assert.Equal(new[] { a, c }, Devices(g));
            Assert.True(b.plugin.IsDisposed);
            Assert.Equal(new[] { 2, 28 }, Panels(g).Select(p => p.Top));
            Assert.Equal(5, Binds(g).Count);
        }
    }

    [Fact]
    public void Panels_open_one_at_a_time_and_follow_the_tile()
    {
        using (Global_Monitor g = Open())
        {
            DeviceSTR d = Add(g, "1", "4");
            // opt1 of Base opens info_opt[0], the info panel. opt1 of I2 opens info_opt[2].
            opt info = ((Base)Ui.Find(d.plugin, "Base")).opt1;
            opt ch2 = ((ind)Ui.Find(d.plugin, "I2")).opt1;
            Ui.Fire(info, "MouseClick", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            Assert.True(d.info_opt[0].C.Visible);
            Ui.Fire(ch2, "MouseClick", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            Assert.True(d.info_opt[2].C.Visible);
            // Opening a panel closes the one already open and turns its button's on flag off,
            // though the button stays visible.
            Assert.False(d.info_opt[0].C.Visible);
            Assert.True(info.Visible);
            Assert.False(info.on);
            Assert.Equal(new Point(d.plugin.Right, d.plugin.Top), d.info_opt[2].C.Location);
            // The open panel stays at the tile's right edge when the tile moves.
            d.plugin.Location = new Point(50, 120);
            Assert.Equal(new Point(d.plugin.Right, 120), d.info_opt[2].C.Location);
            Ui.Fire(info, "MouseClick", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            Assert.True(d.info_opt[0].C.Visible);
            // A second click on the button of the open panel closes it.
            Ui.Fire(info, "MouseClick", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            Assert.False(d.info_opt[0].C.Visible);
        }
    }

    [Fact]
    public void Gadgets_from_the_toolbar_link_to_channels_one_input_one_link()
    {
        using (Global_Monitor g = Open())
        {
            DeviceSTR d = Add(g, "1", "4");
            Tool_Item ind = Place(g, typeof(Tools.Indicator_M.Icon), 40, 150), dig = Place(g, typeof(Tools.Indicator_D.Icon), 140, 150);
            Assert.Equal("Indicator_M", ind.type);
            // Each of these gadgets has one input, so each adds one bind whose IP_in is the
            // gadget's ID.
            Assert.Equal(2, Binds(g).Count(b => b.IP_in == ind.ID || b.IP_in == dig.ID));

            Drop(Channel(g, d, 0), ind.C);
            Assert.False(Channel(g, d, 0).free);
            Assert.Equal(ind.ID, Channel(g, d, 0).IP_out);
            Assert.False(ind.freeIN[0]);
            // The gadget's only input is taken, so the second channel stays free and its marker
            // goes back onto its own input marker.
            Drop(Channel(g, d, 1), ind.C);
            Assert.True(Channel(g, d, 1).free);
            Assert.Equal(Channel(g, d, 1).INcontrol.Location, Channel(g, d, 1).OUTcontrol.Location);

            // The channel's name and values reach the gadget only on the refresh ticks.
            Refresh(g);
            Assert.Equal(d.outdata_[0].name_data, ind.indata_name[0]);
            Assert.Equal("none", Ui.Get<string>(ind.C, "parametr"));

            // A channel switched off sends "close".
            Ui.Fire(((ind)Ui.Find(d.plugin, "I1")).knob1, "MouseClick", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            Refresh(g);
            Assert.All(ind.indata[0], v => Assert.Equal("close", v));
            Assert.Equal("close", Ui.Get<string>(ind.C, "parametr"));

            // Dropping the marker away from any gadget unlinks the channel, frees the input and
            // makes the gadget show "Off".
            Drop(Channel(g, d, 0), null);
            Refresh(g);
            Assert.True(ind.freeIN[0]);
            Assert.True(Channel(g, d, 0).free);
            Assert.Equal("Off", Ui.Get<string>(ind.C, "parametr"));

            // Watch mode locks the gadgets and hides the device markers.
            Menu(g, "наблюдательToolStripMenuItem");
            Assert.False(Ui.Get<PictureBox>(ind.C, "P1_close").Visible);
            Assert.False(Channel(g, d, 0).OUTcontrol.Visible);
            Assert.False(Ui.Get<Control>(g, "plate2").Enabled);
            Assert.False(DR(g).panel5.Enabled);
            Assert.True(Ui.Get<Label>(g, "look").Visible);
            Menu(g, "редактированиеToolStripMenuItem");
            Assert.True(Channel(g, d, 0).OUTcontrol.Visible);
            Assert.True(DR(g).panel5.Enabled);
            Assert.False(Ui.Get<Label>(g, "look").Visible);
        }
    }

    [Fact]
    public void Moving_an_archive_link_asks_the_old_archive_and_names_the_new_one()
    {
        using (Global_Monitor g = Open())
        {
            DeviceSTR d = Add(g, "1", "1");
            Tool_Item a = Place(g, typeof(Tools.Archive.Icon), 40, 150), b = Place(g, typeof(Tools.Archive.Icon), 160, 150);
            // A channel dropped on an archive opens SET_name over that archive. The entered name
            // is kept with ".txt" appended.
            Drop(Channel(g, d, 0), a.C);
            Tools.Archive.SET_name ss = Ui.Of<Tools.Archive.SET_name>(Plan(g));
            Assert.Equal(a.C.Location, ss.Location);
            ss.textBox1.Text = "moved";
            ss.button1.PerformClick();
            Assert.Equal("moved.txt", a.options);

            // The answer is queued before the drop that asks it. With No, the old archive's
            // options return to "new" and its input is freed, while its file stays on disk.
            Ui.Answer(DialogResult.No);
            Drop(Channel(g, d, 0), b.C);
            Assert.Equal("new", a.options);
            Assert.True(a.freeIN[0]);
            Assert.Equal(b.C.Location, Ui.Of<Tools.Archive.SET_name>(Plan(g)).Location);
            Assert.True(File.Exists(Home.Dir + "/Archive/moved.txt"));
        }
    }

    [Fact]
    public void A_saved_project_reopens_at_start_as_it_was()
    {
        string pic = Home.Dir + "/back.jpg";
        // A 40 by 30 JPEG in the program folder serves as the background to load.
        new Bitmap(40, 30).Save(pic, System.Drawing.Imaging.ImageFormat.Jpeg);
        string saved;
        using (Global_Monitor g = Open())
        {
            DeviceSTR d = Add(g, "1", "4");
            Add(g, "5", "2");
            d.plugin.Location = new Point(30, 40);
            // Switching I3 off and opening I2's panel gives states that the reopened project must
            // bring back.
            Ui.Fire(((ind)Ui.Find(d.plugin, "I3")).knob1, "MouseClick", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            Ui.Fire(((ind)Ui.Find(d.plugin, "I2")).opt1, "MouseClick", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            Tool_Item dig = Place(g, typeof(Tools.Indicator_D.Icon), 100, 200), cap = Place(g, typeof(Tools.Label_.Icon), 250, 200);
            Ui.Click(((Tools.Indicator_D.Gadget)dig.C).panel3);
            Ui.Get<TextBox>(cap.C, "textBox1").Text = "x";
            Ui.Key(Ui.Get<TextBox>(cap.C, "textBox1"), Keys.Return);
            Drop(Channel(g, d, 1), dig.C);
            Program.speedZ = 700;
            // A caption closed with its cross is gone from the project.
            Tool_Item gone = Place(g, typeof(Tools.Label_.Icon), 400, 200);
            Ui.Fire(Ui.Get<PictureBox>(gone.C, "P1_close"), "MouseClick", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            Refresh(g);
            Assert.DoesNotContain(gone, Tools(g));

            // A picture that could not be copied into Images is not kept.
            Directory.Delete(Home.Dir + "/Images", true);
            // The queued path answers the next Open dialog.
            Ui.FileDialog(pic, "Open");
            Menu(g, "загрузитьToolStripMenuItem");
            // When the copy into Images fails, the background name stays "null".
            Assert.Equal("null", Ui.Get<string>(g, "BACK_IMAGE"));
            Directory.CreateDirectory(Home.Dir + "/Images");

            Ui.FileDialog(pic, "Open");
            Menu(g, "загрузитьToolStripMenuItem");
            Assert.True(File.Exists(Home.Dir + "/Images/back.jpg"));

            Menu(g, "сохранитьПроектToolStripMenuItem");
            saved = File.ReadAllText(Home.Dir + "/Projects/NewProject.cnd");
            // Sections are written as a bracketed name, then "\n", then the value.
            Assert.Contains("[SPEEDZ]\n700", saved);
            Assert.Contains("[BackImage]\nback.jpg", saved);
            // Closing the project empties the device and bind lists.
            Menu(g, "закрытьПроектToolStripMenuItem");
            Assert.Empty(Devices(g));
            Assert.Empty(Binds(g));
        }
        // speedZ goes back to 500 so that the 700 checked after reopening can only come from the
        // saved file.
        Program.speedZ = 500;
        // The database and log are kept, so the window opens the saved project at start, in watch
        // mode.
        using (Global_Monitor g = Open(false))
        {
            Assert.Equal("NORTENO-Monitor - NewProject.cnd", g.Text);
            Assert.True(Ui.Get<ToolStripMenuItem>(g, "наблюдательToolStripMenuItem").Checked);
            Assert.Equal(new[] { "1", "5" }, Devices(g).Select(x => x.adr));
            DeviceSTR d = Devices(g)[0];
            Assert.Equal(new Point(30, 40), d.plugin.Location);
            // Channel index 2, switched off with I3, is still off.
            Assert.Equal(new[] { true, true, false, true }, d.outdata_.Select(o => o.ActiveCH));
            Assert.True(d.info_opt[2].C.Visible);
            Assert.Equal(new[] { "001:", "005:" }, Panels(g).Select(p => p.label1.Text));
            Assert.Equal(new[] { "Indicator", "Label_" }, Tools(g).Select(t => t.type));
            Assert.Equal("2", Tools(g)[0].options);
            Assert.Equal(new Point(250, 200), Tools(g)[1].C.Location);
            string cap;
            Tools(g)[1].set_options(out cap);
            Assert.Equal("x", cap);
            Assert.Equal(Tools(g)[0].ID, Channel(g, d, 1).IP_out);
            Assert.False(Tools(g)[0].freeIN[0]);
            // 4 + 2 channel binds plus the digital indicator's one input make 7, so the caption
            // adds no bind.
            Assert.Equal(7, Binds(g).Count);
            Assert.Equal("back.jpg", Ui.Get<string>(g, "BACK_IMAGE"));
            Assert.Equal(700, Program.speedZ);
            // The Delay timer's interval follows speedZ.
            Assert.Equal(700, Ui.Get<Timer>(g, "Delay").Interval);

            Menu(g, "удалитьToolStripMenuItem");
            Assert.Equal("null", Ui.Get<string>(g, "BACK_IMAGE"));
            // Cancel on the close prompt leaves the project open with both devices.
            Ui.Answer(DialogResult.Cancel);
            Menu(g, "закрытьПроектToolStripMenuItem");
            Assert.Equal(2, Devices(g).Count);
        }
    }
}

/// <summary>
/// Runs the project menu across one window's life: save, new, open, save under a name, save as,
/// about, and exit with its prompt.
/// </summary>
public class ProjectMenuTests
{
    static void Menu(Global_Monitor g, string item) { MonitorTests.Menu(g, item); }
    static List<DeviceSTR> Devices(Global_Monitor g) { return MonitorTests.Devices(g); }

    /// <summary>
    /// Adding a caption changes the project, so new and exit ask whether to save.
    /// </summary>
    static void Caption(Global_Monitor g)
    {
        Control bar = Ui.Get<Control>(g, "plate2");
        Ui.Fire(bar.Controls.Cast<Control>().Single(c => c.GetType() == typeof(Tools.Label_.Icon)), "MouseClick", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
    }

    [Fact]
    public void Save_create_open_save_under_a_name_save_as_about_and_exit_with_the_prompt()
    {
        Home.Reset("/dev/ttyUSB0");
        string projects = Home.Dir + "/Projects/";
        File.Delete(projects + "plant2.cnd");
        File.Delete(projects + "plant3.cnd");
        File.Delete(projects + "plant4.cnd");
        // The window is built outside a using block, so finally disposes it whether or not the
        // exit menu already has.
        Global_Monitor g = new Global_Monitor();
        try
        {
            g.Show();
            MonitorTests.Add(g, "5", "2");
            Menu(g, "сохранитьПроектToolStripMenuItem");
            // The saved project is copied to plant.cnd so it can be opened again later.
            File.Copy(projects + "NewProject.cnd", projects + "plant.cnd", true);

            Caption(g);
            // The No answer goes to the save prompt that the caption causes, so the new project
            // drops the caption and the device.
            Ui.Answer(DialogResult.No);
            Menu(g, "создатьПроектToolStripMenuItem");
            Assert.Empty(Devices(g));

            // A picture of the project left behind does not stay with plant.cnd, saved without one.
            new Bitmap(40, 30).Save(Home.Dir + "/back.jpg", System.Drawing.Imaging.ImageFormat.Jpeg);
            Ui.FileDialog(Home.Dir + "/back.jpg", "Open");
            Menu(g, "загрузитьToolStripMenuItem");
            // No answers the save prompt that opening raises, so the loaded picture is not kept.
            Ui.Answer(DialogResult.No);
            Ui.FileDialog(projects + "plant.cnd", "Open");
            Menu(g, "открытьПроектToolStripMenuItem");
            Assert.Equal("5", Devices(g).Single().adr);
            Assert.Equal("NORTENO-Monitor - plant.cnd", g.Text);

            // A cancelled save dialog writes nothing and keeps the name.
            File.Delete(projects + "NewProject.cnd");
            Ui.Modal(f => Ui.Find<Button>(f, b => b.Text == "Cancel").PerformClick());
            Menu(g, "сохранитьПроектToolStripMenuItem");
            Assert.False(File.Exists(projects + "NewProject.cnd"));
            Assert.Equal("NORTENO-Monitor - plant.cnd", g.Text);

            // The queued path answers the Save dialog. The project is written there, the title
            // follows, and the log's first line becomes the new name.
            Ui.FileDialog(projects + "plant2.cnd", "Save");
            Menu(g, "сохранитьПроектToolStripMenuItem");
            Assert.Contains("adress=5", File.ReadAllText(projects + "plant2.cnd"));
            Assert.Contains("[BackImage]\nnull", File.ReadAllText(projects + "plant2.cnd"));
            Assert.Equal("NORTENO-Monitor - plant2.cnd", g.Text);
            Assert.Equal("plant2.cnd", File.ReadAllLines(Home.Dir + "/FileInf.log")[0]);

            Caption(g);
            Ui.FileDialog(projects + "plant3.cnd", "Save");
            Menu(g, "сохранитьПроектКакToolStripMenuItem");
            Assert.Contains("type=Label_", File.ReadAllText(projects + "plant3.cnd"));
            Assert.Equal("NORTENO-Monitor - plant3.cnd", g.Text);

            string about = null;
            Ui.Modal(f => { about = f.Text; Ui.Find<Button>(f, b => b.Text == "OK").PerformClick(); });
            Menu(g, "оПрограммаToolStripMenuItem");
            Assert.Equal("О программе", about);

            Caption(g);
            Ui.Answer(DialogResult.Cancel);
            Menu(g, "выходToolStripMenuItem");
            Assert.False(g.IsDisposed);
            // The Save dialog answer is queued inside the prompt handler, so it applies to the
            // dialog that follows Yes.
            Ui.Modal(f => { Ui.FileDialog(projects + "plant4.cnd", "Save"); Ui.Find<Button>(f, b => b.Text == "Yes").PerformClick(); });
            Menu(g, "выходToolStripMenuItem");
            Assert.True(g.IsDisposed);
            // Splitting on the marker gives one more piece than there are matches, so 3 - 1 = 2
            // captions: those added after the new project.
            Assert.Equal(2, File.ReadAllText(projects + "plant4.cnd").Split(new[] { "type=Label_" }, StringSplitOptions.None).Length - 1);
        }
        finally
        {
            g.Dispose();
        }
    }
}
