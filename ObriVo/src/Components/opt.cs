using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ObriVo
{
    /// <summary>
    /// 15×15 toggle button: a click flips on and redraws it; setting on from outside redraws
    /// it too.
    /// </summary>
    public class opt : UserControl
    {
        bool state = true;

        public bool on
        {
            get { return state; }
            set { state = value; state1(); }
        }

        public opt()
        {
            this.Size = new Size(15, 15);
            this.BackColor = Color.Transparent;
            this.MouseClick += new MouseEventHandler(opt_MouseClick);
        }

        public void state1()
        {
            Bitmap bit = new Bitmap(this.Width, this.Height);
            Graphics g = Graphics.FromImage(bit);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.FillEllipse(Brushes.Black, 1, 1, this.Width - 3, this.Height - 3);
            g.FillEllipse(on ? Brushes.LimeGreen : Brushes.DimGray, 3, 3, this.Width - 7, this.Height - 7);
            this.BackgroundImage = bit;
        }

        void opt_MouseClick(object sender, MouseEventArgs e)
        {
            on = !on;
        }
    }

    /// <summary>
    /// Channel indicator on the device tile: the caption, knob1 (the channel on/off switch) and
    /// opt1 (opens the channel panel).
    /// </summary>
    public class ind : UserControl
    {
        public opt knob1 = new opt();
        public opt opt1 = new opt();

        public ind(string caption)
        {
            this.Size = new Size(50, 17);
            Label L = new Label();
            L.Text = caption;
            L.ForeColor = Color.White;
            L.Location = new Point(0, 2);
            L.Size = new Size(17, 14);
            L.Parent = this;
            knob1.Location = new Point(17, 1);
            knob1.Parent = this;
            opt1.Name = "opt1";
            opt1.Location = new Point(34, 1);
            opt1.Parent = this;
        }
    }
}
