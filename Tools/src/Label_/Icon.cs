using System;
using System.Drawing;
using System.Windows.Forms;

namespace Tools.Label_
{
    public partial class Icon : UserControl
    {
        /// <summary>
        /// Toolbox preview of the caption widget: a dashed frame with sample text on a transparent
        /// 50×50 tile.
        /// </summary>
        public Icon()
        {
            InitializeComponent();
            Bitmap tmp;
            tmp = new Bitmap(this.Width, this.Height);
            Graphics g = Graphics.FromImage(tmp);
            // устанавливаем сглаживание
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            // группа
            Pen p = new Pen(Color.Black);
            p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                float[] dashValues = { 3, 3 };
            p.DashPattern = dashValues;
            // The 40×20 frame at (4,14) stays centred vertically in the 50 px tile.
            g.DrawRectangle(p, 4, 14, 40, 20);
            Font f = new Font("Microsoft Sans Serif", 7, FontStyle.Regular);
            g.DrawString("Надпись", f, Brushes.Black, 5, 18);                
            f.Dispose();
            p.Dispose();
            g.Dispose();

            //-----------------------------------
            this.MouseEnter += new EventHandler(Icon_MouseEnter);
            this.MouseLeave += new EventHandler(Icon_MouseLeave);
            this.BackgroundImage = tmp;
 
        }
        /// <summary>
        /// The border appears only while the pointer is over the icon. It is drawn: a BorderStyle
        /// change makes Mono recreate the window, which then enters and leaves without end.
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
