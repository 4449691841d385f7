using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Tools.Monitor
{
    /// <summary>
    /// Event journal on the Indicator_M face (drag, close cross, SET_B lock): a caption and a
    /// list with a line "time name: value" for each incoming value that changed.
    /// </summary>
    public class Gadget : Tools.Indicator_M.Gadget
    {
        ListBox listBox1 = new ListBox();
        /// <summary>
        /// Last value seen under each name, to tell which values changed.
        /// </summary>
        Dictionary<string, string> last = new Dictionary<string, string>();

        public Gadget()
        {
            this.Size = new Size(200, 120);
            PB.Size = this.Size;
            P1_close.Location = new Point(this.Width - P1_close.Width, 0);
            parametr = "Журнал событий";
            listBox1.Location = new Point(2, 22);
            listBox1.Size = new Size(this.Width - 4, this.Height - 24);
            listBox1.Parent = this;
            listBox1.BringToFront();
        }

        /// <summary>
        /// Keeps what it is given; "new" for a freshly placed journal.
        /// </summary>
        public void SETOPT(string s)
        {
            options = s;
        }

        public new void SETGET(List<List<String>> indata, List<List<String>> indata_name, out List<List<String>> outdata, out List<List<String>> outdata_name)
        {
            outdata = indata;
            outdata_name = indata_name;

            for (int i = 0; i < indata_name.Count && i < indata.Count; i++)
            {
                for (int j = 0; j < indata_name[i].Count && j < indata[i].Count; j++)
                {
                    string name = indata_name[i][j], value = indata[i][j], old;
                    last.TryGetValue(name, out old);
                    last[name] = value;
                    // Skipped as the archive skips them.
                    if (value == old || value == "none" || value == "close" || value == "Off") continue;
                    listBox1.Items.Add(DateTime.Now.ToLongTimeString() + " " + name + ": " + value);
                    listBox1.TopIndex = listBox1.Items.Count - 1;
                }
            }
        }
    }
}
