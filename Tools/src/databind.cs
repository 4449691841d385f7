using System;
using System.Collections.Generic;
using System.Windows.Forms;

using System.Drawing;
namespace Tools
{
    /// <summary>
    /// Link between two components. A yellow 7x7 marker sits at the input and a dark blue marker is
    /// dragged to the output. LINE is repainted whenever either marker moves.
    /// </summary>
    public class DataBind
    {

        #region CONSTRUCTOR

        public bool free = true;
        public bool locked = false;
        public bool draw_fl = true;
        public bool induc = false;

        public int IP_in = 0, IP_in_ch = 0;//Сетевой параметры входов в компонент
        public int IP_out = 0, IP_out_ch = 0;//Сетевой параметры выходов в компонент

        public Panel INcontrol = new Panel(); //Управляющий элемент, который замещает вход 
        public Panel OUTcontrol = new Panel();//Управляющий элемент, который замещает выход 

        public PictureBox LINE = new PictureBox();//Графическая линия, соединяющая два компонента 

        public Control INparent = new Control();//Входной компонент
        public Control OUTparent = new Control();//Выходной компонент
        Control MotherSHIP = new Control();//Главная ппппанель с компонентами 

        public List<string> data = new List<string>();//данные, передаваемые от вход. компонента выходному
        public List<string> namedata = new List<string>();

        public Point DpIN = new Point(), dPout = new Point();

        public string ROOT = "";



        Timer T_M = new Timer();//Программный таймер, ограничивающий частоту перемещений для retransmission'a 
        int x_d = 0, y_d = 0, x_s = 0, y_s = 0;//стартовые ( s ) и подвижные (d) координаты выходного компонента 
        bool FlagMove = false;//Основной флаг перемещения
        bool Flag_Delay = true; //Буферный флаг, принимающий значение true после установкии либо по истечению заданного интервала 



        #region Конструктор
        /// <param name="InParent_"> входной основной компонент</param>
        /// <param name="In_dP"> смещение выходного компонента в допустимую область</param>
        /// <param name="N"> порядковый номер компонента в массиве компонентов</param>
        /// <param name="N1"> порядковый номер подключения в компоненте</param>
        /// <param name="P"> графическая линия</param>
        public DataBind(Control Allpar, Control InParent_, Point In_dP, int N, int N1, PictureBox P)
        {
            MotherSHIP = Allpar;
            INparent = InParent_;
            // The output parent starts as the input parent. While they are equal, only
            // InParent__LocationChanged moves the markers.
            changOutParent(InParent_);
            DpIN = In_dP;

            IP_in = N;
            IP_in_ch = N1;
            LINE = P;

            //Создание и установка входного компонента
            INcontrol.Parent = Allpar;
            INcontrol.Location = new Point(InParent_.Location.X + DpIN.X, InParent_.Location.Y + DpIN.Y);
            INcontrol.Size = new Size(7, 7);
            INcontrol.BackColor = Color.Yellow;

            //Создание и установка выходного компонента
            OUTcontrol.Parent = Allpar;
            // The output marker starts on top of the input marker.
            OUTcontrol.Location = new Point(InParent_.Location.X + DpIN.X, InParent_.Location.Y + DpIN.Y);
            OUTcontrol.Size = new Size(7, 7);
            OUTcontrol.BackColor = Color.DarkBlue;


            T_M.Enabled = false;
            // Drag moves are limited to one per 20 ms tick.
            T_M.Interval = 20;
            T_M.Tick += new EventHandler(T_M_Tick);


            
            #region Обработчики событий

            OUTcontrol.MouseMove += new MouseEventHandler(OUT_MouseMove);
            OUTcontrol.MouseUp += new MouseEventHandler(OUT_MouseUp);
            OUTcontrol.MouseDown += new MouseEventHandler(OUT_MouseDown);

            OUTcontrol.LocationChanged += new EventHandler(OUTcontrol_LocationChanged);
            INcontrol.LocationChanged += new EventHandler(OUTcontrol_LocationChanged);

            InParent_.LocationChanged += new EventHandler(InParent__LocationChanged);
            #endregion

            OUTcontrol.BringToFront();
        }
        #endregion

        #endregion

        #region Методы

        #region Вспомогательные методы

        void T_M_Tick(object sender, EventArgs e)
        {
            Flag_Delay = true;
        }
        private void OUT_MouseDown(object sender, MouseEventArgs e)
        {
            if (!locked)
            {
                FlagMove = true;
                T_M.Enabled = true;
                // e is relative to the marker, so the press offset inside it is kept along with
                // the marker's start location.
                x_d = e.X; y_d = e.Y;
                x_s = OUTcontrol.Location.X; y_s = OUTcontrol.Location.Y;
                // induc is set here and never cleared in this class.
                induc = true;
            }
        }

        private void OUT_MouseUp(object sender, MouseEventArgs e)
        {
            // Flag_Delay may stay false, so the first move of the next drag waits one tick.
            FlagMove = false;
            T_M.Enabled = false;
        }

        private void OUT_MouseMove(object sender, MouseEventArgs e)
        {
            if (FlagMove & Flag_Delay)
            {
                // The marker moves by how far the pointer drifted from the press point: pressed at
                // (3,3) and moved to (8,5), it shifts by (5,2). The start location is then
                // advanced, because the next e is measured against the marker's new position.
                OUTcontrol.Location = new Point(x_s + (e.X - x_d), y_s + (e.Y - y_d));
                x_s = OUTcontrol.Location.X; y_s = OUTcontrol.Location.Y;
                // Blocks further moves until the next timer tick.
                Flag_Delay = false;
            }
        }

        private void OUTcontrol_LocationChanged(object sender, EventArgs e)
        {

            LINE.Invalidate();
        }

        void InParent__LocationChanged(object sender, EventArgs e)
        {
            INcontrol.Location = new Point(INparent.Location.X + DpIN.X, INparent.Location.Y + DpIN.Y);
            // An unattached output marker follows the input.
            if (free)
                OUTcontrol.Location = new Point(INparent.Location.X + DpIN.X, INparent.Location.Y + DpIN.Y);
            INparent.BringToFront();
        }

        private void OUTparent_LocationChanged(object sender, EventArgs e)
        {
            // Skipped while both parents are the same, since the input handler already moves the
            // markers.
            if (INparent != OUTparent)
            {
                // dPout must be set before the output parent moves, or the marker lands on the
                // parent's top-left corner.
                OUTcontrol.Location = new Point(OUTparent.Location.X + dPout.X, OUTparent.Location.Y + dPout.Y);
                OUTparent.BringToFront();
            }
        }

        public void changOutParent(Control OUT)
        {
            OUTparent.LocationChanged -= new EventHandler(OUTparent_LocationChanged);
            OUTparent = OUT;
            OUTparent.LocationChanged += new EventHandler(OUTparent_LocationChanged);
        }

        #endregion

        #endregion
    }
}
