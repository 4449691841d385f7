/*
 * Builds a draggable title-bar control and the panel that hosts it. Base paints its name over a
 * blue-to-gray gradient, places a DimGray body panel (panel1) under a transparent top strip
 * (panel2), and uses the mouse handlers on that strip to move whatever control is its parent. A 20
 * ms timer lets at most one move happen per tick, and the locked flag stops a drag from starting.
 * NORTENO_V is the parent in that pairing: it sizes itself to a new Base and adopts it, so
 * dragging the strip moves the whole NORTENO_V panel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Printing;

namespace ObriVo
{
    //************************************
    public class Base:System.Windows.Forms.UserControl
    {
        /// <summary>
        /// The 246x20 top strip is the drag handle; it holds opt1 and is brought to the front so it
        /// receives the mouse events.
        /// </summary>
        Panel panel2;
        public  Panel panel1;
        public opt opt1;
        //------------
        System.Windows.Forms.Timer T_M = new System.Windows.Forms.Timer();
        /// <summary>
        /// Grab point in panel2 coordinates, recorded on MouseDown.
        /// </summary>
        int x_d=0, y_d=0;
        /// <summary>
        /// Parent location after the last move; each move adds the cursor offset to it.
        /// </summary>
        int x_s = 0, y_s=0;
        public bool locked = false;
        /// <summary>
        /// FlagMove is true from MouseDown to MouseUp; Flag_Delay is cleared after each move and
        /// set again by the timer, which throttles movement.
        /// </summary>
        bool FlagMove = false; bool Flag_Delay = true;
        public string name = "001: ТРИД";
        private System.ComponentModel.IContainer components = null;
            //-------------------------------------------------
        public Base(string  NA)
        {
           name = NA;
            InitializeComponent();

            this.DoubleBuffered = true;
            // The size comes from InitializeComponent, so the bitmap is 246x50.
            Bitmap b = new Bitmap(this.Width, this.Height);
            Brush b1 = new System.Drawing.Drawing2D.LinearGradientBrush(new Point(0, 0), new Point(0, this.Height), Color.FromArgb(255, 191, 227, 249), Color.DimGray);
            Graphics g = Graphics.FromImage(b);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            g.FillRectangle(b1, 0, 0, this.Width, this.Height);
            this.BackgroundImage = b;
            //---------                  
            Font font = new Font("Microsoft Sans Serif", 8f);
            Brush bb = new SolidBrush(Color.Black);
            // The text goes onto the same bitmap that was already assigned as BackgroundImage, so
            // the name shows in the background.
            g.DrawString(name, font, bb, new PointF(5, 5));
            bb.Dispose();
            font.Dispose();
            b1.Dispose();
            g.Dispose();
           

            //--------------
             panel1.BackColor = Color.DimGray;
            //---------------------
            T_M.Enabled = false;
            // At most one parent move per 20 ms tick while dragging.
            T_M.Interval = 20;
            T_M.Tick += new EventHandler(T_M_Tick);
            //--------------------------            
            panel2.MouseMove += new MouseEventHandler(panel2_MouseMove);
            panel2.MouseUp += new MouseEventHandler(panel2_MouseUp);
            panel2.MouseDown += new MouseEventHandler(panel2_MouseDown);
            panel2.BackColor = Color.Transparent;
            panel2.BringToFront();
        }
        private void T_M_Tick(Object myObject, EventArgs myEventArgs)
        {
         Flag_Delay = true;
        }
        //------------------------            
        private void panel2_MouseDown(object sender, MouseEventArgs e)
        {
            if (!locked)
            {
            FlagMove = true; T_M.Enabled = true;
            // MouseUp does not check locked, so a drag that is already running still ends
            // normally.
            x_d = e.X; y_d = e.Y; x_s = this.Parent.Location.X; y_s = this.Parent.Location.Y;
            }

        }
        //------------------------            
        private void panel2_MouseUp(object sender, MouseEventArgs e)
        {
            FlagMove = false; T_M.Enabled = false;
        }
        //--------------------------------------------------
        private void panel2_MouseMove(object sender, MouseEventArgs e)
        {
            if (FlagMove & Flag_Delay)
            {

                // Example: grab at (10,5) with the parent at (100,200), next event at (13,9) moves
                // the parent to (103,204); because panel2 moves with it, the next offset is
                // measured from the grab point again.
                this.Parent.Location = new Point(x_s + (e.X - x_d), y_s + (e.Y - y_d));
                x_s = this.Parent.Location.X; y_s = this.Parent.Location.Y;
                Flag_Delay = false;
            }
        }
        //------------------------------------------------
       public void SET_behold(bool YES)
        {
            // Sets the lock that panel2_MouseDown checks; it only blocks new drags.
            locked = YES; 
        }
        //-------------------------------------------------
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
             System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ObriVo.Base));
             this.panel1 = new System.Windows.Forms.Panel();
             this.panel2 = new System.Windows.Forms.Panel();
             this.opt1 = new ObriVo.opt();
             this.panel2.SuspendLayout();
             this.SuspendLayout();
             // 
             // panel1
             // 
             this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
             this.panel1.BackColor = System.Drawing.Color.DimGray;
             this.panel1.Location = new System.Drawing.Point(4, 20);
             this.panel1.Name = "panel1";
             this.panel1.Size = new System.Drawing.Size(239, 28);
             this.panel1.TabIndex = 0;
             // 
             // panel2
             // 
             this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
             this.panel2.BackColor = System.Drawing.Color.Transparent;
             this.panel2.Controls.Add(this.opt1);
             this.panel2.Location = new System.Drawing.Point(0, 0);
             this.panel2.Name = "panel2";
             this.panel2.Size = new System.Drawing.Size(246, 20);
             this.panel2.TabIndex = 0;
             // 
             // opt1
             // 
             this.opt1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
             this.opt1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("opt1.BackgroundImage")));
             this.opt1.Location = new System.Drawing.Point(228, 2);
             this.opt1.Name = "opt1";
             this.opt1.Size = new System.Drawing.Size(15, 15);
             this.opt1.TabIndex = 0;
             // 
             // Base
             // 
             this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
             this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
             this.Controls.Add(this.panel1);
             this.Controls.Add(this.panel2);
             this.Name = "Base";
             this.Size = new System.Drawing.Size(246, 50);
             this.panel2.ResumeLayout(false);
             this.ResumeLayout(false);

         }
    }

    /// <summary>
    /// Holds three parallel arrays in which one index describes one block entry; the constructor
    /// fills a single entry.
    /// </summary>
    public class DeviceCollection
    {
         public string[] s;     // массив строк для блоков в элементе управления        
         public int[] chN;      // количество вводов для элемента "Блок"
         public int[] ioN;      // количество выводов для элемента "Блок"
        
         public DeviceCollection()
        {
        s= new string[1]{"ТРИД"};
        chN= new int[1]{4}; ioN= new int[1]{5};
        }
    }
    //*************************************
    public class NORTENO_V : System.Windows.Forms.Panel // ТРИД
    {
     public Base B;
    
     /// <summary>
     /// Sizing this panel to B and then making itself B's parent lets Base's drag code move this
     /// panel.
     /// </summary>
     public NORTENO_V(string  NA)
        {
            B = new Base(NA);
            this.Size = B.Size;
            B.Parent = this;
         }

       }//********************************

}
