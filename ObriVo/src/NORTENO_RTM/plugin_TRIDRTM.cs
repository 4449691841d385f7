/*
 * Builds a control panel with three drawn buttons, a value label and a scrolling board of step
 * cards. Each button and step knob keeps two flags: s1 is true while the pointer is outside and s2
 * is true while the button is pressed. The mouse handlers change a flag and then call the matching
 * redraw method, which draws a fresh bitmap, assigns it and disposes the previous one. The
 * constructor adds one Step to BoardW, and a click on P3 appends another Step to the right of the
 * last child. Each Step starts with a mode combo box; choosing "Стоп" shows a knob whose click
 * replaces the combo with a red "СТОП" label.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;


namespace ObriVo.NORTENO_RTM
{
    //...................................................................................................
    public class plugin_TRIDRTM : System.Windows.Forms.UserControl
    {

        //...........................................................................................
        PictureBox P1 = new PictureBox(); bool P1_s1 = true; bool P1_s2 = false;
        /// <summary>
        /// P1 to P3 share the same flag scheme: s1 true means the pointer is outside, and s2 true
        /// means pressed.
        /// </summary>
        PictureBox P2 = new PictureBox(); bool P2_s1 = true; bool P2_s2 = false;
        PictureBox P3 = new PictureBox(); bool P3_s1 = true; bool P3_s2 = false;
        /// <summary>
        /// Board is the white area below the button row; BoardW fills it and scrolls the step
        /// cards.
        /// </summary>
        Panel Board = new Panel();
        Panel BoardW = new Panel();
        /// <summary>
        /// A value readout placed at the right end of the button row.
        /// </summary>
        Label Par = new Label();
        private System.ComponentModel.IContainer components = null;
        //------------------------------------------------------------------------------------
        public plugin_TRIDRTM()
        {
            // Must run first, because it sets the 500x230 size that the layout code below reads
            // from Width and Height.
            InitializeComponent();
            //---------------------------------------------------------
            this.DoubleBuffered = true;
            // Double buffering with all painting in WM_PAINT keeps the gradient in the Paint
            // handler from flickering.
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true); SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            //---------------------------------------------------------
            P1.Location = new Point(6, 25); P1.Size = new Size(30, 30); P1.BackColor = Color.DimGray; P1.BorderStyle = BorderStyle.None; P1.Parent = this;
            P1.MouseEnter += new EventHandler(P1_MouseEnter);
            P1.MouseLeave += new EventHandler(P1_MouseLeave);
            P1.MouseDown += new MouseEventHandler(P1_MouseDown);
            P1.MouseUp += new MouseEventHandler(P1_MouseUp);
            // Each redraw is called once here so the buttons have an image before any mouse event
            // arrives.
            P1_redraw();
            P2.Location = new Point(40, 25); P2.Size = new Size(30, 30); P2.BackColor = Color.DimGray; P2.BorderStyle = BorderStyle.None; P2.Parent = this;
            P2.MouseEnter += new EventHandler(P2_MouseEnter);
            P2.MouseLeave += new EventHandler(P2_MouseLeave);
            P2.MouseDown += new MouseEventHandler(P2_MouseDown);
            P2.MouseUp += new MouseEventHandler(P2_MouseUp);
            P2_redraw();
            P3.Location = new Point(75, 25); P3.Size = new Size(30, 30); P3.BackColor = Color.DimGray; P3.BorderStyle = BorderStyle.None; P3.Parent = this;
            P3.MouseEnter += new EventHandler(P3_MouseEnter);
            P3.MouseLeave += new EventHandler(P3_MouseLeave);
            P3.MouseDown += new MouseEventHandler(P3_MouseDown);
            P3.MouseUp += new MouseEventHandler(P3_MouseUp);
            // Only P3 has a click action, which adds a Step; P1 and P2 only change their look.
            P3.MouseClick += new MouseEventHandler(P3_MouseClick);
            P3_redraw();
            //--------------------------------------------------------
            Par.Location = new Point(this.Width - 115, 27);
            Par.AutoSize = false; Par.Size = new Size(100, 30); Par.TextAlign = ContentAlignment.MiddleCenter;
            Par.BackColor = Color.DimGray;
            Par.ForeColor = Color.White; Par.Font = new Font("Microsoft Sans Serif", 14, FontStyle.Bold);
            Par.Text = "T= 9999";
            Par.Parent = this;
            //--------------------------------------------------------
            Board.Location = new Point(4, 60);
            // For 500x230 this gives 492x165, which leaves a 4 px margin on each side and starts
            // below the buttons, which end at y = 55.
            Board.Size = new Size(this.Width - 8, this.Height - 65);
            Board.BackColor = Color.White;
            Board.Parent = this;
            //..........................................................
            BoardW.Parent = Board; BoardW.Dock = DockStyle.Fill;
            // AutoScroll gives BoardW a scroll bar once the steps added by P3 extend past its
            // width.
            BoardW.AutoScroll = true;
            BoardW.BackColor = Color.White;
            // This first Step must stay in BoardW, because P3_MouseClick positions each new step
            // relative to the last child.
            Step a = new Step();
            a.Location = new Point(0, 0);
            a.Parent = BoardW;

            //--------------------------------------------------------

            this.Paint += new System.Windows.Forms.PaintEventHandler(this.plugin_TRIDRTM_Paint);
        }

       //._________________________________________________________________
        private void plugin_TRIDRTM_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
 
            // The brush end point depends on Height, so it is made on each paint and disposed
            // right after use.
            System.Drawing.Brush brush = new System.Drawing.Drawing2D.LinearGradientBrush(new Point(0, 0), new Point(0, this.Height -1 ),
             Color.FromArgb(255,191,227,249), Color.DimGray);

            e.Graphics.FillRectangle(brush, 0, 0, this.Width - 1, this.Height - 1);
            brush.Dispose();

            // Paints the DimGray body from (4,20); for 500x230 it is 491x205, and the buttons and
            // the label sit on it.
            e.Graphics.FillRectangle(Brushes.DimGray, 4, 20, this.Width-9, this.Height-25);
        }

        //...............................................................................
        private void P1_redraw()
        {
            // A new 30x30 bitmap matches the PictureBox size and is drawn fresh on each state
            // change.
            Bitmap b = new Bitmap(30, 30);
            Graphics g = Graphics.FromImage(b);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            System.Drawing.Brush b1;
            //---------------------------------------------------------
            if (!P1_s1) { b1 = new System.Drawing.SolidBrush(Color.White); }
            else
            {
                if (P1_s2) { b1 = new SolidBrush(Color.Yellow); }
                else { b1 = new System.Drawing.Drawing2D.LinearGradientBrush(new Point(0, 0), new Point(0, P1.Height), Color.White, Color.Yellow); }
            }
            //---------------------------------------------------------
            Point[] p1 =
            {
                new Point(19,2), new Point(19,14), new Point(23,14),
                new Point(15,23), new Point(28,23), new Point(28,27),
                new Point(2,27),  new Point(2,23), new Point(15,23),
                new Point(7,14), new Point(11,14), new Point(11,2)
            };
            //---------------------------------------------------------
            g.FillPolygon(b1, p1);
            // The outline is drawn only while pressed.
            if (P1_s2) g.DrawPolygon(Pens.DimGray, p1);
            //---------------------------------------------------------
            b1.Dispose();
            g.Dispose();
            // The old image is taken before the new one is assigned and disposed after, so the
            // control never holds a disposed bitmap and each replaced bitmap is released.
            Image old = P1.BackgroundImage;
            P1.BackgroundImage = b;
            if (old != null) old.Dispose(); 
        }
        //-------------------------------------------------------------------------------
        private void P1_MouseEnter(object sender, EventArgs e)
        {
            // MouseEnter and MouseLeave toggle only s1, and MouseDown and MouseUp toggle only s2,
            // so the two flags combine freely in the redraw.
            P1_s1 = false; P1_redraw();
        }
        //-------------------------------------------------------------------------------
        private void P1_MouseLeave(object sender, EventArgs e)
        {
            P1_s1 = true; P1_redraw();
        }
        //-------------------------------------------------------------------------------
        private void P1_MouseDown(object sender, EventArgs e)
        {
           P1_s2 = true; P1_redraw();
        }
        //-------------------------------------------------------------------------------
        private void P1_MouseUp(object sender, EventArgs e)
        {
            P1_s2 = false; P1_redraw();
        }
        //...............................................................................
        private void P2_redraw()
        {
            Bitmap b = new Bitmap(30, 30);
            Graphics g = Graphics.FromImage(b);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            System.Drawing.Brush b1;
            //---------------------------------------------------------
            if (!P2_s1) { b1 = new System.Drawing.SolidBrush(Color.White); }
            else
            {
                if (P2_s2) { b1 = new SolidBrush(Color.Yellow); }
                else { b1 = new System.Drawing.Drawing2D.LinearGradientBrush(new Point(0, 0), new Point(0, P1.Height), Color.White, Color.Yellow); }
            }
            //---------------------------------------------------------
            Point[] p1 =
            {
                new Point(6,6), new Point(6,23), new Point(21,15)
                 };
            //---------------------------------------------------------
            g.FillPolygon(b1, p1);
            // The triangle is outlined only while pressed, as in P1.
            if (P2_s2) g.DrawPolygon(Pens.DimGray, p1);
            //---------------------------------------------------------
            b1.Dispose();
            g.Dispose();
            Image old = P2.BackgroundImage;
            P2.BackgroundImage = b;
            // Releases the bitmap that was replaced.
            if (old != null) old.Dispose();
        }
        //-------------------------------------------------------------------------------
        private void P2_MouseEnter(object sender, EventArgs e)
        {
            P2_s1 = false; P2_redraw();
        }
        //-------------------------------------------------------------------------------
        private void P2_MouseLeave(object sender, EventArgs e)
        {
            P2_s1 = true; P2_redraw();
        }
        //-------------------------------------------------------------------------------
        private void P2_MouseDown(object sender, EventArgs e)
        {
            // s2 stays true until MouseUp, so the pressed look lasts while the button is held
            // down.
            P2_s2 = true; P2_redraw();
        }
        //-------------------------------------------------------------------------------
        private void P2_MouseUp(object sender, EventArgs e)
        {
            P2_s2 = false; P2_redraw();
        }
        //...............................................................................
        private void P3_redraw()
        {
            Bitmap b = new Bitmap(30, 30);
            Graphics g = Graphics.FromImage(b);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            System.Drawing.Brush b1;
            //---------------------------------------------------------
            if (!P3_s1) { b1 = new System.Drawing.SolidBrush(Color.White); }
            else
            {
                if (P3_s2) { b1 = new SolidBrush(Color.Yellow); }
                else { b1 = new System.Drawing.Drawing2D.LinearGradientBrush(new Point(0, 0), new Point(0, P1.Height), Color.White, Color.Yellow); }
            }
             //---------------------------------------------------------
            Point[] p1 =
            {
                new Point(18,2), new Point(18,12), new Point(28,12),
                new Point(28,18),new Point(18,18),new Point(18,28),
                new Point(12,28), new Point(12,18), new Point(2,18),
                new Point(2,12),new Point(12,12),new Point(12,2)
                 };
            //---------------------------------------------------------
            g.FillPolygon(b1, p1);
            // The cross is outlined only while pressed.
            if (P3_s2) g.DrawPolygon(Pens.DimGray, p1);
            //---------------------------------------------------------
            b1.Dispose();
            g.Dispose();
            Image old = P3.BackgroundImage;
            P3.BackgroundImage = b;
            // Releases the bitmap that was replaced.
            if (old != null) old.Dispose();
        }
        //-------------------------------------------------------------------------------
        private void P3_MouseEnter(object sender, EventArgs e)
        {
            P3_s1 = false; P3_redraw();
        }
        //-------------------------------------------------------------------------------
        private void P3_MouseLeave(object sender, EventArgs e)
        {
            P3_s1 = true; P3_redraw();
        }
        //-------------------------------------------------------------------------------
        private void P3_MouseDown(object sender, EventArgs e)
        {
            P3_s2 = true; P3_redraw();
        }
        //-------------------------------------------------------------------------------
        private void P3_MouseUp(object sender, EventArgs e)
        {
            P3_s2 = false; P3_redraw();
        }
        //-------------------------------------------------------------------------------
        private void P3_MouseClick(object sender, EventArgs e)
        {
            // A new step goes beside the last one; BoardW scrolls once they pass its width.
            Control last = BoardW.Controls[BoardW.Controls.Count - 1];
            // Setting Parent appends the Step to BoardW.Controls, so it becomes the last child for
            // the next click. Example: a 100 px step at x = 0 puts the next at 105, then 210.
            Step a = new Step();
            a.Location = new Point(last.Location.X + last.Width + 5, last.Location.Y);
            a.Parent = BoardW;
        }
        //................................................................................
        private class Step : System.Windows.Forms.Panel
        {

            /// <summary>
            /// The mode selector shown first, and hidden once the step becomes a stop.
            /// </summary>
            System.Windows.Forms.ComboBox CB1 = new System.Windows.Forms.ComboBox();
            //......................................................
            System.Windows.Forms.PictureBox St_knob = new System.Windows.Forms.PictureBox();
            /// <summary>
            /// Knob flags with the same meaning as P1's; the knob is hidden until "Стоп" is chosen.
            /// </summary>
            bool St_knob_s1 = true; bool St_knob_s2 = false;
            //......................................................
            System.Windows.Forms.PictureBox Del_knob = new System.Windows.Forms.PictureBox();
            /// <summary>
            /// Del_knob is visible from the start and only redraws on mouse events; no other action
            /// is attached to it here.
            /// </summary>
            bool Del_knob_s1 = true; bool Del_knob_s2= false;
            //......................................................
            System.Windows.Forms.Label ST_type = new System.Windows.Forms.Label();
            /// <summary>
            /// Text shown by ST_type; ST_type_set reads it to pick the fill.
            /// </summary>
            string ST_type_s = "ЦИКЛ";
            //------------------------------------------------------
            public Step()
            {
                this.Size = new Size(100, 150);
                this.BackColor = Color.White;
                CB1.Visible = false;
                CB1.Location = new Point(10,15);
                CB1.Size = new Size(80,10);
                CB1.DropDownStyle = ComboBoxStyle.DropDownList; 
                CB1.Items.Add("Режим");
                CB1.Items.Add("Цикл");
                CB1.Items.Add("Стоп");
                CB1.SelectedIndexChanged += new EventHandler(CB1_SelectedIndexChanged);
                CB1.Parent = this;
                //------------------------------------------------------
                St_knob.Visible = false;
                St_knob.Size = new Size(40, 23);
                // Centers the 40 px knob: 100 / 2 - 20 = 30.
                St_knob.Location = new Point(this.Width / 2 -20, 45);
                St_knob.Parent = this;
                St_knob_redraw();
                St_knob.MouseEnter += new EventHandler(St_knob_MouseEnter);
                St_knob.MouseLeave += new EventHandler(St_knob_MouseLeave);
                St_knob.MouseDown += new MouseEventHandler(St_knob_MouseDown);
                St_knob.MouseUp += new MouseEventHandler(St_knob_MouseUp);
                St_knob.MouseClick += new MouseEventHandler(St_knob_MouseClick);
                //------------------------------------------------------
                Del_knob.Visible = true;
                Del_knob.Size = new Size(15, 15);
                // Right-aligned in the top corner: 100 - 16 = 84, which leaves 1 px for the 15 px
                // box.
                Del_knob.Location = new Point(this.Width-16, 0);
                Del_knob.Parent = this;
                Del_knob_redraw();
                Del_knob.MouseEnter += new EventHandler(Del_knob_MouseEnter);
                Del_knob.MouseLeave += new EventHandler(Del_knob_MouseLeave);
                Del_knob.MouseDown += new MouseEventHandler(Del_knob_MouseDown);
                Del_knob.MouseUp += new MouseEventHandler(Del_knob_MouseUp);
                //------------------------------------------------------
                ST_type.Visible = false;
                // Spans the bottom 30 px of the card, from y = 120 to 150.
                ST_type.AutoSize = false; ST_type.Size = new Size(this.Width, 30); ST_type.Location = new Point(0, this.Height-30);
                ST_type.Font = new Font("Microsoft Sans Serif", 14);
                ST_type.TextAlign = ContentAlignment.MiddleCenter;
                ST_type.Parent = this;
                // Gives the label an image before it is shown, using the initial text.
                ST_type_set();
                //------------------------------------------------------
                BuildT("none");
            }
            //..........................................................
            public void BuildT(string  Ty)
            {
                // Any other type leaves the combo hidden; this method changes nothing else.
                if (Ty=="none")
                {
                    CB1.Visible = true;
                }
            }
            //--------------------------------------------------------------
            private void CB1_SelectedIndexChanged(object sender, EventArgs e)
            {
                // Only "Стоп" changes anything; choosing "Режим" or "Цикл" leaves the card as it
                // is.
                if (CB1.SelectedItem.ToString() == "Стоп")
                {
                  St_knob.Visible = true;  ST_type.Visible = false;
                }
                 
            }
            //................................................................
            private void St_knob_redraw()
            {
                // The bitmap takes the knob's current 40x23 size, so it is made after the Size is
                // set in the constructor.
                Bitmap b = new Bitmap(St_knob.Width, St_knob.Height);
                Graphics g = Graphics.FromImage(b);
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                Brush b1;
                Pen p = new Pen(Color.DimGray, 5);
                //...................................................
                if (!St_knob_s1) { b1 = new System.Drawing.SolidBrush(Color.White); }
                else
                {
                    if (St_knob_s2) { b1 = new SolidBrush(Color.Yellow); }
                    else { b1 = new System.Drawing.Drawing2D.LinearGradientBrush(new Point(0, 0), new Point(0, St_knob.Height), Color.White, Color.Yellow); }
                }
                g.FillRectangle(b1, 0, 0, St_knob.Width, St_knob.Height);
                //...................................................
                g.DrawEllipse(p, 3, 4, 15, 15);
                g.DrawLine(p, 27, 3, 27, 21);
                g.DrawLine(p, 27, 16, 37, 4);
                g.DrawLine(p, 27, 8, 37, 20);
                //...................................................
                p.Dispose();
                b1.Dispose();
                g.Dispose();
                Image old = St_knob.BackgroundImage;
                St_knob.BackgroundImage = b;
                // Releases the bitmap that was replaced.
                if (old != null) old.Dispose();
            }
            //--------------------------------------------------------------
            private void St_knob_MouseEnter(object sender, EventArgs e)
            {
                St_knob_s1 = false; St_knob_redraw();
            }
            //--------------------------------------------------------------
            private void St_knob_MouseLeave(object sender, EventArgs e)
            {
                St_knob_s1 = true; St_knob_redraw();
            }
            //--------------------------------------------------------------
            private void St_knob_MouseDown(object sender, EventArgs e)
            {
                St_knob_s2 = true; St_knob_redraw();

            }
            //--------------------------------------------------------------
            private void St_knob_MouseUp(object sender, EventArgs e)
            {
                St_knob_s2 = false; St_knob_redraw();
            }
            //--------------------------------------------------------------
            private void St_knob_MouseClick(object sender, MouseEventArgs e)
            {
                // The knob only appears after "Стоп" is selected, but the selection is checked
                // again in case it changed since then.
                if (CB1.SelectedItem.ToString() == "Стоп")
                {
                    // The text is set before the redraw, so ST_type_set picks the red gradient.
                    ST_type_s = "СТОП"; ST_type_set();
                    CB1.Visible = false;
                    St_knob.Visible = false;
                    ST_type.Visible = true;
                }
            }
            //................................................................
            private void Del_knob_redraw()
            {
                Bitmap b = new Bitmap(Del_knob.Width, Del_knob.Height);
                Graphics g = Graphics.FromImage(b);
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                //...................................................
                if (Del_knob_s1)
                {
                    g.DrawLine(Pens.DimGray, 2, 2, 12, 12);
                    g.DrawLine(Pens.DimGray, 12, 2, 2, 12);
                }
                else
                {
                    if (Del_knob_s2)
                    {
                        g.DrawLine(Pens.DimGray, 2, 2, 12, 12);
                        g.DrawLine(Pens.DimGray, 12, 2, 2, 12);
                    }
                    else
                    {
                        Pen p3 = new Pen(Color.DimGray, 3);
                        g.DrawLine(p3, 2, 2, 12, 12);
                        g.DrawLine(p3, 12, 2, 2, 12);
                        p3.Dispose();
                    }
                }
                //...................................................
                g.Dispose();
                Image old = Del_knob.BackgroundImage;
                Del_knob.BackgroundImage = b;
                // Releases the bitmap that was replaced.
                if (old != null) old.Dispose();
            }
            //...............................................................
            private void Del_knob_MouseEnter(object sender, EventArgs e)
            {
                Del_knob_s1 = false; Del_knob_redraw();
            }
            //...............................................................
            private void Del_knob_MouseLeave(object sender, EventArgs e)
            {
                Del_knob_s1 = true; Del_knob_redraw();
            }
            //...............................................................
            private void Del_knob_MouseDown(object sender, EventArgs e)
            {
                Del_knob_s2 = true; Del_knob_redraw();
            }
            //...............................................................
            private void Del_knob_MouseUp(object sender, EventArgs e)
            {
                Del_knob_s2 = false; Del_knob_redraw();
            }
            //................................................................
            private void ST_type_set()
            {
                // The bitmap is made at the label's 100x30 size and set as Label.Image, so the
                // text is drawn over it.
                Bitmap b = new Bitmap(ST_type.Width, ST_type.Height);
                Graphics g = Graphics.FromImage(b);
                Brush b1 = new System.Drawing.SolidBrush(Color.White);
                // "СТОП" swaps the plain white brush for a white-to-red gradient, and the white
                // brush is disposed first so it is not leaked.
                if (ST_type_s == "СТОП") { b1.Dispose(); b1 = new System.Drawing.Drawing2D.LinearGradientBrush(new Point(0, 0), new Point(0, ST_type.Height), Color.White, Color.Red); }
                g.FillRectangle(b1, 0, 0, ST_type.Width, ST_type.Height);
                ST_type.Text = ST_type_s;
                b1.Dispose();
                g.Dispose();
                Image old = ST_type.Image;
                ST_type.Image = b;
                // Releases the image that was replaced.
                if (old != null) old.Dispose();
            }

        }//***********************************************************************
        //---------------------------------------------------------------
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // plugin_TRIDRTM
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "plugin_TRIDRTM";
            this.Size = new System.Drawing.Size(500, 230);
            this.ResumeLayout(false);

        }
    }
    //***********************************************************************************************************************
}
