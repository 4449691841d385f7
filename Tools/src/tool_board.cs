/*
 * Provides a palette of five gadget icons that records which type was clicked, and a wrapper that
 * builds the matching gadget for a type string and keeps its connection data. Tool_Item's
 * constructor creates the gadget and stores it as control C. For four of the types it also adds
 * one input anchor and one output anchor with their data lists, and starts a 250 ms timer whose
 * ticks hand indata to the gadget and replace outdata with what it returns. Later calls route by
 * the stored type: BeholdState forwards a flag, set_parametr picks or clears an archive file, and
 * set_options reads back the options string.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Tools.Monitor;
using Tools.Indicator_D;

namespace Tools
{
    public class Tool_board
    {
        /// <summary>
        /// Type of the last clicked icon; the strings are the ones Tool_Item's constructor
        /// recognises.
        /// </summary>
        public string TYPE = "";

        public Tool_board(Control Parent)
        {
            Tools.Indicator_D.Icon I1 = new Tools.Indicator_D.Icon();
            Tools.Label_.Icon I4 = new Tools.Label_.Icon();
            Tools.Monitor.Icon I2 = new Tools.Monitor.Icon();
            Tools.Archive.Icon I3 = new Tools.Archive.Icon();
            Tools.Indicator_M.Icon I5 = new Tools.Indicator_M.Icon();


            // Icons sit in one row 50 pixels apart, in the order I1, I5, I2, I4, I3.
            I1.Parent = Parent; I1.Location = new Point(0, 0);
            I5.Parent = Parent; I5.Location = new Point(50, 0);
            I2.Parent = Parent; I2.Location = new Point(100, 0);
            I3.Parent = Parent; I3.Location = new Point(200, 0);
            I4.Parent = Parent; I4.Location = new Point(150, 0);

            I1.MouseClick += new MouseEventHandler(I1_MouseClick);
            I5.MouseClick += new MouseEventHandler(I5_MouseClick);
            I4.MouseClick += new MouseEventHandler(I4_MouseClick);
            I3.MouseClick += new MouseEventHandler(I3_MouseClick);
            I2.MouseClick += new MouseEventHandler(I2_MouseClick);


        }

        #region обработчики 

        private void I1_MouseClick(object sender, MouseEventArgs e)
        {
            TYPE = "Indicator";
        }
        //Монитор (журнал)
        private void I2_MouseClick(object sender, MouseEventArgs e)
        {
            TYPE = "Monitor";
        }
        //Архив
        private void I3_MouseClick(object sender, MouseEventArgs e)
        {
            TYPE = "Archive";
        }
        //Метка
        private void I4_MouseClick(object sender, MouseEventArgs e)
        {
            TYPE = "Label_";
        }
        //Аналоговый индикатор
        private void I5_MouseClick(object sender, MouseEventArgs e)
        {
            TYPE = "Indicator_M";
        }

        #endregion

    }

    public class Tool_Item
    {
        public int ID;
        public string type, options = "";
        public Control Parent;
        public string ROOT = "";

        Tools.Indicator_D.Gadget G;//Индикатор
        Tools.Monitor.Gadget G1;//Журнал событий
        Tools.Archive.Archive G2;//архив

        Tools.Label_.Gadget G3;//Метка
        Tools.Indicator_M.Gadget G4;

        /// <summary>
        /// Per-port lists indexed alike: entry n of indata and indata_name holds input n's data and
        /// names, and entry n of outdata and outdata_name holds output n's. Each branch below adds
        /// one input and one output, except Label_, which adds none.
        /// </summary>
        public List<List<string>> indata = new List<List<string>>();//входящие данные и доп. параметры
        public List<List<string>> indata_name = new List<List<string>>();//входящие данные и доп. параметры
        public List<List<string>> outdata = new List<List<string>>();
        public List<List<string>> outdata_name = new List<List<string>>();



        /// <summary>
        /// Drives the data exchange with the gadget; it is never started for Label_ or for a type
        /// no branch matches.
        /// </summary>
        public Timer T = new Timer();
        /// <summary>
        /// One flag per input, each added as true.
        /// </summary>
        public List<bool> freeIN = new List<bool>();

        /// <summary>
        /// Input anchor offsets from the gadget's top-left corner, one per input.
        /// </summary>
        public List<Point> dP = new List<Point>();
        #region PAINT

        public List<Rectangle> ClientRect = new List<Rectangle>();
        public List<Point> RectdP = new List<Point>();
        /// <summary>
        /// Output anchor offsets, one per output.
        /// </summary>
        public List<Point> dP_out = new List<Point>();

        #endregion

        public Control C = new Control();
        Archive.SET_name SS = new Archive.SET_name();



        /// <summary>
        /// An options value of "new" marks a gadget with no saved settings. If no branch matches
        /// the type, C stays the blank Control from its field initializer and this.type stays null,
        /// so later type checks do nothing.
        /// </summary>
        public Tool_Item(string type, int ID, Control Parent,string options)
        {
            this.ID = ID;
            this.options = options;
            this.Parent = Parent;

            #region типы
            #region if (type == "Indicator")
            if (type == "Indicator")
            {
                this.type = "Indicator";
                G = new Indicator_D.Gadget();
                // A new indicator starts with options "1"; saved options pass through unchanged.
                if (this.options == "new") this.options = "1";
                G.options = this.options;


                G.panel3.Click += new EventHandler(panel3_Click);
                C = G;

                // Places the input anchor 3 pixels left of the top-edge midpoint and 3 pixels
                // above it, so a gadget 100 wide gives (47, -3). The output anchor mirrors this on
                // the bottom edge, giving (47, Height - 3).
                dP.Add(new Point(C.Width / 2 - 3, -3));

                #region PAINT

                ClientRect.Add(new Rectangle(0, 0, C.Width, C.Height));
                RectdP.Add(new Point(0, 0));

                indata.Add(new List<string>());
                indata_name.Add(new List<string>());
                freeIN.Add(true);

                dP_out.Add(new Point(C.Width / 2 - 3, C.Height - 3));
                outdata.Add(new List<string>());
                outdata_name.Add(new List<string>());

                #endregion

                T.Interval = 250;
                T.Tick += new EventHandler(T_Tick_Indicator);
                T.Enabled = true;

            }
            #endregion
            #region Indicator_M
            if (type == "Indicator_M")
            {
                this.type = "Indicator_M";
                G4 = new Indicator_M.Gadget();

                C = G4;

                dP.Add(new Point(C.Width / 2 - 3, -3));

                #region PAINT

                ClientRect.Add(new Rectangle(0, 0, C.Width, C.Height));
                RectdP.Add(new Point(0, 0));

                indata.Add(new List<string>());
                indata_name.Add(new List<string>());
                freeIN.Add(true);

                dP_out.Add(new Point(C.Width / 2 - 3, C.Height - 3));
                outdata.Add(new List<string>());
                outdata_name.Add(new List<string>());

                #endregion

                T.Interval = 250;
                T.Tick += new EventHandler(T_Tick_Indicator_M);
                T.Enabled = true;

            }
            #endregion
            #region if(type=="Monitor")
            if (type == "Monitor")
            {
                this.type = "Monitor";
                G1 = new Monitor.Gadget();

                C = G1;

                dP.Add(new Point(C.Width / 2 - 3, -3));

                #region PAINT

                ClientRect.Add(new Rectangle(0, 0, C.Width, C.Height));
                RectdP.Add(new Point(0, 0));

                indata.Add(new List<string>());
                indata_name.Add(new List<string>());
                freeIN.Add(true);

                dP_out.Add(new Point(C.Width / 2 - 3, C.Height - 3));
                outdata.Add(new List<string>());
                outdata_name.Add(new List<string>());

                #endregion

                G1.SETOPT(options);

                T.Interval = 250;
                T.Tick += new EventHandler(T_Tick_Monitor);
                T.Enabled = true;
            }
            #endregion
            #region Archive
            if (type == "Archive")
            {
                this.type = "Archive";
                G2 = new Archive.Archive();

                C = G2;
                // Only saved options are passed to SETF; a new archive gets none.
                if (options != "new")
                {
                    G2.SETF(options);
                }

                dP.Add(new Point(C.Width / 2 - 3, -3));
                #region PAINT

                ClientRect.Add(new Rectangle(0, 0, C.Width, C.Height));
                RectdP.Add(new Point(0, 0));

                indata.Add(new List<string>());
                indata_name.Add(new List<string>());
                freeIN.Add(true);

                dP_out.Add(new Point(C.Width / 2 - 3, C.Height - 3));
                outdata.Add(new List<string>());
                outdata_name.Add(new List<string>());

                #endregion

                T.Interval = 250;
                T.Tick += new EventHandler(T_Tick_Archive);
                T.Enabled = true;


            }

            #endregion
            // Label_ gets no anchors, data lists or timer, so it takes no part in the data
            // exchange.
            if (type == "Label_")
            {
                this.type = "Label_";
                G3 = new Label_.Gadget();

                G3.SETopt(options);
                C = G3;
            }
            #endregion

            // Hooked for every type, so the timer is stopped and disposed together with the
            // gadget.
            C.Disposed += new EventHandler(C_Disposed);
        }

        #region Вспомогательные методы
        void T_Tick_Indicator(object sender, EventArgs e)
        {
            // Each tick passes the current inputs and replaces both outdata lists with whatever
            // the gadget returns through its out parameters.
            G.SETGET(indata, indata_name, out outdata, out outdata_name);
        }

        #region Обработчики
        private void panel3_Click(object sender, EventArgs e)
        {
            // Keeps this field in step with the indicator's options after a click on its panel3.
            options = G.options;
        }
        #endregion

        void T_Tick_Indicator_M(object sender, EventArgs e)
        {
            G4.SETGET(indata, indata_name, out outdata, out outdata_name);
        }
        void T_Tick_Monitor(object sender, EventArgs e)
        {
            G1.SETGET(indata, indata_name, out outdata, out outdata_name);
        }
        void T_Tick_Archive(object sender, EventArgs e)
        {
            // Skips the exchange while no input flag exists.
            if (freeIN.Count > 0)
            {
                G2.SETGET(indata, indata_name, out outdata, out outdata_name);
            }

        }
        void C_Disposed(object sender, EventArgs e)
        {
            T.Enabled = false;
            T.Dispose();
        }

        #endregion

        /// <summary>
        /// Forwards YES to the SET_B of whichever gadget this item holds; an unknown type is
        /// ignored.
        /// </summary>
        public void BeholdState(bool YES)
        {

            if (type == "Indicator")
            {
                G.SET_B(YES);
            }
            if (type == "Indicator_M")
            {
                G4.SET_B(YES);
            }
            if (type == "Monitor")
            {
                G1.SET_B(YES);
            }
            if (type == "Archive")
            {
                G2.SET_B(YES);
            }
            if (type == "Label_")
            {
                G3.SET_B(YES);
            }
        }


        /// <summary>
        /// Only Archive items react. "set" creates a new naming dialog, hooks its EnabledChanged
        /// and passes it with the current options to SETfile, which writes options back. "delete"
        /// lets DeleteFile reset options. Any other string does nothing.
        /// </summary>
        public void set_parametr(string s)
        {
            if (type == "Archive")
            {
                if (s == "set")//выбор файла
                {
                    SS = new Archive.SET_name();
                    SS.EnabledChanged += new EventHandler(SS_EnabledChanged);
                    G2.SETfile(SS, options, out options);
                }
                if(s=="delete")//сброс
                {
                    G2.DeleteFile(out options);
                }
            }
            
        }

        /// <summary>
        /// Starts from "new" and overwrites it for Indicator, Monitor, Archive and Label_.
        /// Indicator_M has no branch, so it reports "new". Archive's value comes from this item's
        /// options, which set_parametr and SS_EnabledChanged update.
        /// </summary>
        public void set_options(out string opt)
        {
            opt = "new";
            if (type == "Indicator")
            {
                opt = G.options;
            }
            if (type == "Monitor")
            {
                opt = G1.options;
            }
            if (type == "Archive")
            {
                opt = options;
            }
            if (type == "Label_")
            {
                opt = G3.options;
            }
        }



        #region Обработчики

        /// <summary>
        /// When the dialog's enabled state changes, its text box content plus ".txt" becomes the
        /// archive options, and then the dialog is disposed. For example, the text "log" gives
        /// options "log.txt".
        /// </summary>
        void SS_EnabledChanged(object sender, EventArgs e)
        {
            options = SS.textBox1.Text + ".txt";
            SS.Dispose();
        }

        #endregion
    }


}
