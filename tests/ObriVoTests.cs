/*
 * Builds device tiles on a Plan with no port or main window. Reply strings are written into the
 * tile's requests and the ConvertD timer is ticked once to turn them into channel values, panel
 * labels and the next request list. Entry boxes opened from a channel panel's arrows become single
 * write requests, and a "send" reply brings back the full poll. The knob test checks channel
 * switching, and the step editor test checks the stop step and the spacing of added steps.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ObriVo;
using ObriVo.Components;
using Xunit;

public class ObriVoTests
{
    static DeviceSTR Device(Plan plan, string options = "4 ТРИД")
    {
        // The options start with the channel count: "4 ТРИД" builds four indicators and "2 ТРИД"
        // builds two.
        DeviceSTR d = new DeviceSTR("", "ТРИД", "5", plan.P, 1, new[] { true, true, true, true }, new bool[5], options);
        d.plugin.Parent = plan.P;
        return d;
    }

    static void Reply(DeviceSTR d, params string[] replies)
    {
        // Reply k goes to REQ[k]. Requests beyond the given replies keep what they held.
        for (int k = 0; k < replies.Length; k++) d.REQ[k].indata = replies[k];
        Ui.Tick(Ui.Get<Timer>(d, "ConvertD"));
    }

    static string Label(DeviceSTR d, int panel, string name)
    {
        // The panel's own timer is ticked so its labels take the current data.
        Ui.Tick(d.info_opt[panel].T);
        return Ui.Find(d.info_opt[panel].C, name).Text;
    }

    static TextBox Entry(DeviceSTR d, int channel, int row)
    {
        Control box = d.info_opt[channel].C.Controls[0];
        // Arrow rows are 20 px apart from Y 27, so row 0, 1 and 2 are at 27, 47 and 67. A click
        // opens one TextBox beside that arrow at X 46.
        ArrowR arrow = box.Controls.OfType<ArrowR>().Single(a => a.Location.Y == 27 + 20 * row);
        Ui.Fire(arrow, "MouseClick", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
        TextBox t = box.Controls.OfType<TextBox>().Single();
        Assert.Equal(new Point(46, 27 + 20 * row), t.Location);
        return t;
    }

    [Fact]
    public void Replies_become_channel_values_with_one_decimal_and_panel_labels()
    {
        using (Plan plan = new Plan())
        {
            DeviceSTR d = Device(plan);
            // A full poll is four channel reads followed by the info read.
            Assert.Equal(new[] { "0000", "0010", "0040", "0140", "FF00" }, d.REQ.Select(r => r.reqreg));
            Assert.Equal(4, ((Control)Ui.Find(d.plugin, "panel1")).Controls.OfType<ind>().Count());
            // The first frame holds the words 00FA 00FB 00FC FFF6, one for each channel. 0x00FA =
            // 250 gives channel 0 "25.0", and FFF6 = -10 gives channel 3 "-1.0". Frame k fills
            // data[k] of each channel.
            Reply(d, ":05030800FA00FB00FCFFF6", ":050308012C012D012E012F", ":0503080190019101920193",
                  ":050308000F000F000F0005", ":050308012000030004012345");
            Assert.Equal(new[] { "25.0", "30.0", "40.0", "1.5" }, d.outdata_[0].data);
            Assert.Equal("-1.0", d.outdata_[3].data[0]);
            Assert.Equal("0.5", d.outdata_[3].data[3]);
            // Panel 1 shows channel index 0.
            Assert.Equal("25.0", Label(d, 1, "label4"));
            Assert.Equal("30.0", Label(d, 1, "label5"));
            Assert.Equal("40.0", Label(d, 1, "label6"));
            Assert.Equal("1.5", Label(d, 1, "label9"));
            Assert.Equal("120", Label(d, 0, "label4"));
            Assert.Equal("РТМ", Label(d, 0, "label5"));
            Assert.Equal("0123", Label(d, 0, "label6"));
            // After the info block the four channel reads are asked again.
            Assert.Equal(new[] { "0000", "0010", "0040", "0140" }, d.REQ.Select(r => r.reqreg));
            // Every read asks for "0004".
            Assert.All(d.REQ, r => Assert.Equal("0004", r.paramtr));
            // Values of five characters keep all their digits.
            Reply(d, ":0503083039D8F000FA00FA");
            // 0x3039 = 12345 gives "1234.5", and 0xD8F0 = -10000 gives "-1000.0".
            Assert.Equal("1234.5", d.outdata_[0].data[0]);
            Assert.Equal("-1000.0", d.outdata_[1].data[0]);
        }
    }

    [Fact]
    public void Exception_and_missing_replies_keep_the_last_values()
    {
        using (Plan plan = new Plan())
        {
            DeviceSTR d = Device(plan, "2 ТРИД");
            Assert.Equal(2, d.outdata_.Length);
            Reply(d, ":05030400FA00FB");
            // The exception reply and the unanswered reads leave channel 0 at "25.0", and its
            // second value, never read, stays "none".
            Reply(d, ":0583010000", "nodata", "errorCRC", "none", "nodata");
            Assert.Equal("25.0", d.outdata_[0].data[0]);
            Assert.Equal("none", d.outdata_[0].data[1]);
            // A model that is not decimal digits resets the poll to the first read.
            Reply(d, "nodata", "nodata", "nodata", "nodata", ":05030800AB00030002012345");
            Assert.Single(d.REQ);
            Assert.Equal("0000", d.REQ[0].reqreg);

            // A device that reports four channels is read for the two the tile has, and the
            // reads still unanswered are asked again.
            d = Device(plan, "2 ТРИД");
            Reply(d, "nodata", "nodata", "nodata", "nodata", ":050308012000030004012345");
            Reply(d, ":05030800FA00FB00FC00FD");
            Assert.Equal("25.1", d.outdata_[1].data[0]);
            // The two-channel tile asks its four channel reads again, without the info read.
            Assert.Equal(4, d.REQ.Length);
        }
    }

    [Fact]
    public void Entry_box_writes_the_value_times_ten_and_the_full_poll_returns()
    {
        using (Plan plan = new Plan())
        {
            DeviceSTR d = Device(plan);
            // Panel 2 is channel index 1, and row 0 writes from register 0010, so the write goes
            // to 0010 + 1 = 0011 with command "06" and the value 25 × 10 = 250 = 0x00fa.
            TextBox t = Entry(d, 2, 0);
            t.Text = "25";
            Ui.Key(t, Keys.Enter);
            Assert.True(t.IsDisposed);
            Assert.Single(d.REQ);
            Assert.Equal("0011", d.REQ[0].reqreg);
            Assert.Equal("06", d.REQ[0].comand);
            Assert.Equal("00fa", d.REQ[0].paramtr);

            t = Entry(d, 2, 0);
            // 25.5 × 10 = 255 = 0x00ff.
            t.Text = "25.5";
            Ui.Key(t, Keys.Enter);
            Assert.Equal("00ff", d.REQ[0].paramtr);

            // Panel 4 is channel index 3, and row 2 starts at 0140, so 0143. -5 × 10 = -50 is ffce
            // as a 16-bit two's complement word.
            t = Entry(d, 4, 2);
            t.Text = "-5";
            Ui.Key(t, Keys.Enter);
            Assert.Equal("0143", d.REQ[0].reqreg);
            Assert.Equal("ffce", d.REQ[0].paramtr);

            // The "send" reply restores the five read requests with command "03".
            Reply(d, "send");
            Assert.Equal(5, d.REQ.Length);
            Assert.Equal("03", d.REQ[0].comand);
        }
    }

    [Fact]
    public void Entry_box_clears_bad_input_and_closes_on_a_second_Enter()
    {
        using (Plan plan = new Plan())
        {
            DeviceSTR d = Device(plan);
            // Each bad value is cleared on the first Enter, and a second Enter on the empty box
            // closes it with no write, so all five reads remain. For 3277, 3277 × 10 = 32770 is
            // past 32767, the top of a signed 16-bit word.
            foreach (string bad in new[] { "2a", "5-", "99999", ".", "3277" })
            {
                TextBox t = Entry(d, 1, 1);
                t.Text = bad;
                Ui.Key(t, Keys.Enter);
                Assert.Equal("", t.Text);
                Assert.False(t.IsDisposed);
                Ui.Key(t, Keys.Enter);
                Assert.True(t.IsDisposed);
                Assert.Equal(5, d.REQ.Length);
            }
            TextBox ok = Entry(d, 1, 1);
            // A comma is taken as the decimal point: 2.5 × 10 = 25 = 0x0019. Panel 1, row 1 gives
            // 0040 + 0.
            ok.Text = "2,5";
            Ui.Key(ok, Keys.Enter);
            Assert.Equal("0040", d.REQ[0].reqreg);
            Assert.Equal("0019", d.REQ[0].paramtr);
        }
    }

    [Fact]
    public void Knob_switches_its_channel_off_and_on()
    {
        using (Plan plan = new Plan())
        {
            DeviceSTR d = Device(plan);
            ind i3 = (ind)Ui.Find(d.plugin, "I3");
            // I3 switches channel index 2 only, and a second click switches it back on.
            Ui.Fire(i3.knob1, "MouseClick", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            Assert.False(d.outdata_[2].ActiveCH);
            Assert.False(i3.knob1.on);
            Assert.True(d.outdata_[1].ActiveCH);
            Ui.Fire(i3.knob1, "MouseClick", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            Assert.True(d.outdata_[2].ActiveCH);
        }
    }

    [Fact]
    public void Step_editor_stop_step_and_plus_adds_a_step_beside_the_last()
    {
        using (Plan plan = new Plan())
        {
            ObriVo.Test test = new ObriVo.Test();
            test.Parent = plan.P;
            Control editor = test.Controls[0];
            Panel board = Ui.Get<Panel>(editor, "BoardW");
            Control step = board.Controls[0];
            ComboBox cb = Ui.Of<ComboBox>(step);
            // The step's knob stays hidden until the combo selects index 2.
            PictureBox knob = Ui.Get<PictureBox>(step, "St_knob");
            Label type = Ui.Get<Label>(step, "ST_type");
            Assert.False(knob.Visible);
            cb.SelectedIndex = 2;
            Assert.True(knob.Visible);
            // The knob turns the step into a "СТОП" label in place of its combo.
            Ui.Fire(knob, "MouseClick", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            Assert.Equal("СТОП", type.Text);
            Assert.True(type.Visible);
            Assert.False(cb.Visible);

            PictureBox plus = Ui.Get<PictureBox>(editor, "P3");
            // Each click on P3 adds a step Width + 5 px to the right of the previous one, so two
            // clicks give three steps.
            Ui.Fire(plus, "MouseClick", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            Ui.Fire(plus, "MouseClick", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            Assert.Equal(3, board.Controls.Count);
            Assert.Equal(step.Width + 5, board.Controls[1].Left - step.Left);
            Assert.Equal(board.Controls[1].Left + step.Width + 5, board.Controls[2].Left);
        }
    }
}
