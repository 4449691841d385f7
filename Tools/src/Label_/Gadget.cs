/*
 * Shows an editable caption in a movable box with a dashed gradient frame, a gradient strip along
 * the top and a white close cross. The caption lives in label1 and options. SETopt sets both, and
 * clicking the label swaps in textBox1, where Enter commits the new text. Dragging the background
 * moves the control at most once per 20 ms timer tick, measured from the grab point and the last
 * location. SET_B locks the box: it hides the cross, refuses drags and editing and resets the
 * label cursor.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

using Tools.knobs;//Крестик

namespace Tools.Label_
{
    public partial class Gadget : UserControl
    {
        /// <summary>
        /// Drag throttle timer. It runs only while a button is held on the background.
        /// </summary>
        Timer T_M = new Timer();
        /// <summary>
        /// Pointer position inside the control at mouse down.
        /// </summary>
        int x_d = 0;
        int y_d = 0;
        /// <summary>
        /// Location that the next move is measured from. It is updated after each applied move.
        /// </summary>
        int x_s = 0;
        int y_s = 0;
        bool FlagMove = false;
        bool Flag_Delay = true;
        /// <summary>
        /// Set by SET_B. While it is true, dragging and click-to-edit are both refused.
        /// </summary>
        bool locked = false;

        PictureBox P1_close = new PictureBox();//Крестик
        /// <summary>
        /// True while the pointer is outside the cross. P1_close_s2 is true while pressed on it,
        /// and together they pick thin or thick lines.
        /// </summary>
        bool P1_close_s1 = true;
        bool P1_close_s2 = false;

        /// <summary>
        /// Committed caption text. Unsaved edits in textBox1 never reach it.
        /// </summary>
        public String options = "";

        public Gadget()
        {
            InitializeComponent();

            //---------------------------основная картинка
            this.MouseDown += new MouseEventHandler(mo_MouseDown);
            // These are the control's own events, so a drag starts only on the background outside
            // label1 and the cross.
            this.MouseUp += new MouseEventHandler(mo_MouseUp);
            this.MouseMove += new MouseEventHandler(mo_MouseMove);                        

            //---------------------------обработчик таймера
            T_M.Interval = 20;
            T_M.Tick += new EventHandler(T_M_Tick);
            T_M.Enabled = false;
            //--------------------------------------------------------------------------------------Крестик
            P1_close.Size = new Size(10, 10);
            // With the designer width of 124, the cross lands at x 114 over the dark end of the
            // gradient strip, where its white lines show.
            P1_close.Location = new Point(this.Width - P1_close.Width, 0);
            P1_close.Parent = this;
            P1_close_redraw();
            P1_close.MouseDown += new MouseEventHandler(P1_close_MouseDown);
            P1_close.MouseUp +=new MouseEventHandler(P1_close_MouseUp);
            P1_close.MouseEnter +=new EventHandler(P1_close_MouseEnter);
            P1_close.MouseLeave +=new EventHandler(P1_close_MouseLeave);
            P1_close.MouseClick +=new MouseEventHandler(P1_close_MouseClick);
            //--------------------------------------------------------------------------------------
            textBox1.Visible = false;//редактирование
            textBox1.KeyDown +=new KeyEventHandler(textBox1_KeyDown);
            // Losing focus closes the editor without committing.
            textBox1.LostFocus +=new EventHandler(textBox1_LostFocus);

            // Only a click on the caption itself opens editing.
            label1.MouseClick +=new MouseEventHandler(label1_MouseClick);
            //--------------------------------------------------------------------------------------
            redraw();
        }
        private void redraw()
        {
            Bitmap tmp;
            // The bitmap matches the control's size at construction, 124 by 42 from the designer.
            tmp = new Bitmap(this.Width, this.Height);
            Graphics g = Graphics.FromImage(tmp);
            // устанавливаем сглаживание
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            // устанавливаем градиентную кисть (горизновтальное направление)
            Brush gbr = new LinearGradientBrush(new Point(0, 0), new Point(this.Width, 0), Color.White, Color.DimGray);
            // группа
            Pen p = new Pen(gbr);
            // Dashes of 3 pixels drawn, then 3 skipped.
            p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                float[] dashValues = { 3, 3 };
            p.DashPattern = dashValues;
            // Width-1 and Height-2 keep the frame inside the bitmap: for 124 by 42 it spans x 0 to
            // 123 and y 1 to 41.
            g.DrawRectangle(p, 0, 1, this.Width-1, Height-2);
            // A solid gradient strip across the top 10 pixels, the same height as the cross.
            g.FillRectangle(gbr, 0, 0, this.Width, 10);
            p.Dispose();
            gbr.Dispose();
            g.Dispose();
            this.BackgroundImage = tmp;            
        }
        //----------------------------------------------------------------внешние элементы
        public void SETopt(String IN)
        {
            // The value new yields and stores a default caption. Any other value, empty included,
            // is shown and stored as is.
            if (IN == "new")
            {
                label1.Text = "Надпись";
                options = "Надпись";
            }
            else
            {
                label1.Text = IN;
                options = IN;
            }
        }        
        //------------------------------------------------------------------------------ВСЯ ЭТА ЗЛАЯ МАГИЯ!!!
        private void T_M_Tick(object sender, EventArgs e)
        {
            // Re-arms the throttle. mo_MouseMove clears it after each applied move.
            Flag_Delay = true;
        }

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

        private void mo_MouseUp(object sender, MouseEventArgs e)
        {
            FlagMove = false;
            T_M.Enabled = false;
        }

        private void mo_MouseMove(object sender, MouseEventArgs e)
        {
            if (FlagMove & Flag_Delay)
            {
                // e.X is relative to the control, which has just moved, so each move adds only the
                // motion since the last. Example: x_s 200, x_d 30 and e.X 34 give x 204.
                this.Location = new Point(x_s + (e.X - x_d), y_s + (e.Y - y_d));
                x_s = this.Location.X;
                y_s = this.Location.Y;
                Flag_Delay = false;
            }
        }       

        private void P1_close_redraw()
        {
            Bitmap tmp2;
            tmp2 = new Bitmap(P1_close.Width, P1_close.Height);
            Graphics g2 = Graphics.FromImage(tmp2);
            g2.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            // Thin lines show while the pointer is outside or a button is pressed. A 3-pixel cross
            // shows while hovering only.
            if (P1_close_s1)
            {
                g2.DrawLine(Pens.White, 1, 1, 8, 8);
                g2.DrawLine(Pens.White, 8, 1, 1, 8);
            }
            else
            {
                if (P1_close_s2)
                {
                    g2.DrawLine(Pens.White, 1, 1, 8, 8);
                    g2.DrawLine(Pens.White, 8, 1, 1, 8);
                }
                else
                {
                    Pen p3 = new Pen(Color.White, 3);
                    g2.DrawLine(p3, 1, 1, 8, 8);
                    g2.DrawLine(p3, 8, 1, 1, 8);
                    p3.Dispose();
                }
            }
            g2.Dispose();
            // The old bitmap is disposed only after the new one is assigned.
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
            // Disposing removes the control from its parent.
            Dispose();
        }

        private void label1_MouseClick(object sender, MouseEventArgs e)
        {
            if (!locked)
            {
                // The text box takes the label's place with its text and gets focus, so typing
                // goes straight into it.
                label1.Visible = false;
                textBox1.Visible = true;
                textBox1.Text = label1.Text;
                textBox1.Focus();
            }
        }

        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Enter commits, writing the text to both label1 and options.
            if (e.KeyCode == Keys.Return)
            {
                label1.Text = textBox1.Text;
                options = textBox1.Text;
                textBox1.Visible = false;
                label1.Visible = true;
            }
        }

        private void textBox1_LostFocus(object sender, EventArgs e)
        {
            // Without Enter the edit is discarded, and label1 keeps its old text.
            textBox1.Visible = false;
            label1.Visible = true;
        }
        public void SET_B(bool YES)
        {
            P1_close.Visible = !YES;
            locked = YES;

            // The IBeam cursor, which marks the caption as editable, shows only while unlocked.
            if (YES)
            {
                label1.Cursor = Cursors.Default;
            }
            else
            {
                label1.Cursor = Cursors.IBeam;
            }
        }
    }
}
