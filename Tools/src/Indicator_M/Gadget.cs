/*
 * Shows one text value in a movable box with a 2-pixel blue frame and a close cross in its
 * top-right corner. SETGET finds the value in a table of name cells and value cells and repaints.
 * Mouse down on PB records the grab point and start location and starts a 20 ms timer. Each tick
 * lets PB_MouseMove apply one more move, so the control moves at most once per tick. Clicking the
 * cross disposes the control, which also disposes the timer, and SET_B locks the box by refusing
 * drags and hiding the cross.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

using Tools.knobs;//Крестик


namespace Tools.Indicator_M
{
    public partial class Gadget : UserControl
    {
        /// <summary>
        /// Drag throttle: this timer runs only while a button is held on PB, and each tick allows
        /// one more move.
        /// </summary>
        Timer T_M = new Timer();
        /// <summary>
        /// Pointer position inside PB at mouse down. PB sits at (0,0), so this is also the grab
        /// point inside the control.
        /// </summary>
        int x_d = 0;
        int y_d = 0;
        /// <summary>
        /// Location that the next move is measured from. It is reset to the new location after
        /// every applied move.
        /// </summary>
        int x_s = 0;
        int y_s = 0;
        /// <summary>
        /// Set by SET_B. While it is true, mouse down starts no drag.
        /// </summary>
        bool locked = false;

        public String options = "new";

        protected PictureBox P1_close = new PictureBox();
        /// <summary>
        /// True while the pointer is outside the cross. P1_close_s2 is true while a button is held
        /// on it, and together they choose thin or thick lines.
        /// </summary>
        bool P1_close_s1 = true;
        bool P1_close_s2 = false;

        /// <summary>
        /// Text drawn by PB_Paint. It stays Off until SETGET finds a value.
        /// </summary>
        protected String parametr = "Off";
        protected PictureBox PB = new PictureBox();
        bool FlagMove = false;
        /// <summary>
        /// Starts true so the first move after mouse down applies without waiting for a tick.
        /// </summary>
        bool Flag_Delay = true;

        public Gadget()
        {
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);

            InitializeComponent();
            //---------------------------обработчик таймера
            T_M.Interval = 20;
            T_M.Tick += new EventHandler(T_M_Tick);
            T_M.Enabled = false;
            //---------------------------основная картинка

            PB.Size = this.Size;
            // PB covers the control at its designer size of 50 by 25, so it takes every mouse
            // event except those over the cross.
            PB.Location = new Point(0,0);
            PB.Parent = this;
            PB.MouseDown += new MouseEventHandler(PB_MouseDown);
            PB.MouseUp += new MouseEventHandler(PB_MouseUp);
            PB.MouseMove += new MouseEventHandler(PB_MouseMove);
            PB.Paint += new PaintEventHandler(PB_Paint);

            //---------------------------кнопка закрыть
            P1_close.Size = new Size(10, 10);
            // With the width of 50, the 10 by 10 cross lands at x 40, flush with the right edge.
            P1_close.Location = new Point(this.Width - P1_close.Width, 0);
            P1_close.Parent = this;
            // PB was added first, so the cross is raised to stay visible and clickable above it.
            P1_close.BringToFront();
            // The cross is drawn once here so it shows before any mouse event.
            P1_close_redraw();
            P1_close.MouseDown += new MouseEventHandler(P1_close_MouseDown);
            P1_close.MouseUp += new MouseEventHandler(P1_close_MouseUp);
            P1_close.MouseEnter += new EventHandler(P1_close_MouseEnter);
            P1_close.MouseLeave += new EventHandler(P1_close_MouseLeave);
            P1_close.MouseClick += new MouseEventHandler(P1_close_MouseClick);
            //---------------------------------------------------------
            Disposed += new EventHandler(Gadget_Disposed);
        }

        //--------------------------------------ВНЕШНИЕ ЭЛЕМЕНТЫ

        public void SETGET(List<List<String>> indata, List<List<String>> indata_name, out List<List<String>> outdata, out List<List<String>> outdata_name)
        {
            // The input lists are returned as the same references, unchanged.
            outdata = indata;
            outdata_name = indata_name;

            if (indata.Count > 0)
            {
                if (indata[0].Count > 0)
                {
                    // Every name cell is checked for Параметр, and indata is read at the same row
                    // and column. With several matches the last wins, and with none parametr keeps
                    // its previous value.
                    for (int i = 0; i < indata_name.Count; i++)
                    {
                        for (int j = 0; j < indata_name[i].Count; j++)
                        {
                            if (indata_name[i][j] == "Параметр")
                            {
                                parametr = indata[i][j];
                            }
                        }
                    }
                }
                else parametr = "Off";
            }
            else parametr = "Off";
            // Repaints PB so the new value shows.
            PB.Invalidate();
        }
        public void SET_B(bool YES){
            locked = YES;
            // The cross is hidden while locked so the box cannot be closed.
            P1_close.Visible = !YES;
        }
        //--------------------------------------------------------
        private void T_M_Tick(object sender, EventArgs e)
        {
            // Re-arms the throttle. PB_MouseMove clears it again after each applied move.
            Flag_Delay = true;
        }

        private void PB_MouseDown(object sender, MouseEventArgs e)
        {
            if (!locked)
            {
                FlagMove = true;
                T_M.Enabled = true;
                x_d = e.X;
                y_d = e.Y;
                x_s = this.Location.X;
                y_s = this.Location.Y;
            }
        }

        private void PB_MouseUp(object sender, MouseEventArgs e)
        {
            FlagMove = false;
            // Stopping the timer here ends the drag. A later move without mouse down does nothing
            // because FlagMove is false.
            T_M.Enabled = false;
        }

        private void PB_MouseMove(object sender, MouseEventArgs e)
        {
            if (FlagMove & Flag_Delay)
            {
                // Example: grabbed at x_d 10 with the control at x 100, a pointer at e.X 15 moves
                // it to 105. PB moves with it, so the pointer is again at 10 inside PB, and each
                // move adds only the new motion.
                this.Location = new Point(x_s + (e.X - x_d), y_s + (e.Y - y_d));
                x_s = this.Location.X;
                y_s = this.Location.Y;
                Flag_Delay = false;
            }
        }
        private void PB_Paint(object sender, PaintEventArgs e)
        {
            // Blue fill under a white fill inset by 2 pixels leaves a 2-pixel frame, and the text
            // starts inside it at (2, 2).
            e.Graphics.FillRectangle(Brushes.Blue, 0, 0, this.Width, this.Height);
            e.Graphics.FillRectangle(Brushes.White, 2, 2, this.Width-4, this.Height-4);
            using (Font F = new Font("Microsoft Sans Serif", 12))
                e.Graphics.DrawString(parametr, F, Brushes.Black, 2, 2);
        }

        private void P1_close_redraw()
        {
            Bitmap tmp2;
            tmp2 = new Bitmap(P1_close.Width, P1_close.Height);
            Graphics g2 = Graphics.FromImage(tmp2);
            g2.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            // Thin lines show while the pointer is outside the cross or a button is pressed on it.
            // A 3-pixel cross shows only while hovering without pressing.
            if (P1_close_s1)
            {
                g2.DrawLine(Pens.Black, 1, 1, 8, 8);
                g2.DrawLine(Pens.Black, 8, 1, 1, 8);
            }
            else
            {
                if (P1_close_s2)
                {
                    g2.DrawLine(Pens.Black, 1, 1, 8, 8);
                    g2.DrawLine(Pens.Black, 8, 1, 1, 8);
                }
                else
                {
                    Pen p3 = new Pen(Color.Black, 3);
                    g2.DrawLine(p3, 1, 1, 8, 8);
                    g2.DrawLine(p3, 8, 1, 1, 8);
                    p3.Dispose();
                }
            }
            g2.Dispose();
            // The old bitmap is disposed only after the new one is assigned, so the cross never
            // holds a disposed image.
            Image old = P1_close.BackgroundImage;
            P1_close.BackgroundImage = tmp2;
            if (old != null) old.Dispose();
        }
        private void P1_close_MouseEnter(object sender, EventArgs e)
        {
            P1_close_s1 = false; P1_close_redraw();
        }
        private void P1_close_MouseLeave(object sender, EventArgs e)
        {
            P1_close_s1 = true; P1_close_redraw();
        }
        private void P1_close_MouseDown(object sender, EventArgs e)
        {
            P1_close_s2 = true; P1_close_redraw();
        }
        private void P1_close_MouseUp(object sender, EventArgs e)
        {
            P1_close_s2 = false; P1_close_redraw();
        }
        private void P1_close_MouseClick(object sender, EventArgs e)
        {
            // Disposing removes the control from its parent and raises Disposed, which releases
            // the timer.
            Dispose();
        }
        private void Gadget_Disposed(object sender, EventArgs e)
        {
            T_M.Dispose();
        }
    }
}
