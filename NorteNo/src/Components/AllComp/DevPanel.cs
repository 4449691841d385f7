using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace NorteNo.Components.AllComp
{
    /// <summary>
    /// A device in the list on the left: status lamp, address (label1), type (label2) and the
    /// cross (panel2, edit mode only) whose click sets Disp so the device is removed.
    /// </summary>
    public class DevPanel : UserControl
    {
        public Label label1 = new Label(), label2 = new Label();
        public Panel panel2 = new Panel();
        PictureBox lamp = new PictureBox();
        public int ID = 0;
        /// <summary>
        /// Banned devices are not polled; cou counts missed replies in a row.
        /// </summary>
        public bool ban = false;
        public int cou = 0;
        public bool Disp = false;

        public DevPanel()
        {
            this.Size = new Size(145, 24);
            this.BorderStyle = BorderStyle.FixedSingle;
            lamp.Size = new Size(14, 14);
            lamp.Location = new Point(4, 4);
            lamp.Parent = this;
            label1.Location = new Point(22, 4);
            label1.Size = new Size(35, 16);
            label1.Parent = this;
            label2.Location = new Point(58, 4);
            label2.Size = new Size(60, 16);
            label2.Parent = this;
            panel2.Size = new Size(14, 14);
            panel2.Location = new Point(125, 4);
            panel2.Parent = this;
            Bitmap b = new Bitmap(14, 14);
            Graphics g = Graphics.FromImage(b);
            g.DrawLine(Pens.DimGray, 3, 3, 10, 10);
            g.DrawLine(Pens.DimGray, 10, 3, 3, 10);
            panel2.BackgroundImage = b;
            panel2.Click += new EventHandler(panel2_Click);
            INDpicGreen();
        }

        void panel2_Click(object sender, EventArgs e)
        {
            Disp = true;
        }

        public void INDpicGreen() { Lamp(Color.LimeGreen); }
        public void INDpicGray() { Lamp(Color.Gray); }

        void Lamp(Color c)
        {
            Bitmap b = new Bitmap(14, 14);
            Graphics g = Graphics.FromImage(b);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.FillEllipse(new SolidBrush(c), 1, 1, 12, 12);
            lamp.Image = b;
        }
    }
}
