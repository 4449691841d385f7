/*
 * Drives the network poll window through the named controls and handlers that Ui reaches. Each
 * test first resets the folder and database with a chosen last port, then builds and shows a fresh
 * Init_Form. A poll runs on timers, so tests pump messages until the status in MM reaches its
 * final text. The checks read the settings rows back with Home.Sql and inspect the form's port.
 */
using System;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using NorteNo;
using NorteNo.Components.AllComp;
using NorteNo.Components.init_comp;
using NorteNo.Components.NORTENO_monitor;
using Xunit;

/// <summary>
/// The network poll window. The device stand-in answers on /dev/ttyUSB0 as ТРИД at addresses 1
/// (4 channels) and 5 (2 channels); /dev/ttyUSB1 has no device on it.
/// </summary>
public class InitFormTests
{
    static Init_Form Open(string lastcom)
    {
        // The reset comes before the form is built because the window reads the login row, and its
        // stored last port, when it opens.
        Home.Reset(lastcom);
        Init_Form f = new Init_Form();
        f.Show();
        return f;
    }

    static ComboBox Ports(Init_Form f) { return Ui.Get<ComboBox>(f, "comboBox1"); }
    /// <summary>
    /// The status is the text of the last control placed inside label MM, or empty when MM holds
    /// none.
    /// </summary>
    static string Message(Init_Form f) { Control m = Ui.Get<Label>(f, "MM").Controls.Cast<Control>().LastOrDefault(); return m == null ? "" : m.Text; }

    static void Scan(Init_Form f)
    {
        Ui.Fire(Ui.Get<Button>(f, "button1"), "Click", EventArgs.Empty);
    }

    [Fact]
    public void Opens_with_the_user_and_the_ports_preselecting_the_last_one()
    {
        using (Init_Form f = Open("/dev/ttyUSB0"))
        {
            Assert.Equal("Оператор", Ui.Get<Label>(f, "label1").Text);
            Assert.Equal(SerialPort.GetPortNames(), Ports(f).Items.Cast<string>());
            Assert.Equal("/dev/ttyUSB0", Ports(f).SelectedItem);
            Assert.Equal("Оператор", Program.ActiveUser);
        }
        using (Init_Form f = Open("COM9"))
            Assert.Equal(0, Ports(f).SelectedIndex);
    }

    [Fact]
    public void Choosing_a_port_stores_it_and_creates_its_settings_row()
    {
        using (Init_Form f = Open("/dev/ttyUSB0"))
        {
            // Changing the selection stores the port as lastcom and adds a settings row with
            // default indexes. V index 3 gives 9600 baud, and the same row gives 8 data bits on
            // the form's port.
            Ports(f).SelectedItem = "/dev/ttyUSB1";
            Assert.Equal("/dev/ttyUSB1", Home.Sql("SELECT lastcom FROM login WHERE name = 'Оператор'"));
            Assert.Equal("3 0 4 0 0", Home.Sql("SELECT V || ' ' || parity || ' ' || bit_ || ' ' || stopbit || ' ' || protocol FROM Comconfig WHERE name = 'Оператор' AND com = '/dev/ttyUSB1'"));
            Assert.Equal("/dev/ttyUSB1", Program.ActivePort);
            Assert.Equal("/dev/ttyUSB1", f.PORT.PortName);
            Assert.Equal(9600, f.PORT.BaudRate);
            Assert.Equal(8, f.PORT.DataBits);

            // A stored stop-bit index of 3 (none) gives one stop bit.
            Home.Sql("UPDATE Comconfig SET stopbit = 3");
            // Selecting a port again reloads its row, so the changed stop-bit value reaches the
            // port.
            Ports(f).SelectedItem = "/dev/ttyUSB0";
            Assert.Equal(StopBits.One, f.PORT.StopBits);
        }
    }

    [Fact]
    public void Port_settings_show_the_stored_ones_and_OK_saves_and_applies_them()
    {
        using (Init_Form f = Open("/dev/ttyUSB0"))
        {
            // The options window opens and the poll window stays disabled until it closes.
            Ui.Fire(Ui.Get<Button>(f, "button4"), "Click", EventArgs.Empty);
            Assert.False(f.Enabled);
            // Ui.Of<PortOpt> is tried on each open form, and the first one that finds it is used.
            PortOpt op = Application.OpenForms.Cast<Form>().Select(w => Ui.Of<PortOpt>(w)).First(o => o != null);
            Assert.Equal("9600", Ui.Get<ComboBox>(op, "V").Text);
            Assert.Equal("8", Ui.Get<ComboBox>(op, "bit_").Text);
            Assert.Equal("/dev/ttyUSB0", Ui.Get<ComboBox>(op, "port").Text);
            Ui.Get<ComboBox>(op, "V").Text = "19200";
            Ui.Get<ComboBox>(op, "parity").Text = "Even";
            Ui.Get<ComboBox>(op, "bit_").Text = "7";
            Ui.Get<NumericUpDown>(op, "speed").Value = 700;
            // OK stores the indexes (V 4 for 19200), applies them to f.PORT and sets
            // Program.speedZ from the speed box before it disposes the options window.
            Ui.Find<Button>(op, b => b.Text == "OK").PerformClick();
            Assert.True(op.IsDisposed);
            Assert.True(f.Enabled);
            Assert.Equal("4 3 2", Home.Sql("SELECT V || ' ' || parity || ' ' || bit_ FROM Comconfig WHERE com = '/dev/ttyUSB0'"));
            Assert.Equal(700, Program.speedZ);
            Assert.Equal(19200, f.PORT.BaudRate);
            Assert.Equal(Parity.Even, f.PORT.Parity);
            Assert.Equal(7, f.PORT.DataBits);
            // The port opens with these settings on every poll, not only when the speed changes.
            for (int poll = 0; poll < 2; poll++)
            {
                Scan(f);
                // The pump runs for up to 40 seconds waiting for the poll to finish. Only
                // addresses 1 and 5 must be listed.
                Assert.True(Ui.Pump(() => Message(f) == "Выберите устройство", 40000));
                Assert.Equal(new[] { "001: ТРИД", "005: ТРИД" }, Ui.Get<ListBox>(f, "listBox1").Items.Cast<string>());
            }
        }
    }

