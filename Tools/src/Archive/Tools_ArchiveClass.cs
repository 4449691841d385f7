/*
 * Provides a small draggable WinForms control that appends chosen parameter values, each with a
 * timestamp, to a text file in the Archive folder under the application's startup path. It also
 * provides a separate icon control that draws the same cylinder picture. The host passes its data
 * lists in through SETGET and names the file through SETfile, SETF or the SET_name control's
 * button. Once the ten-second REC_Delay timer is enabled, each tick writes the current values.
 * Three PictureBox children act as buttons (close, pause or resume recording, open a WorkArchive
 * view), each redrawn from a hover flag and a press flag, and dragging is throttled by a 20 ms
 * timer.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Drawing.Drawing2D;
namespace Tools.Archive
{
    public class Archive : UserControl
    {
        #region "Переменные"
        /// <summary>
        /// Drag throttle: while a drag is active it re-arms Flag_Delay every 20 ms, so the control
        /// moves at most about 50 times a second.
        /// </summary>
        Timer T_M = new Timer();
        /// <summary>
        /// Grab point inside the control, taken from the MouseDown coordinates.
        /// </summary>
        int x_d = 0;
        int y_d = 0;
        /// <summary>
        /// Control position at the last move; later offsets are added to it.
        /// </summary>
        int x_s = 0;
        int y_s = 0;
        bool FlagMove = false;
        /// <summary>
        /// Cleared after each move and set again by T_M, so moves between ticks are skipped.
        /// </summary>
        bool Flag_Delay = true;
        /// <summary>
        /// Set by SET_B; only mo_MouseDown checks it, so a drag already under way keeps going.
        /// </summary>
        bool locked = false;
        /// <summary>
        /// True once a file has been set up through SETfile; decides whether closing asks about
        /// deleting the file.
        /// </summary>
        bool archL = false;
        SET_name SS;
        /// <summary>
        /// File name relative to the Archive folder, including its extension; empty means nothing
        /// is written.
        /// </summary>
        string File_ = "";
        List<List<string>> indata_;
        List<List<string>> indata_name_;
        PictureBox P1_close = new PictureBox();
        /// <summary>
        /// True while the mouse is outside the close button; MouseEnter clears it and MouseLeave
        /// sets it.
        /// </summary>
        bool P1_close_s1 = true;
        /// <summary>
        /// True while a mouse button is held down on the close button.
        /// </summary>
        bool P1_close_s2 = false;
        PictureBox P2_rec = new PictureBox();
        bool P2_rec_s1 = true;
        bool P2_rec_s2 = false;
        /// <summary>
        /// Recording state shown by the record button's icon; P2_rec_MouseClick flips it.
        /// </summary>
        bool REC = true;
        PictureBox P3_work = new PictureBox();
        bool P3_work_s1 = true;
        bool P3_work_s2 = false;
        Timer REC_Delay = new Timer();
        private System.ComponentModel.IContainer components = null;
        #endregion
     
        public Archive()
        {
           
            InitializeComponent();

            this.MouseDown += new MouseEventHandler(mo_MouseDown);
            this.MouseUp += new MouseEventHandler(mo_MouseUp);
            this.MouseMove += new MouseEventHandler(mo_MouseMove);
            // Stays disabled until a drag starts in mo_MouseDown.
            T_M.Interval = 20;
            T_M.Tick += new EventHandler(T_M_Tick);
            T_M.Enabled = false;

            BackColor = Color.LightGray;
            // Recording starts off. SETF, button1_Click or the record button enable it, and it
            // then writes every 10 000 ms.
            REC_Delay.Enabled = false;
            REC_Delay.Interval = 10000;
            REC_Delay.Tick += new EventHandler(REC_Delay_Tick);
            #region"P3_work"
            P3_work.Size = new Size(30, 30);
            // (50-30)/2 = 10, so the work button sits at (10,10). This only centres it because
            // InitializeComponent has already set the 50x50 size.
            P3_work.Location = new Point((this.Width - P3_work.Width) / 2, (this.Height - P3_work.Height) / 2);
            P3_work.Parent = this;
            P3_work_redraw();
            P3_work.MouseDown += new MouseEventHandler(P3_work_MouseDown);
            P3_work.MouseUp += new MouseEventHandler(P3_work_MouseUp);
            P3_work.MouseEnter += new EventHandler(P3_work_MouseEnter);
            P3_work.MouseLeave += new EventHandler(P3_work_MouseLeave);
            P3_work.MouseClick += new MouseEventHandler(P3_work_MouseClick);
            #endregion
            #region"P1_close"
            P1_close.Size = new Size(10, 10);
            // (50-10, 0) puts the close button at (40,0), the top-right corner.
            P1_close.Location = new Point(this.Width - P1_close.Width, 0);
            P1_close.Parent = this;
            P1_close_redraw();
            P1_close.MouseDown += new MouseEventHandler(P1_close_MouseDown);
            P1_close.MouseUp += new MouseEventHandler(P1_close_MouseUp);
            P1_close.MouseEnter += new EventHandler(P1_close_MouseEnter);
            P1_close.MouseLeave += new EventHandler(P1_close_MouseLeave);
            P1_close.MouseClick += new MouseEventHandler(P1_close_MouseClick);
            #endregion
            #region"P2_rec"
            P2_rec.Size = new Size(10, 10);
            // Uses the close button's height, which equals its own 10, so it lands at (0,40), the
            // bottom-left corner.
            P2_rec.Location = new Point(0, this.Height - P1_close.Height);
            P2_rec.Parent = this;
            P2_rec_redraw();
            P2_rec.MouseDown += new MouseEventHandler(P2_rec_MouseDown);
            P2_rec.MouseUp += new MouseEventHandler(P2_rec_MouseUp);
            P2_rec.MouseEnter += new EventHandler(P2_rec_MouseEnter);
            P2_rec.MouseLeave += new EventHandler(P2_rec_MouseLeave);
            P2_rec.MouseClick += new MouseEventHandler(P2_rec_MouseClick);
            #endregion
            // Keeps the two corner buttons above the large work button in z-order.
            P3_work.SendToBack();
            // The timers are not held in components, so they are disposed here rather than in
            // Dispose(bool).
            Disposed += new EventHandler(Archive_Disposed);
        }
        /// <summary>
        /// With options "new", takes the SET_name control, lays it over this control in the same
        /// parent and waits for its button to supply the name; options_out stays "". Any other
        /// value is taken as an existing file name and echoed back. In both cases archL is set but
        /// recording is not started.
        /// </summary>
        public void SETfile (SET_name SS_, string options, out string options_out)
        {
            options_out = "";
            if (options == "new")
            {
                SS = SS_;
                SS.Location = this.Location;
                SS.Parent = this.Parent;
                SS.BringToFront();
                // button1_Click finishes the setup when the name is confirmed, using whichever
                // dialog SS holds at that moment.
                SS.button1.Click += new EventHandler(button1_Click);
            }
            else
            {
                this.File_ = options;
                options_out = options;
            }
            archL = true;
        }
        /// <summary>
        /// Cancel leaves everything unchanged and returns the current file name. Yes deletes the
        /// file and No keeps it, but both unlink the archive, so nothing more is written to it,
        /// and return "new".
        /// </summary>
        public void DeleteFile(out string file)
        {
            file = this.File_;
            DialogResult DR = MessageBox.Show("Удалить файл архива?", "Архив", MessageBoxButtons.YesNoCancel,MessageBoxIcon.Question);
            if (DR != DialogResult.Cancel)
            {
                // Without a file name, Yes deletes nothing but still unlinks the archive below.
                if (DR == DialogResult.Yes & this.File_ != "")
                {
                    System.IO.File.Delete(Application.StartupPath + "/Archive/" + this.File_);
                }
                file = "new";
                this.File_ = "";
                archL = false;
            }
        }
        /// <summary>
        /// Sets the name as given, so it must include any extension, and starts recording at once,
        /// unlike SETfile.
        /// </summary>
        public void SETF(string s)
        {
            this.File_ = s;
            REC_Delay.Enabled = true;
        }
        /// <summary>
        /// An empty name is ignored and the dialog stays usable. Otherwise a BEGIN line is
        /// appended, creating the file if needed, and the dialog is disabled so the name can't
        /// change. The ten-second recording then starts. Example: typing run writes BEGIN to
        /// Archive\run.txt and sets File_ to "run.txt".
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (SS.textBox1.Text != "")
            {
                File.AppendAllText(Application.StartupPath + "\\Archive\\" + SS.textBox1.Text + ".txt", "BEGIN\r\n");
                File_ = SS.textBox1.Text + ".txt";
                SS.Enabled = false;
                REC_Delay.Enabled = true;
            }
        }
        /// <summary>
        /// Keeps references to the caller's lists, not copies, and returns the same references, so
        /// each recording tick writes whatever the lists hold at that moment. indata_name_ must
        /// have the same shape as indata_, because both are indexed with the same i and j. Must be
        /// called before the first tick.
        /// </summary>
        public void SETGET(List<List<string>> indata, List<List<string>> indata_name,
                           out List<List<string>> outdata, out List<List<string>> outdata_name)
        {
            outdata = indata;
            outdata_name = indata_name;
            indata_ = indata;
            indata_name_ = indata_name;
        }
        void T_M_Tick(object sender, EventArgs e)
        {           
            Flag_Delay = true; 
        }
        /// <summary>
        /// Walks every cell and appends a line for each one whose name is "Параметр" and whose
        /// value is not "close", "none" or "Off". The line is the current local date-time, a space
        /// and the value. While File_ is empty the loops still run but nothing is written.
        /// </summary>
        private void REC_Delay_Tick(object sender, EventArgs e)
        {
            for (int i = 0; i < indata_.Count; i++)
	        {
		        for (int j = 0; j < indata_[i].Count; j++)
		        {
    			    if ((indata_name_[i][j] == "Параметр") & (indata_[i][j] != "close") &
                        (indata_[i][j] != "none") & (indata_[i][j] != "Off") & (File_ != ""))
	                {
                        System.IO.File.AppendAllText(Application.StartupPath + "\\Archive\\" + this.File_, DateTime.Now + " " + indata_[i][j] + "\r\n");
	                }
	            }
    	    }
        }
        #region "Движение элемента"
        /// <summary>
        /// Ignored while locked is set, which is how SET_B prevents dragging.
        /// </summary>
        private void mo_MouseDown(object sender, MouseEventArgs e)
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
        /// <summary>
        /// Ends the drag and stops the throttle; Flag_Delay keeps its last value for the next drag.
        /// </summary>
        private void mo_MouseUp(object sender, MouseEventArgs e)
        {
            FlagMove = false;
            T_M.Enabled = false;
        }
        private void mo_MouseMove(object sender, MouseEventArgs e)
        {
            if (FlagMove & Flag_Delay)
            {
                // e.X and e.Y are relative to the control, so e.X - x_d is how far the cursor has
                // moved from the grab point, and shifting by that keeps the grab point under the
                // cursor. Example: grabbed at (5,5) with the control at (100,100), a move reported
                // at (8,9) puts the control at (103,104).
                this.Location = new Point(x_s + (e.X - x_d), y_s + (e.Y - y_d));
                // The stored position follows the control because the next mouse coordinates are
                // measured from its new location.
                x_s = this.Location.X;
                y_s = this.Location.Y;
                Flag_Delay = false;
            }
        }
        #endregion
        #region"P1_close"
        /// <summary>
        /// Draws the cross on a fresh 10x10 bitmap: thin when not hovered, thin while pressed, and
        /// 3 px thick when hovered but not pressed. The old background image is disposed only after
        /// the new one is assigned.
        /// </summary>
        private void P1_close_redraw()
        {
            Bitmap B = new Bitmap(P1_close.Width, P1_close.Height);
            Graphics G = Graphics.FromImage(B);
            G.SmoothingMode = SmoothingMode.AntiAlias;
            if (P1_close_s1)
            {
                G.DrawLine(Pens.DimGray, 1, 1, 8, 8);
                G.DrawLine(Pens.DimGray, 8, 1, 1, 8);
            }
            else
            {
                if (P1_close_s2)
                {
                    G.DrawLine(Pens.DimGray, 1, 1, 8, 8);
                    G.DrawLine(Pens.DimGray, 8, 1, 1, 8);
                }
                else
                {
                    Pen P = new Pen(Color.DimGray, 3);
                    G.DrawLine(P, 1, 1, 8, 8);
                    G.DrawLine(P, 8, 1, 1, 8);
                    P.Dispose();
                }
            }
            G.Dispose();
            Image old = P1_close.BackgroundImage;
            P1_close.BackgroundImage = B;
            if (old != null) old.Dispose();
        }
        void P1_close_MouseEnter(object sender, EventArgs e)
        {
            P1_close_s1 = false;
            P1_close_redraw();
        }
        void P1_close_MouseLeave(object sender, EventArgs e)
        {
            P1_close_s1 = true;
            P1_close_redraw();
        }
        void P1_close_MouseDown(object sender, EventArgs e)
        {
            P1_close_s2 = true;
            P1_close_redraw();
        }
        void P1_close_MouseUp(object sender, EventArgs e)
        {
            P1_close_s2 = false;
            P1_close_redraw();
        }
        /// <summary>
        /// With a file linked, Cancel keeps the control, Yes also deletes the file if a name is
        /// set, and both Yes and No dispose the control. With no file linked, the control is
        /// disposed immediately. Disposal triggers Archive_Disposed, which stops the timers.
        /// </summary>
        void P1_close_MouseClick(object sender, EventArgs e)
        {
            if(archL)
            {
                var r = MessageBox.Show("Удалить файл архива?", "Сообщение", MessageBoxButtons.YesNoCancel);
                if(r != DialogResult.Cancel)
                {
                    if(r == DialogResult.Yes & File_ != "")
                    {
                        File.Delete(Application.StartupPath + "\\Archive\\" + File_);
                    }
                    this.Dispose();
                }
            }
            else
            {
                this.Dispose();
            }
        }
        #endregion
        #region"P2_rec"
        /// <summary>
        /// While recording, the idle icon is a grey disc with a red centre, pressed is a grey
        /// outline and hovered is a red dot alone. While paused, the same shapes are drawn in grey.
        /// The bitmap takes the close button's size, which equals this button's 10x10.
        /// </summary>
        private void P2_rec_redraw()
        {
            Bitmap B = new Bitmap(P1_close.Width, P1_close.Height);
            Graphics G = Graphics.FromImage(B);
            G.SmoothingMode = SmoothingMode.AntiAlias;
            if (REC)
            {
                if (P2_rec_s1)
                {
                    G.FillEllipse(Brushes.DimGray, 1, 1, 8, 8);
                    G.FillEllipse(Brushes.Red, 2, 2, 6, 6);
                }
                else
                {
                    if (P2_rec_s2)
                    {
                        G.DrawEllipse(Pens.DimGray, 1, 1, 8, 8);
                    }
                    else
                    {
                        G.FillEllipse(Brushes.Red, 2, 2, 6, 6);
                    }
                } 
            }
            else
            {
                if (P2_rec_s1)
                {
                    G.FillEllipse(Brushes.DimGray, 1, 1, 8, 8);
                }
                else
                {
                    if (P2_rec_s2)
                    {
                        G.DrawEllipse(Pens.DimGray, 1, 1, 8, 8);
                    }
                    else
                    {
                        G.FillEllipse(Brushes.DimGray, 2, 2, 6, 6);
                    }
                } 
            }
            G.Dispose();
            Image old = P2_rec.BackgroundImage;
             P2_rec.BackgroundImage = B;
            if (old != null) old.Dispose();
        }
        void P2_rec_MouseEnter(object sender, EventArgs e)
        {
            P2_rec_s1 = false;
            P2_rec_redraw();
        }
        void P2_rec_MouseLeave(object sender, EventArgs e)
        {
            P2_rec_s1 = true;
            P2_rec_redraw();
        }
        void P2_rec_MouseDown(object sender, EventArgs e)
        {
            P2_rec_s2 = true;
            P2_rec_redraw();
        }
        void P2_rec_MouseUp(object sender, EventArgs e)
        {
            P2_rec_s2 = false;
            P2_rec_redraw();
        }
        void P2_rec_MouseClick(object sender, EventArgs e)
        {
            // Toggles REC and the timer's Enabled each from its own current value. This handler
            // does not redraw; the icon changes at the next hover, press or release redraw.
            REC = !REC;
            REC_Delay.Enabled = !REC_Delay.Enabled;                
        }
        #endregion
        #region"P3_work"
        /// <summary>
        /// Paints a blue cylinder. The top edge is formed by painting the background colour over
        /// the body's upper part and then drawing the top ellipse. Idle and pressed look the same
        /// on white; hovered without a press uses a light-grey background.
        /// </summary>
        private void P3_work_redraw()
        {
            Bitmap B = new Bitmap(P3_work.Width, P3_work.Height);
            Graphics G = Graphics.FromImage(B);
            G.SmoothingMode = SmoothingMode.AntiAlias;
            G.FillRectangle(Brushes.White, -1, -1, 32, 32);

            if (P3_work_s1)
            {
                G.FillRectangle(Brushes.CadetBlue, 0, 1, 30, 20);
                G.FillEllipse(Brushes.White, -2, -1, 34, 14);
                G.FillRectangle(Brushes.White, 0, -1, 30, 10);
                G.FillEllipse(Brushes.CadetBlue, 0, 1, 30, 10);
                G.FillEllipse(Brushes.CadetBlue, 0, 16, 30, 10);
            }
            else
            {
                if (P3_work_s2)
                {
                    G.FillRectangle(Brushes.CadetBlue, 0, 1, 30, 20);
                    G.FillEllipse(Brushes.White, -2, -1, 34, 14);
                    G.FillRectangle(Brushes.White, 0, -1, 30, 10);
                    G.FillEllipse(Brushes.CadetBlue, 0, 1, 30, 10);
                    G.FillEllipse(Brushes.CadetBlue, 0, 16, 30, 10);
                }
                else
                {
                    G.FillRectangle(Brushes.LightGray, -1, -1, 32, 32);
                    G.FillRectangle(Brushes.CadetBlue, 0, 1, 30, 20);
                    G.FillEllipse(Brushes.LightGray, -2, -1, 34, 14);
                    G.FillRectangle(Brushes.LightGray, 0, -1, 30, 10);
                    G.FillEllipse(Brushes.CadetBlue, 0, 1, 30, 10);
                    G.FillEllipse(Brushes.CadetBlue, 0, 16, 30, 10);
                }
            } 
            G.Dispose();
            Image old = P3_work.BackgroundImage;
            P3_work.BackgroundImage = B;
            if (old != null) old.Dispose();
        }
        void P3_work_MouseEnter(object sender, EventArgs e)
        {
            P3_work_s1 = false;
            P3_work_redraw();
        }
        void P3_work_MouseLeave(object sender, EventArgs e)
        {
            P3_work_s1 = true;
            P3_work_redraw();
        }
        void P3_work_MouseDown(object sender, EventArgs e)
        {
            P3_work_s2 = true;
            P3_work_redraw();
        }
        void P3_work_MouseUp(object sender, EventArgs e)
        {
            P3_work_s2 = false;
            P3_work_redraw();
        }       
        /// <summary>
        /// Reads the whole archive into memory for the viewer. File_ must name an existing file in
        /// the Archive folder; before a name is set the viewer gets no rows and says the archive
        /// is empty.
        /// </summary>
        void P3_work_MouseClick(object sender, EventArgs e)
        {
            string[] mas_str = File_ == "" ? new string[0] :
                System.IO.File.ReadAllLines(Application.StartupPath + "\\Archive\\" + File_);                            
	        // The WorkArchive instance is not stored; it receives the file's lines and its name.
	        new WorkArchive(mas_str, File_);
        }
        #endregion
        /// <summary>
        /// When YES is true, hides the close button, disables the record button and refuses new
        /// drags. false restores all three.
        /// </summary>
        public void SET_B(bool YES)
        {
            P1_close.Visible = !(YES);
            P2_rec.Enabled = !(YES);
            locked = YES;
        }
        /// <summary>
        /// Reads Archive\log.txt, which must have at least one line, and takes the text after the
        /// last space of the first line. If that text is "1" it is replaced by "0", and the file is
        /// deleted and rewritten with all lines. Example: "state 1" becomes "state 0", while "state
        /// 10" or a line with no space stays unchanged.
        /// </summary>
        void Arch_FormClosed(object sender, FormClosedEventArgs e)
        {
            string[] mas_str = System.IO.File.ReadAllLines(Application.StartupPath + "\\Archive\\log.txt");
            string str_num = "";
            int l = -1;
            for (int i = 0; i < mas_str[0].Length; i++)
            {
                // Later matches overwrite l, so it ends at the last space.
                if (mas_str[0][i].ToString() == " ") l = i;
            }
            if ((l != -1) & (l < mas_str[0].Length))
            {
                for (int i = l + 1; i < mas_str[0].Length; i++)
                {
                    str_num += mas_str[0][i].ToString(); 
                }
            }
            if (str_num == "1")
            {
                string str_out = "";
                // Copies up to and including the space so the separator is kept before the new
                // "0".
                for (int i = 0; i <= l; i++)
                {
                    str_out += mas_str[0][i].ToString();
                }
                str_out += "0";
                mas_str[0] = str_out;
                System.IO.File.Delete(Application.StartupPath + "\\Archive\\log.txt");
                System.IO.File.AppendAllLines(Application.StartupPath + "\\Archive\\log.txt", mas_str);               
            }

        }
     
        /// <summary>
        /// Disposes the two timers, which components does not own.
        /// </summary>
        void Archive_Disposed(object sender, EventArgs e)
        {

            T_M.Dispose();
            REC_Delay.Dispose();

        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets the 50x50 size that the constructor's button positions and bitmaps depend on, so it
        /// must run before them.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // Archive
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "Archive";
            this.Size = new System.Drawing.Size(50, 50);
            this.ResumeLayout(false);
        }
    }
    /// <summary>
    /// Draws a fixed cylinder picture once at construction: the same shapes as the archive's work
    /// button, shifted into a 40x40 white square on a transparent background.
    /// </summary>
    public class Icon : UserControl
    {
        private System.ComponentModel.IContainer components = null;

        public Icon()
        {
            InitializeComponent();
            // The bitmap takes the 50x50 size set by InitializeComponent, so it must be created
            // after that call.
            Bitmap B = new Bitmap(this.Width, this.Height);
            Graphics G = Graphics.FromImage(B);
            G.SmoothingMode = SmoothingMode.AntiAlias;
            G.FillRectangle(Brushes.White,4,4,40,40);
            G.FillRectangle(Brushes.CadetBlue, 9, 10, 30, 20);
            G.FillEllipse(Brushes.White, 7, 8, 34, 14);
            G.FillRectangle(Brushes.White, 9, 8, 30, 10);
            G.FillEllipse(Brushes.CadetBlue, 9, 10, 30, 10);
            G.FillEllipse(Brushes.CadetBlue, 9, 25, 30, 10);
            this.MouseEnter += new EventHandler(Icon_MouseEnter);
            this.MouseLeave += new EventHandler(Icon_MouseLeave);
            this.BackgroundImage = B;
        }
        /// <summary>
        /// A border shows only while the mouse is over the icon. It is drawn: a BorderStyle
        /// change makes Mono recreate the window, which then enters and leaves without end.
        /// </summary>
        void Icon_MouseEnter(object sender, EventArgs e)
        {
            ControlPaint.DrawBorder(CreateGraphics(), ClientRectangle, Color.Black, ButtonBorderStyle.Solid);
        }
        void Icon_MouseLeave(object sender, EventArgs e)
        {
            // Repainting removes the border, which was drawn straight onto the window rather than
            // during painting.
            Invalidate();
        }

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
            // Icon
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Name = "Icon";
            this.Size = new System.Drawing.Size(50, 50);
            this.ResumeLayout(false);

        }
    }
}
