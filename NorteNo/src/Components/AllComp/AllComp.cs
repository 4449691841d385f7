/*
 * Provides three small WinForms user controls. DrPanel paints each of its two 20-pixel panels with
 * a freshly drawn bitmap on mouse enter, leave, press and click, giving each a normal, hover and
 * pressed look. A click on the first panel also flips a public flag that switches its glyph
 * between a triangle and two bars. Plate only sets up a framed square. WaitPort runs a timer that
 * repaints two progress arcs from the public counters state and state1. Once either counter passes
 * its limit, the timer stops and the parent container is disposed, which its cancel button also
 * does.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace NorteNo.Components.AllComp
{
    /// <summary>
    /// Компонент рисует кнопки "Start" и "Plus" .
    /// </summary>
    public partial class DrPanel : UserControl
    {
        /// <summary>
        /// Handlers are attached after InitializeComponent because panel4 and panel5 exist only
        /// once it has run, and each panel gets its first image right after its handlers so it
        /// never starts blank.
        /// </summary>
        public DrPanel()
        {
            InitializeComponent();

            panel4.MouseEnter += panel4_MouseEnter;
            panel4.MouseLeave += panel4_MouseLeave;
            panel4.MouseDown += panel4_MouseDown;
            panel4.MouseLeave += panel4_MouseLeave;
            panel4.MouseClick += panel4_MouseClick;

            PicStart();

            panel5.MouseEnter += panel5_MouseEnter;
            panel5.MouseLeave += panel5_MouseLeave;
            panel5.MouseDown += panel5_MouseDown;
            panel5.MouseLeave += panel5_MouseLeave;
            panel5.MouseClick += panel5_MouseClick;

            PicPlus();
        }

        /// <summary>
        /// Selects the Start glyph: false draws a triangle, true draws two vertical bars. Every
        /// PicStart variant reads it and panel4_MouseClick flips it; a host that sets it directly
        /// sees the new glyph only on the next redraw.
        /// </summary>
        public bool stateST = false;

        /// <summary>
        /// Paints a 20 by 20 bitmap: a black ground, a white 15 by 15 square from (2,2), a 13 by 13
        /// disc from (3,3) and a 9 by 9 white disc from (5,5), which leaves a dark ring 2 px wide.
        /// </summary>
        private void PicOptions()
        {
            Bitmap bmp1 = new Bitmap(20, 20);
            Graphics grap = Graphics.FromImage(bmp1);
            grap.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            grap.FillRectangle(Brushes.Black, 0, 0, bmp1.Width, bmp1.Height);
            grap.FillRectangle(Brushes.White, 2, 2, bmp1.Width - 5, bmp1.Height - 5);
            grap.FillEllipse(new SolidBrush(Color.FromArgb(0xff, 0x23, 0x33, 0x47)),
                3, 3, bmp1.Width - 7, bmp1.Height - 7);
            grap.FillEllipse(Brushes.White,
                5, 5, bmp1.Width - 11, bmp1.Height - 11);
        }

        /// <summary>
        /// Same figure as PicOptions, with the hover tint in place of white for both the square and
        /// the inner disc.
        /// </summary>
        private void PicOptionsME()
        {
            Bitmap bmp1 = new Bitmap(20, 20);
            Graphics grap = Graphics.FromImage(bmp1);
            grap.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            grap.FillRectangle(Brushes.Black, 0, 0, bmp1.Width, bmp1.Height);
            grap.FillRectangle(new SolidBrush(Color.FromArgb(0xff, 0xe4, 0xf4, 0xfc)), 2, 2, bmp1.Width - 5, bmp1.Height - 5);
            grap.FillEllipse(new SolidBrush(Color.FromArgb(0xff, 0x23, 0x33, 0x47)),
                3, 3, bmp1.Width - 7, bmp1.Height - 7);
            grap.FillEllipse(new SolidBrush(Color.FromArgb(0xff, 0xe4, 0xf4, 0xfc)),
                5, 5, bmp1.Width - 11, bmp1.Height - 11);
        }

        /// <summary>
        /// Pressed figure: the tinted square starts at (1,1) and is 17 by 17, so the black edge is
        /// 1 px on top and left and 2 px on bottom and right. The yellow fill is fully covered by
        /// the black fill after it.
        /// </summary>
        private void PicOptionsClick()
        {
            Bitmap bmp1 = new Bitmap(20, 20);
            Graphics grap = Graphics.FromImage(bmp1);
            grap.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            grap.FillRectangle(Brushes.Yellow, 0, 0, 20, 20);
            grap.FillRectangle(Brushes.Black, 0, 0, bmp1.Width, bmp1.Height);
            grap.FillRectangle(new SolidBrush(Color.FromArgb(0xff, 0xaf, 0xde, 0xf8)), 1, 1, bmp1.Width - 3, bmp1.Height - 3);
            grap.FillEllipse(new SolidBrush(Color.FromArgb(0xff, 0x23, 0x33, 0x47)),
                3, 3, bmp1.Width - 7, bmp1.Height - 7);
            grap.FillEllipse(new SolidBrush(Color.FromArgb(0xff, 0xaf, 0xde, 0xf8)),
                5, 5, bmp1.Width - 11, bmp1.Height - 11);
        }


        /// <summary>
        /// The panel3 handlers map enter, leave, down and up to the hover, normal, pressed and
        /// hover figures of PicOptions.
        /// </summary>
        private void panel3_MouseEnter(object sender, EventArgs e)
        {
            PicOptionsME();
        }

        private void panel3_MouseLeave(object sender, EventArgs e)
        {
            PicOptions();
        }

        private void panel3_MouseDown(object sender, EventArgs e)
        {
            PicOptionsClick();
        }

        private void panel3_MouseUp(object sender, EventArgs e)
        {
            PicOptionsME();
        }

        /// <summary>
        /// Normal Start image. The white square from (2,2) is 15 px wide and ends at 17, so the
        /// black edge is 2 px on top and left and 3 px on bottom and right. The triangle runs
        /// (5,3), (16,10), (5,16) and points right; the bars span x 4 to 8 and 11 to 15 over y 5 to
        /// 15, with a 3 px gap.
        /// </summary>
        private void PicStart()
        {
            Bitmap bmp1 = new Bitmap(20, 20);
            Graphics grap = Graphics.FromImage(bmp1);
            grap.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            grap.FillRectangle(Brushes.Black, 0, 0, bmp1.Width, bmp1.Height);
            grap.FillRectangle(Brushes.White, 2, 2, bmp1.Width - 5, bmp1.Height - 5);
            if(!stateST)
            grap.FillPolygon(Brushes.Black, new[] { new Point(5, 3), new Point(16, 10), new Point(5, 16) });
            else
            {
                grap.FillPolygon(Brushes.Black, new[] { new Point(4, 5), new Point(8, 5), new Point(8, 15), new Point(4, 15) });
                grap.FillPolygon(Brushes.Black, new[] { new Point(15, 5), new Point(11, 5), new Point(11, 15), new Point(15, 15) });
            }
            grap.Dispose();
            // The old image is fetched before the swap and disposed only after panel4 holds the
            // new one, so the panel never shows a disposed bitmap; the null check covers the first
            // call from the constructor.
            Image old = panel4.BackgroundImage;
            panel4.BackgroundImage = bmp1;
            if (old != null) old.Dispose();
        }

        /// <summary>
        /// Hover variant: same layout and glyph choice as PicStart, with the tinted square instead
        /// of white.
        /// </summary>
        private void PicStartME()
        {
            Bitmap bmp1 = new Bitmap(20, 20);
            Graphics grap = Graphics.FromImage(bmp1);
            grap.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            grap.FillRectangle(Brushes.Black, 0, 0, bmp1.Width, bmp1.Height);
            grap.FillRectangle(new SolidBrush(Color.FromArgb(0xff, 0xe4, 0xf4, 0xfc)),
                2, 2, bmp1.Width - 5, bmp1.Height - 5);
            if (!stateST)
                grap.FillPolygon(Brushes.Black, new[] { new Point(5, 3), new Point(16, 10), new Point(5, 16) });
            else
            {
                grap.FillPolygon(Brushes.Black, new[] { new Point(4, 5), new Point(8, 5), new Point(8, 15), new Point(4, 15) });
                grap.FillPolygon(Brushes.Black, new[] { new Point(15, 5), new Point(11, 5), new Point(11, 15), new Point(15, 15) });
            }
            grap.Dispose();
            Image old = panel4.BackgroundImage;
            panel4.BackgroundImage = bmp1;
            if (old != null) old.Dispose();
        }

        /// <summary>
        /// Pressed variant: the tinted square starts at (1,1) and is 17 px wide, so the frame is 1
        /// px top and left and 2 px bottom and right.
        /// </summary>
        private void PicStartClick()
        {
            Bitmap bmp1 = new Bitmap(20, 20);
            Graphics grap = Graphics.FromImage(bmp1);
            grap.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            grap.FillRectangle(Brushes.Black, 0, 0, bmp1.Width, bmp1.Height);
            grap.FillRectangle(new SolidBrush(Color.FromArgb(0xff, 0xaf, 0xde, 0xf8)),
                1, 1, bmp1.Width - 3, bmp1.Height - 3);
            if (!stateST)
                grap.FillPolygon(Brushes.Black, new[] { new Point(5, 3), new Point(16, 10), new Point(5, 16) });
            else
            {
                grap.FillPolygon(Brushes.Black, new[] { new Point(4, 5), new Point(8, 5), new Point(8, 15), new Point(4, 15) });
                grap.FillPolygon(Brushes.Black, new[] { new Point(15, 5), new Point(11, 5), new Point(11, 15), new Point(15, 15) });
            }
            
            grap.Dispose();
            Image old = panel4.BackgroundImage;
            panel4.BackgroundImage = bmp1;
            if (old != null) old.Dispose();
        }


        private void panel4_MouseEnter(object sender, EventArgs e)
        {
            PicStartME();
        }

        private void panel4_MouseLeave(object sender, EventArgs e)
        {
            PicStart();
        }

        private void panel4_MouseDown(object sender, EventArgs e)
        {
            PicStartClick();
        }

        private void panel4_MouseUp(object sender, EventArgs e)
        {
            PicStart();
        }

        /// <summary>
        /// The flag is flipped before the redraw so the image shows the new glyph. The hover figure
        /// is used because the cursor is still over the panel, and it replaces the pressed image
        /// set by MouseDown.
        /// </summary>
        private void panel4_MouseClick(object sender, EventArgs e)
        {
            stateST = !stateST;
            PicStartME();
        }

        /// <summary>
        /// Plus glyph: a 13 by 3 bar at y 8 to 11 and a 3 by 13 bar at x 8 to 11, both running from
        /// 3 to 16 and crossing in the 3 by 3 square at (8,8).
        /// </summary>
        private void PicPlus()
        {
            Bitmap bmp1 = new Bitmap(20, 20);
            Graphics grap = Graphics.FromImage(bmp1);
            grap.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            grap.FillRectangle(Brushes.Black, 0, 0, bmp1.Width, bmp1.Height);
            grap.FillRectangle(Brushes.White, 2, 2, bmp1.Width - 5, bmp1.Height - 5);
            grap.FillRectangle(Brushes.Black, 3, 8, 13, 3);
            grap.FillRectangle(Brushes.Black, 8, 3, 3, 13);
            grap.Dispose();
            Image old = panel5.BackgroundImage;
            panel5.BackgroundImage = bmp1;
            if (old != null) old.Dispose();
        }

        /// <summary>
        /// Hover variant of the plus, with the tinted square from (2,2).
        /// </summary>
        private void PicPlusME()
        {
            Bitmap bmp1 = new Bitmap(20, 20);
            Graphics grap = Graphics.FromImage(bmp1);
            grap.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            grap.FillRectangle(Brushes.Black, 0, 0, bmp1.Width, bmp1.Height);
            grap.FillRectangle(new SolidBrush(Color.FromArgb(0xff, 0xe4, 0xf4, 0xfc)), 2, 2, bmp1.Width - 5, bmp1.Height - 5);
            grap.FillRectangle(Brushes.Black, 3, 8, 13, 3);
            grap.FillRectangle(Brushes.Black, 8, 3, 3, 13);
            grap.Dispose();
            Image old = panel5.BackgroundImage;
            panel5.BackgroundImage = bmp1;
            if (old != null) old.Dispose();
        }

        /// <summary>
        /// Pressed variant of the plus, with the tinted square from (1,1) and a thinner frame.
        /// </summary>
        private void PicPlusClick()
        {
            Bitmap bmp1 = new Bitmap(20, 20);
            Graphics grap = Graphics.FromImage(bmp1);
            grap.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            grap.FillRectangle(Brushes.Black, 0, 0, bmp1.Width, bmp1.Height);
            grap.FillRectangle(new SolidBrush(Color.FromArgb(0xff, 0xaf, 0xde, 0xf8)), 1, 1, bmp1.Width - 3, bmp1.Height - 3);
            grap.FillRectangle(Brushes.Black, 3, 8, 13, 3);
            grap.FillRectangle(Brushes.Black, 8, 3, 3, 13);
            grap.Dispose();
            Image old = panel5.BackgroundImage;
            panel5.BackgroundImage = bmp1;
            if (old != null) old.Dispose();
        }


        private void panel5_MouseEnter(object sender, EventArgs e)
        {
            PicPlusME();
        }

        private void panel5_MouseLeave(object sender, EventArgs e)
        {
            PicPlus();
        }

        private void panel5_MouseDown(object sender, EventArgs e)
        {
            PicPlusClick();
        }

        private void panel5_MouseUp(object sender, EventArgs e)
        {
            PicPlus();
        }

        /// <summary>
        /// panel5 keeps no state, so a click only puts the hover image back over the pressed one.
        /// </summary>
        private void panel5_MouseClick(object sender, EventArgs e)
        {
            PicPlusME();
        }
    }

    /// <summary>
    /// Компонент рисует квадрат в рамке, размером 148*148.
    /// </summary>
    public partial class Plate : UserControl
    {
        public Plate()
        {
            InitializeComponent();
        }
    }

    /// <summary>
    /// Компонент отображает прогресс опроса порта.
    /// </summary>
    public partial class WaitPort : UserControl
    {
        /// <summary>
        /// Drives the outer arc. Its sweep is state * 360 / 254 in integer arithmetic, so 127 gives
        /// 180 degrees, and 251, the first value that stops the timer, gives 355. Nothing in this
        /// class increases it.
        /// </summary>
        public int state = 0;
        /// <summary>
        /// Sweep of the inner arc; any value above 360 stops the timer.
        /// </summary>
        public float state1 = 0;
        /// <summary>
        /// A Windows Forms timer, so ticks run on the UI thread and may touch controls directly.
        /// </summary>
        System.Windows.Forms.Timer T = new System.Windows.Forms.Timer();

        public WaitPort()
        {
            InitializeComponent();
            // Requests a tick every 2 ms. Each tick only asks for a repaint, so the arcs show
            // whatever the counters hold at paint time.
            T.Interval = 2;
            T.Tick += T_Tick;
            T.Enabled = true;

            pictureBox1.Paint += pictureBox1_Paint;
        }

        private void T_Tick(object sender, EventArgs e)
        {
            pictureBox1.Invalidate();
            // Both limit checks reset both counters before disposing the parent. When the first
            // check fires, the second sees state1 at 0 and does not dispose the parent again.
            // Parent must be set, or the dispose call throws NullReferenceException.
            if(state > 250)
            {
                T.Enabled = false;
                state = 0;
                state1 = 0;
                this.Parent.Dispose();
            }
            if (state1 > 360)
            {
                T.Enabled = false;
                state = 0;
                state1 = 0;
                this.Parent.Dispose();
            }
        }

        private void pictureBox1_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            Pen blackPen = new Pen(Color.Black, 5);
            // In a 43 px box the outer ring fits a 29 px square from (7,7) and the inner ring a 23
            // px square from (10,10). A start angle of -90 puts both arcs at the top, and positive
            // sweeps run clockwise.
            Rectangle rect1 = new Rectangle(7, 7, pictureBox1.Width - 14, pictureBox1.Height - 14);
            e.Graphics.DrawArc(blackPen, rect1, -90, state * 360 / 254);
            Pen blackPen2 = new Pen(Color.FromArgb(255,21,41,111), 4);
            Rectangle rect2 = new Rectangle(10, 10, pictureBox1.Width - 20, pictureBox1.Height - 20);
            // state1 is in degrees, as the host sets it, and a float, so this sweep is not
            // truncated. The inner ring (inset 10, 23 px in a 43 px box) sits inside the outer
            // ring (inset 7, 29 px), so the two arcs never overlap.
            e.Graphics.DrawArc(blackPen2, rect2, -90, state1);
            var pen1 = new Pen(Color.DimGray, 3);
            // Gwidth and Gheight are the integer centre, 21 for a 43 px box. The eight lines form
            // an hourglass: an X from (18,18) to (25,25) and from (18,25) to (25,18), short
            // uprights at its ends, and caps at y 16 and 27 from x 16 to 27.
            var Gwidth = pictureBox1.Width / 2;
            var Gheight = pictureBox1.Height / 2;
            e.Graphics.DrawLine(pen1, Gwidth - 3, Gheight - 3, Gwidth + 4, Gheight + 4);
            e.Graphics.DrawLine(pen1, Gwidth - 3, Gheight + 4, Gwidth + 4, Gheight - 3);
            e.Graphics.DrawLine(pen1, Gwidth - 3, Gheight - 3, Gwidth - 3, Gheight - 5);
            e.Graphics.DrawLine(pen1, Gwidth - 3, Gheight + 4, Gwidth - 3, Gheight + 6);
            e.Graphics.DrawLine(pen1, Gwidth + 4, Gheight + 4, Gwidth + 4, Gheight + 6);
            e.Graphics.DrawLine(pen1, Gwidth + 4, Gheight - 3, Gwidth + 4, Gheight - 5);
            e.Graphics.DrawLine(pen1, Gwidth - 5, Gheight - 5, Gwidth + 6, Gheight - 5);
            e.Graphics.DrawLine(pen1, Gwidth - 5, Gheight + 6, Gwidth + 6, Gheight + 6);
            blackPen.Dispose();
            blackPen2.Dispose();
            pen1.Dispose();
        }

        /// <summary>
        /// Unlike the limit path in T_Tick, this path leaves state and state1 unchanged.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            // Cancel closes the parent container and everything in it, not just this control, and
            // stops the timer, which would otherwise tick on without a parent.
            T.Dispose();
            this.Parent.Dispose();
        }
    }
}
