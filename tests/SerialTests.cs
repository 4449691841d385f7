/*
 * Tests the Modbus ASCII client in two ways. The first test uses a socat pseudo-terminal pair: the
 * client writes on one end, and a scripted device thread on the other end reads each request line
 * and answers from a fixed list, so each request pairs with one scripted answer in order. The
 * second test drives the main window end to end, polling the device on /dev/ttyUSB0.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using NorteNo;
using NorteNo.Components;
using ObriVo;
using ObriVo.Components;
using Xunit;

/// <summary>
/// The Modbus ASCII line: a pseudo-terminal pair for the frames themselves, and the device
/// stand-in on /dev/ttyUSB0 for polling through the main window.
/// </summary>
public class SerialTests
{
    [Fact]
    public void Frames_carry_their_LRC_and_replies_become_send_errorCRC_nodata_or_the_reply()
    {
        // Stale links from an earlier run are removed, so the wait below succeeds only once this
        // socat has created them.
        File.Delete("/tmp/nn-a");
        File.Delete("/tmp/nn-b");
        Process socat = Process.Start("socat", "pty,raw,echo=0,link=/tmp/nn-a pty,raw,echo=0,link=/tmp/nn-b");
        try
        {
            Assert.True(Ui.Pump(() => File.Exists("/tmp/nn-a") && File.Exists("/tmp/nn-b"), 3000));
            SerialPort port = new SerialPort("/tmp/nn-a", 9600);
            // The 300 ms timeouts make the empty third answer end quickly as a read timeout.
            port.ReadTimeout = port.WriteTimeout = 300;
            port.Open();
            List<string> seen = new List<string>();
            string[] answers = { "echo", ":0506001000FA00\r\n", "", ":05030400FA00FBFF\r\n" };
            Thread device = new Thread(delegate ()
            {
                // A buffer size of 1 lets the thread see each request byte as it arrives and sends
                // each reply at once.
                FileStream read = new FileStream("/tmp/nn-b", FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
                FileStream write = new FileStream("/tmp/nn-b", FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1);
                foreach (string a in answers)
                {
                    StringBuilder line = new StringBuilder();
                    // Reads up to '\n', so the stored line keeps its trailing '\r'.
                    for (int b = read.ReadByte(); b != '\n'; b = read.ReadByte()) line.Append((char)b);
                    seen.Add(line.ToString());
                    // "echo" sends the request straight back, with its '\n' restored.
                    byte[] reply = Encoding.ASCII.GetBytes(a == "echo" ? line + "\n" : a);
                    write.Write(reply, 0, reply.Length);
                }
            });
            // A background thread cannot keep the test process alive if it stays blocked in
            // ReadByte.
            device.IsBackground = true;
            device.Start();

            PortWorkMODbus pw = new PortWorkMODbus(port);
            pw.RequestDeviceParam(new[] { "0010", "0010", "0000", "0000" }, new[] { "00fa", "00fa", "0002", "0002" }, 5,
                                  new[] { "06", "06", "03", "03" });
            Assert.True(pw.parout);
            // The echo counts as "send", and the reply whose LRC is 00 instead of EB counts as
            // "errorCRC". Silence gives "nodata". The read reply, whose LRC is right
            // (05+03+04+00+FA+00+FB = 0x201, low byte 01, two's complement FF), comes back without
            // its line end.
            Assert.Equal(new[] { "send", "errorCRC", "nodata", ":05030400FA00FBFF" }, pw.regout);
            // The write frame's LRC works out as 05+06+00+10+00+FA = 0x115, low byte 0x15, two's
            // complement 0xEB. The value "00fa" goes out in upper case, and the read frame gives
            // 05+03+02 = 0x0A, so F6.
            Assert.Equal(new[] { ":0506001000FAEB\r", ":0506001000FAEB\r", ":050300000002F6\r", ":050300000002F6\r" }, seen);
            port.Close();
        }
        finally
        {
            // Killing socat in finally removes the pty pair even when an assertion fails.
            socat.Kill();
        }
    }

    [Fact]
    public void Polling_fills_the_panels_writes_come_back_and_a_silent_address_is_banned()
    {
        Home.Reset("/dev/ttyUSB0");
        using (Global_Monitor g = new Global_Monitor())
        {
            g.Show();
            DeviceSTR d = MonitorTests.Add(g, "1", "4"), silent = MonitorTests.Add(g, "7", "1");
            var panels = Ui.Get<List<NorteNo.Components.AllComp.DevPanel>>(g, "DevPanLIST");
            var play = Ui.Get<NorteNo.Components.AllComp.DrPanel>(g, "DR").panel4;
            // Clicking the play panel opens the port, and polling runs from there.
            Ui.Fire(play, "MouseClick", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            Assert.True(Program.ActiveP.IsOpen);

            Assert.True(Ui.Pump(() => d.info_opt[0].data[1] == "РТМ" && d.outdata_[3].data[3] == "1.5", 10000));
            Assert.Equal("120", d.info_opt[0].data[0]);
            Assert.Equal(new[] { "25.0", "30.0", "1.5" }, d.outdata_[0].data.Skip(1));
            string first = d.outdata_[0].data[0];
            // Waiting for the first cell to change shows that the polling repeats rather than
            // running once.
            Assert.True(Ui.Pump(() => d.outdata_[0].data[0] != first, 5000));

            // Address 7 never answers, so its panel gets banned within 15 s, while address 1 stays
            // unbanned.
            Assert.True(Ui.Pump(() => panels[1].ban, 15000));
            Assert.False(panels[0].ban);

            Control box = d.info_opt[1].C.Controls[0];
            // The arrow at Top 27 opens the entry box for that setting; Enter then writes 31, and
            // the next poll reads it back as "31.0".
            Ui.Fire(box.Controls.OfType<ArrowR>().Single(a => a.Top == 27), "MouseClick", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            TextBox entry = box.Controls.OfType<TextBox>().Single();
            entry.Text = "31";
            Ui.Key(entry, Keys.Enter);
            Assert.True(Ui.Pump(() => d.outdata_[0].data[1] == "31.0", 10000));

            Ui.Fire(play, "MouseClick", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            Assert.False(Program.ActiveP.IsOpen);
            // This is armed before the menu click, because the settings dialog blocks in its modal
            // loop until the timer presses OK; reopening the COM settings clears the ban.
            Ui.Modal(f => Ui.Find<Button>(f, b => b.Text == "OK").PerformClick());
            Ui.Get<ToolStripMenuItem>(g, "настройкиCOMПToolStripMenuItem").PerformClick();
            Assert.False(panels[1].ban);
            Assert.True(g.Enabled);
        }
    }
}
