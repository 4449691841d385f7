using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Tools.Indicator_D
{
    /// <summary>
    /// Digital indicator: the Indicator_M face (drag, close cross, SET_B lock, "Off" with no
    /// input) showing the incoming value that options selects, its 1-based position among the
    /// input's named values (1 Параметр, 2 Уставка, 3 Уставка аварийной сигнализации,
    /// 4 Гистерезис).
    /// </summary>
    public class Gadget : Tools.Indicator_M.Gadget
    {
        /// <summary>
        /// Option button: each click moves options to the next position, after 4 back to 1.
        /// </summary>
        public Panel panel3 = new Panel();

        public Gadget()
        {
            panel3.Size = new Size(10, 10);
            panel3.Location = new Point(this.Width - panel3.Width, this.Height - panel3.Height);
            panel3.BackColor = Color.SteelBlue;
            panel3.Cursor = Cursors.Hand;
            panel3.Parent = this;
            panel3.BringToFront();
            panel3.Click += new EventHandler(panel3_Click);
        }

        public new void SETGET(List<List<String>> indata, List<List<String>> indata_name, out List<List<String>> outdata, out List<List<String>> outdata_name)
        {
            outdata = indata;
            outdata_name = indata_name;

            int n = int.Parse(options) - 1;
            parametr = "Off";
            if (indata.Count > 0 && indata[0].Count > n)
                parametr = indata[0][n];
            PB.Invalidate();
        }

        private void panel3_Click(object sender, EventArgs e)
        {
            options = (int.Parse(options) % 4 + 1).ToString();
        }
    }
}
