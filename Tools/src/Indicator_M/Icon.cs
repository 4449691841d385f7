using System;
using System.Drawing;
using System.Windows.Forms;

namespace Tools.Indicator_M
{
    public partial class Icon : UserControl
    {
        /// <summary>
        /// Toolbox preview: a framed "123" sample on a 50×50 tile.
        /// </summary>
        public Icon()
        {
            InitializeComponent();

            Bitmap tmp;
            tmp = new Bitmap(this.Width, this.Height);
            Graphics g = Graphics.FromImage(tmp);
            // The frame spans x 2..47 and y 18..32, inside the 50×50 size set by
            // InitializeComponent.
            g.DrawRectangle(Pens.Black, 2, 18, 45, 14);
            Font f = new Font("Microsoft Sans Serif", 8);
            g.DrawString("123", f, Brushes.Black, 3, 19);
            f.Dispose();
            g.Dispose();

            //-----------------------------------
            this.MouseEnter += new EventHandler(Icon_MouseEnter);
            this.MouseLeave += new EventHandler(Icon_MouseLeave);
            this.BackgroundImage = tmp;
        }

        /// <summary>
        /// The border appears only while the pointer is over the icon, as hover feedback. It is
        /// drawn: a BorderStyle change makes Mono recreate the window, which then enters and
        /// leaves without end and loses the click.
        /// </summary>
        private void Icon_MouseEnter(object sender, EventArgs e)
        {
            ControlPaint.DrawBorder(CreateGraphics(), ClientRectangle, Color.Black, ButtonBorderStyle.Solid);
        }
        private void Icon_MouseLeave(object sender, EventArgs e)
        {
            Invalidate();
        }
    }
}
