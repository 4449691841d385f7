/*
 * Shows an arrow that changes with the mouse state. When idle it is a plain light-blue arrow.
 * While the pointer hovers, a yellow rim is added. While a button is held, the arrow is drawn
 * smaller with a rim. The constructor paints the idle look, then wires four handlers: enter paints
 * the hover look, down paints the pressed look, and both leave and up paint the idle look.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ObriVo.Components {
    /// <summary>
    /// Draws the arrow into a BackgroundImage bitmap; each mouse event replaces it with a freshly
    /// drawn one and disposes the one it replaces.
    /// </summary>
    public class ArrowR : UserControl {
        private IContainer components = null;

        public ArrowR() {
            InitializeComponent();
            // This must run after InitializeComponent, because the bitmap takes its size from
            // Width and Height, which are set to 20x20 there.
            state1();

            this.MouseEnter += new EventHandler(ArrowR_MouseEnter);
            this.MouseLeave += new EventHandler(ArrowR_MouseLeave);
            this.MouseDown +=new MouseEventHandler(ArrowR_MouseDown);
            this.MouseUp +=new MouseEventHandler(ArrowR_MouseUp);
        }

        private void state1() {
            Bitmap bit = new Bitmap(this.Width, this.Height);
            Graphics g = Graphics.FromImage(bit);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            Point[] vertices;
            // The tip is at (16,9), the back corners are at (0,2) and (0,16), and the notch at
            // (4,9) gives the arrow its swept-back tail.
            vertices = new Point[] { new Point(0, 2), new Point(16, 9), new Point(0, 16), new Point(4, 9) };
            using (Brush br = new SolidBrush(Color.FromArgb(255, 191, 227, 249))) g.FillPolygon(br, vertices);

            g.Dispose();
            // The new image is assigned before the old one is disposed, so the control never holds
            // a disposed image.
            Image old = this.BackgroundImage;
            this.BackgroundImage = bit;
            if (old != null) old.Dispose();
        }

        private void state2() {
            Bitmap bit = new Bitmap(this.Width, this.Height);
            Graphics g = Graphics.FromImage(bit);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            Point[] vertices;
            // The yellow shape is the idle arrow with its tip pulled in to 14. The blue shape
            // drawn over it is inset about 2px, which leaves a yellow rim.
            vertices = new Point[] { new Point(0, 2), new Point(14, 9), new Point(0, 16), new Point(4, 9) };
            using (Brush br = new SolidBrush(Color.Yellow)) g.FillPolygon(br, vertices);
            vertices = new Point[] { new Point(2, 4), new Point(12, 9), new Point(2, 14), new Point(5, 9) };
            using (Brush br = new SolidBrush(Color.FromArgb(255, 191, 227, 249))) g.FillPolygon(br, vertices);

            g.Dispose();
            Image old = this.BackgroundImage;
            this.BackgroundImage = bit;
            if (old != null) old.Dispose();
        }

        private void state3() {
            Bitmap bit = new Bitmap(this.Width, this.Height);
            Graphics g = Graphics.FromImage(bit);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            Point[] vertices;
            // The hover arrow's blue shape becomes the yellow one here, and the blue inset shrinks
            // by 1px, so the pressed arrow looks smaller.
            vertices = new Point[] { new Point(2, 4), new Point(12, 9), new Point(2, 14), new Point(5, 9) };
            using (Brush br = new SolidBrush(Color.Yellow)) g.FillPolygon(br, vertices);
            vertices = new Point[] { new Point(3, 5), new Point(11, 9), new Point(3, 13), new Point(6, 9) };
            using (Brush br = new SolidBrush(Color.FromArgb(255, 191, 227, 249))) g.FillPolygon(br, vertices);

            g.Dispose();
            Image old = this.BackgroundImage;
            this.BackgroundImage = bit;
            if (old != null) old.Dispose();
        }

        void ArrowR_MouseEnter(object sender, EventArgs e) {
            state2();
        }

        void ArrowR_MouseLeave(object sender, EventArgs e) {
            state1();
        }

        void ArrowR_MouseDown(object sender, MouseEventArgs e) {
            state3();
        }

        /// <summary>
        /// Releasing the button restores the idle look, not the hover look, even if the pointer is
        /// still over the control.
        /// </summary>
        void ArrowR_MouseUp(object sender, MouseEventArgs e) {
            state1();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets the 20x20 size that the polygon coordinates are laid out to fit.
        /// </summary>
        private void InitializeComponent() {
            this.SuspendLayout();
            // 
            // ArrowR
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ArrowR";
            this.Size = new System.Drawing.Size(20, 20);
            this.ResumeLayout(false);

        }
    }
}