    [Fact]
    public void Poll_lists_exactly_the_devices_and_reads_each_info_block()
    {
        using (Init_Form f = Open("/dev/ttyUSB0"))
        {
            Scan(f);
            // While the poll runs, the last open form holds a WaitPort.
            Assert.True(Ui.Of<WaitPort>(Application.OpenForms.Cast<Form>().Last()) != null);
            Assert.True(Ui.Pump(() => Message(f) == "Выберите устройство", 40000));
            Assert.Equal(new[] { "001: ТРИД", "005: ТРИД" }, Ui.Get<ListBox>(f, "listBox1").Items.Cast<string>());
            Assert.False(f.PORT.IsOpen);

            // Selecting the second entry, address 5, fills a NortenoStartOpt inside MM with that
            // device's info block.
            Ui.Get<ListBox>(f, "listBox1").SelectedIndex = 1;
            NortenoStartOpt d = Ui.Of<NortenoStartOpt>(Ui.Get<Label>(f, "MM"));
            Assert.Equal(new[] { "288", "РТМ", "2", "0123" }, new[] { d.label5.Text, d.label6.Text, d.label7.Text, d.label8.Text });

            // With the port already open here, the scan cannot open it and reports this at once,
            // without pumping.
            f.PORT.Open();
            Scan(f);
            Assert.Equal("Порт занят другим приложением", Message(f));
            f.PORT.Close();

            Ui.Get<Button>(f, "button6").PerformClick();
            // Both Click and MouseClick are raised, as a real click would raise them. Afterwards
            // startFORM is set, Program.Dev holds a type and address pair for each listed device,
            // and the window is gone.
            Ui.Fire(Ui.Get<Button>(f, "button6"), "MouseClick", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
            Assert.True(Program.startFORM);
            Assert.Equal(new[] { "1", "5" }, Program.Dev.Select(x => x[1]));
            Assert.True(f.IsDisposed);
        }

        // A port that does not open, here one that is gone, is said to be taken.
        System.Diagnostics.Process socat = System.Diagnostics.Process.Start("socat", "pty,raw,echo=0,link=/dev/ttyUSB7 pty,raw,echo=0");
        // The pty link needs up to 3 seconds to appear before the window may preselect it.
        Assert.True(Ui.Pump(() => System.IO.File.Exists("/dev/ttyUSB7"), 3000));
        using (Init_Form f = Open("/dev/ttyUSB7"))
        {
            // The link is removed before the scan, so the stored port no longer exists when the
            // scan tries to open it.
            socat.Kill();
            System.IO.File.Delete("/dev/ttyUSB7");
            Scan(f);
            Assert.Equal("Порт занят другим приложением", Message(f));
        }
    }

    [Fact]
    public void Cancel_stops_the_scan_and_no_device_is_said()
    {
        using (Init_Form f = Open("/dev/ttyUSB1"))
        {
            Scan(f);
            // A predicate that is never true just pumps messages for 300 ms, so the scan is under
            // way before Cancel.
            Ui.Pump(() => false, 300);
            Form waitF = Application.OpenForms.Cast<Form>().Last();
            WaitPort wait = Ui.Of<WaitPort>(waitF);
            Ui.Get<Button>(wait, "button1").PerformClick();
            Assert.False(Ui.Get<Timer>(wait, "T").Enabled);
            Assert.True(Ui.Pump(() => Message(f) == "Активных устройств не найдено", 5000));
            // After Cancel, every device flag of the poll component is false and nothing is
            // offered for selection.
            Assert.True(Ui.Get<NorteNo.Components.PortWorkMODbus>(f, "PW").device.All(x => !x));
            Assert.Empty(f.DeviceSource);
        }
    }

    [Fact]
    public void Exit_closes_and_Relogin_hides()
    {
        using (Init_Form f = Open("/dev/ttyUSB0"))
        {
            // button3 only hides the window. button2 disposes it and leaves startFORM false.
            Ui.Fire(f.button3, "Click", EventArgs.Empty);
            Assert.False(f.Visible);
            Ui.Fire(Ui.Get<Button>(f, "button2"), "Click", EventArgs.Empty);
            Assert.True(f.IsDisposed);
            Assert.False(Program.startFORM);
        }
    }
}
