/*
 * Lets the user pick a serial port, scan it for devices and read each found device's parameters,
 * then hands the resulting list to Program.Dev. The constructor loads the user name and that
 * user's last port from the Access database through DB. Selecting a port stores default line
 * settings for the user and port if none exist, then rebuilds PORT and PW in refresh_port_ASCII.
 * button1 opens the port and calls reqNET; timer T then polls PW until the scan ends, fills
 * DeviceSource and starts timer T1, which requests and decodes one device per reply. listBox1 and
 * DeviceSource share indexes, and button6 passes DeviceSource on and disposes the form.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;
using System.Linq;
using System.Text;
using System.Drawing.Drawing2D;
using NorteNo.Components;
using NorteNo.Components.AllComp;
using System.Data;
using NorteNo.Components.NORTENO_monitor;
using NorteNo.Components.init_comp;

namespace NorteNo
{
    public partial class Init_Form : Form
    {
        #region Переменные и константы
        /// <summary>
        /// Single connection, opened in the constructor and used by every query and update on this
        /// form.
        /// </summary>
        public OleDbConnection DB;
        /// <summary>
        /// Jet 4.0 provider on Scad_base.mdb, resolved against the process's current working
        /// directory rather than the executable's folder.
        /// </summary>
        string connectionString = "provider=Microsoft.Jet.OLEDB.4.0; "
            + "data source="
            + Environment.CurrentDirectory
            + "/Scad_base.mdb;";
        public string comname = "";
        /// <summary>
        /// One string[256] per found device: [0] type text, [1] decimal address, [2]–[5] fields
        /// decoded from its reply, [131] a copy of [4] and [132] "1"; all other slots stay null.
        /// </summary>
        public List<string[]> DeviceSource = new List<string[]>();
        /// <summary>
        /// Plain label used as a container inside groupBox4 for status messages and the device
        /// detail control; callers clear its Controls before adding new content.
        /// </summary>
        Label MM = new Label();
        /// <summary>
        /// Set by ReqPAR and after each decoded reply, so the next T1 tick sends exactly one
        /// request for the device at cou.
        /// </summary>
        bool start = false;
        /// <summary>
        /// Replaced by refresh_port_ASCII every time the settings are reloaded, so code must not
        /// hold an older reference.
        /// </summary>
        public System.IO.Ports.SerialPort PORT = new SerialPort();
        /// <summary>
        /// Created together with PORT in refresh_port_ASCII; the timers read its device, countdev,
        /// reqout, parout and regout fields and set its abort flag.
        /// </summary>
        PortWorkMODbus PW;
        /// <summary>
        /// Progress control shown in the borderless wait form; reqNET and T_Tick replace it with a
        /// new instance each time.
        /// </summary>
        WaitPort wait = new WaitPort(); 
        Timer Pa = new Timer();
        Timer Pa1 = new Timer();                               //мигание кнопокочек
        /// <summary>
        /// Shared by Pa_Tick and Pa1_Tick, so running both blinks at once would advance one cycle
        /// twice as fast.
        /// </summary>
        int co = 0;                                           //счетчик для мигания
        /// <summary>
        /// Index of the device in DeviceSource that T1 is currently reading; ReqPAR resets it to 0.
        /// </summary>
        int cou = 0;                                          //счетчик кол-ва найденных устройств
        Timer T = new Timer();                                //обрывчик опроса сети
        Timer T1 = new Timer();                               //соединение с утройствами из списка сети
        /// <summary>
        /// When true, the next T or T1 tick stops both timers, clears the results and closes the
        /// port; only Ta_Tick sets it.
        /// </summary>
        bool abort = false;
        #endregion

        #region Инициализация формы
        /// <summary>
        /// Setting comboBox1.SelectedIndex below runs comboBox1_SelectedIndexChanged, so the chosen
        /// port's settings row, PORT and PW are all in place before the form is shown.
        /// </summary>
        public Init_Form()
        {
            InitializeComponent();
            // Stays false unless button6_MouseClick completes.
            Program.startFORM = false;
            T.Interval = 32;
            T.Enabled = false;
            T.Tick += new EventHandler(T_Tick);
            T1.Interval = 10;
            T1.Enabled = false;
            T1.Tick += new EventHandler(T1_Tick);
            Pa.Interval = 10;
            Pa.Enabled = false;
            Pa.Tick += new EventHandler(Pa_Tick);
            Pa1.Interval = 10;
            Pa1.Enabled = false;
            Pa1.Tick += new EventHandler(Pa1_Tick);
            groupBox5.Visible = false;
            button5.Visible = false;
            button6.MouseClick += button6_MouseClick;
            // MM covers the area of groupBox4 below groupBox5 (498×274 at 6,73).
            MM.Location = new Point(6, 73);
            MM.Size = new Size(498, 274);
            MM.Parent = groupBox4;
           
            //инит порта
            DB = new OleDbConnection(connectionString);
            // The connection is left open after the constructor because every handler reuses it.
            DB.Open();
            string login_com = "SELECT par FROM Config WHERE na = 'user'";
            OleDbCommand dcS = new OleDbCommand(login_com, DB);
            OleDbDataReader loginS = dcS.ExecuteReader();
            // If several Config rows match, the last one read wins; with none, label1 keeps its
            // designer text "none".
            while (loginS.Read())
            {
                label1.Text = loginS.GetString(0);
            }
            loginS.Close();
            // Exposes the loaded user name to the rest of the program through Program.
            Program.ActiveUser = label1.Text;
            string[] portList_mode1 = System.IO.Ports.SerialPort.GetPortNames();
            for (int i = 0; i < portList_mode1.Length; i++)
            {
                comboBox1.Items.Add(portList_mode1[i]);
            }
            login_com = "SELECT lastcom FROM login WHERE name = ?";
            dcS = new OleDbCommand(login_com, DB);
            dcS.Parameters.AddWithValue("@name", label1.Text);
            loginS = dcS.ExecuteReader();
            bool first = true;
            // Attached before the selection loop so that picking the stored port immediately
            // configures it.
            comboBox1.SelectedIndexChanged += new EventHandler(comboBox1_SelectedIndexChanged);
            // Compares the stored lastcom with each listed port name; a match selects it, which
            // raises the handler above.
            while (loginS.Read())
            {
                for (int i = 0; i < comboBox1.Items.Count; i++)
                {
                    if (loginS.GetString(0) == comboBox1.Items[i].ToString())
                    {
                        comboBox1.SelectedIndex = i;
                        first = false;
                    }
                }
            }
            // Falls back to the first port when the stored one is absent; with no ports nothing is
            // selected and the handler does not run.
            if (first & comboBox1.Items.Count > 0) comboBox1.SelectedIndex = 0;
            // With no serial ports there is no port to poll or to set up.
            button1.Enabled = button4.Enabled = comboBox1.Items.Count > 0;
            loginS.Close();
            dcS.Dispose();
            loginS.Dispose();
            #region Иконки
            // Draws a 3-pixel black circle icon; the same bitmap is shared by button4 and button5.
            Bitmap bt = new Bitmap(button4.Width, button4.Height);
            Graphics g = Graphics.FromImage(bt);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            Pen p = new Pen(Color.Black, 3);
            g.DrawEllipse(p, 3, 3, button4.Width - 9, button4.Height - 9);
            button4.BackColor = Color.White;
            button4.Image = bt;
            button5.Image = bt;
            // Builds button1's icon from one vertical stroke and two diagonals meeting at its
            // lower end, forming a down arrow.
            Bitmap btRef = new Bitmap(button1.Width, button1.Height);
            Graphics gO = Graphics.FromImage(btRef);
            gO.SmoothingMode = SmoothingMode.AntiAlias;
            gO.DrawLine(p, (button1.Width / 2) - 1, 3, (button1.Width / 2) - 1, button1.Height - 5);
            gO.DrawLine(p, (button1.Width / 2) - 1 - 5, 5, (button1.Width / 2) - 1, button1.Height - 5);
            gO.DrawLine(p, (button1.Width / 2) - 1 + 5, 5, (button1.Width / 2) - 1, button1.Height - 5);
            button1.BackColor = Color.White;
            button1.Image = btRef;
#endregion
            // These handlers are added on top of the designer's bindings, so each click also runs
            // the empty *_Click_1 methods.
            button2.Click += new EventHandler(button2_Click);
            button3.Click += new EventHandler(button3_Click);
            button1.Click += new EventHandler(button1_Click);
            button4.Click += new EventHandler(button4_Click);
            listBox1.SelectedIndexChanged += new EventHandler(listBox1_SelectedIndexChanged);
        }
        #endregion

        #region Отлов ошибок в сети
        /// <summary>
        /// Runs every 32 ms during a network scan, mirroring PW's progress into the wait control
        /// and listBox1 until PW reports the scan finished.
        /// </summary>
        void T_Tick(object sender, EventArgs e)
        {
            if (abort)
            {
                T.Enabled = false;
                T1.Enabled = false;
                listBox1.Items.Clear();
                DeviceSource.Clear();
                abort = false;
                // Tells PW to stop its own work before the port is closed below.
                PW.abort = true;
                Label dadd = new Label();
                dadd.Parent = MM;
                dadd.Location = new Point(10, 40);
                dadd.AutoSize = true;
                Font f = new Font("Calibri", 12);
                dadd.ForeColor = Color.DimGray;
                dadd.Font = f;
                dadd.Text = "Обрыв сети";
                PORT.Close();
            }
            else
            {
                // Forwards PW's running device count to the wait control on each tick.
                wait.state = PW.countdev;
                listBox1.Items.Clear();

                // The list is rebuilt from scratch each tick in ascending address order, the same
                // order DeviceSource is filled in below.
                for (int i = 0; i < PW.device.Length; i++)
                {
                    if (PW.device[i])
                    {
                        // Pads the address to three digits, e.g. 7 gives "007: ТРИД" and 42 gives
                        // "042: ТРИД"; addresses of four or more digits add no entry.
                        if (i.ToString().Length == 1) listBox1.Items.Add("00" + (i.ToString()) + ": ТРИД");
                        if (i.ToString().Length == 2) listBox1.Items.Add("0" + (i.ToString()) + ": ТРИД");
                        if (i.ToString().Length == 3) listBox1.Items.Add(i.ToString() + ": ТРИД");
                    }
                }
                // reqout marks the end of the scan; T stops here, so this block runs once per
                // scan.
                if (PW.reqout)
                {
                    T.Enabled = false;
                    for (int i = 0; i < PW.device.Length; i++)
                    {
                        if (PW.device[i])
                        {
                            // 256 slots so later steps can write fixed indexes such as 131 and 132
                            // without resizing.
                            string[] an = new string[256];
                            an[0] = "ТРИД";
                            an[1] = i.ToString();
                            DeviceSource.Add(an);
                        }
                    }
                    // Starts T1 before the configuration wait form appears; the timer ticks only
                    // after this handler returns, so the new wait instance is ready by then.
                    ReqPAR();
                    Form waitF = new Form();
                    wait = new WaitPort();
                    this.BringToFront();
                    waitF.Size = new Size(wait.Width + 10, wait.Height + 20);
                    waitF.StartPosition = FormStartPosition.CenterScreen;
                    waitF.Location = new Point(SystemInformation.PrimaryMonitorSize.Width / 2 - (waitF.Size.Width / 2),
                        SystemInformation.PrimaryMonitorSize.Height / 2 - (waitF.Size.Height / 2));
                    wait.Parent = waitF;
                    waitF.Activate();
                    waitF.FormBorderStyle = FormBorderStyle.None;
                    // 255 is written to the new wait control's state field before its form is
                    // shown.
                    wait.state = 255;
                    wait.groupBox1.Text = "Запрос конфигурации";
                    waitF.Visible = true;
                    // Closing this wait form sets PW.abort and re-enables the form's controls
                    // through waitF_Disposed.
                    waitF.Disposed += new EventHandler(waitF_Disposed);
                    waitF.BringToFront();
                }
            }
        }

        /// <summary>
        /// Runs every 10 ms, walking DeviceSource with cou and, per device, sending one request and
        /// then waiting for PW.parout before decoding the reply.
        /// </summary>
        void T1_Tick(object sender, EventArgs e)
        {          
            if(abort)
            {
                T.Enabled = false;
                T1.Enabled = false;
                listBox1.Items.Clear();
                DeviceSource.Clear();
                abort = false;
                PW.abort = true;
                Label dadd = new Label();
                dadd.Parent = MM;
                dadd.Location = new Point(10, 40);
                dadd.AutoSize = true;
                Font f = new Font("Calibri", 12);
                dadd.ForeColor = Color.DimGray;
                dadd.Font = f;
                dadd.Text = "Обрыв сети";
                PORT.Close();
            }
            else
            {
                // While cou is below the count, devices remain; once it reaches the count, the
                // else branch finishes the pass.
                if (cou < DeviceSource.Count)
                {
                    // Sends the request only once per device; start is cleared until the reply for
                    // that device has been handled.
                    if (start)
                    {
                        ReqNORTENO(int.Parse(DeviceSource[cou][1]));
                        start = false;
                    }
                    if (PW.parout)
                    {
                        // Set first so the next tick requests the following device after cou is
                        // incremented at the end of this block.
                        start = true;
                        if (DeviceSource[cou][0] == "ТРИД")
                        {
                            string s = "none";
                            // Each field is four characters of regout[0]; when the reply is too
                            // short to hold it, the field becomes "none".
                            if (PW.regout[0].Length > 10)
                            {
                                s = PW.regout[0][7].ToString()
                                        + PW.regout[0][8].ToString()
                                        + PW.regout[0][9].ToString()
                                        + PW.regout[0][10].ToString();
                            }
                            DeviceSource[cou][2] = s;

                            // Characters 7–10 are read as a hex Int16, e.g. "00C8" gives "200" and
                            // "FFFF" gives "-1".
                            if (DeviceSource[cou][2] != "none")
                                DeviceSource[cou][2] = Convert.ToInt16(DeviceSource[cou][2], 16).ToString();
                            else
                                DeviceSource[cou][2] = "ошибка";

                            s = "none";
                            if (PW.regout[0].Length > 14) s = PW.regout[0][11].ToString()
                                        + PW.regout[0][12].ToString()
                                        + PW.regout[0][13].ToString()
                                        + PW.regout[0][14].ToString();
                            DeviceSource[cou][3] = s;
                            // 10 matches no case below, so a short reply leaves the type as "не
                            // распознан".
                            int k = 10;
                            if (DeviceSource[cou][3] != "none")
                                k = Convert.ToInt16(DeviceSource[cou][3], 16);
                            DeviceSource[cou][3] = "не распознан";

                            // Type code from characters 11–14: 0 ИСУ, 1 РТ, 2 РТП, 3 РТМ; e.g.
                            // "0002" gives РТП.
                            switch (k)
                            {
                                case 0:
                                    DeviceSource[cou][3] = "ИСУ";break;
                                case 1:
                                    DeviceSource[cou][3] = "РТ"; break;
                                case 2:
                                    DeviceSource[cou][3] = "РТП"; break;
                                case 3:
                                    DeviceSource[cou][3] = "РТМ"; break;
                            }

                            s = "none";
                            if (PW.regout[0].Length > 18) s = PW.regout[0][15].ToString()
                                        + PW.regout[0][16].ToString()
                                        + PW.regout[0][17].ToString()
                                        + PW.regout[0][18].ToString();
                            DeviceSource[cou][4] = s;

                            if (DeviceSource[cou][4] != "none")
                            {
                                // Characters 15–18 are read as decimal, not hex, so they must be
                                // digits; e.g. "0105" becomes "105", which is also copied to slot
                                // 131.
                                DeviceSource[cou][4] = int.Parse(DeviceSource[cou][4]).ToString();
                                DeviceSource[cou][131] = DeviceSource[cou][4];
                            }
                            else
                                DeviceSource[cou][4] = "ошибка";

                            s = "none";
                            if (PW.regout[0].Length > 22) s = PW.regout[0][19].ToString()
                                        + PW.regout[0][20].ToString()
                                        + PW.regout[0][21].ToString()
                                        + PW.regout[0][22].ToString();
                            DeviceSource[cou][5] = s;

                            // Slot 132 is set to "1" for every device whose reply was decoded
                            // here.
                            DeviceSource[cou][132] = "1";
                        }
                        if (DeviceSource.Count != 0)
                        {
                            // Progress angle is taken before cou is incremented, so with three
                            // devices the wait control gets 0, 120 and 240, then 365 when the pass
                            // ends.
                            wait.state1 = ((float)cou / DeviceSource.Count) * 360;
                        }
                        else
                        {
                            wait.state1 = 361;
                        }
                        cou++;
                    }

                }
                else
                {              
                    // Empties Program.Dev; it receives DeviceSource only when button6 is clicked.
                    Program.Dev.Clear();             
                    T1.Enabled = false;
                    wait.state1 = 365;
                    MM.Controls.Clear();
                    Label dadd = new Label();
                    dadd.Parent = MM;
                    dadd.Location = new Point(10, 40);
                    dadd.AutoSize = true;
                    Font f = new Font("Calibri", 12);
                    dadd.Font = f;
                    dadd.ForeColor = Color.DimGray;
                    // Only a non-empty result blinks panel1 once via Pa1 and enables button6.
                    if (DeviceSource.Count == 0)
                    {
                        dadd.Text = "Активных устройств не найдено";
                    }
                    else
                    {
                        dadd.Text = "Выберите устройство";
                        co = 0;
                        Pa1.Enabled = true;
                        button6.Enabled = true;
                    }
                    
                    // The port is closed after the last device so other code can open it again.
                    PORT.Close();
                }

            }
        }
        #endregion

        #region Моргание
        /// <summary>
        /// Blinks button1 pale yellow every 10 ms while Pa runs, adding 20 per tick to co, so one
        /// full cycle takes about 50 ticks and then repeats.
        /// </summary>
        void Pa_Tick(object sender, EventArgs e)
        {
            co += 20;
            if (co < 500) button1.BackColor = Color.FromArgb(255, 255, 255, 128);
            // Fades alpha linearly, e.g. co = 750 gives 255 − 255·250/500 = 128; at exactly 500 or
            // 1000 the colour is left unchanged for that tick.
            if (co > 500 & co < 1000) button1.BackColor = Color.FromArgb(255 - 255 * (co - 500) / 500, 255, 255, 128);
            if (co > 1000) { button1.BackColor = Color.White; co = 0; }
        }

        /// <summary>
        /// Same blink on panel1 but at half speed (co += 10), running one cycle and then stopping
        /// itself with a transparent background.
        /// </summary>
        void Pa1_Tick(object sender, EventArgs e)
        {
            co += 10;
            if (co < 500) panel1.BackColor = Color.FromArgb(255, 255, 255, 128);
            if (co > 500 & co < 1000) panel1.BackColor = Color.FromArgb(255 - 255 * (co - 500) / 500, 255, 255, 128);
            if (co > 1000) { Pa1.Enabled = false; panel1.BackColor = Color.Transparent; co = 0; }
        }
        #endregion

        #region Работа с портом
        /// <summary>
        /// Treats the port as lost when PORT's name no longer appears among the system port names;
        /// abort then makes the next T or T1 tick stop the run.
        /// </summary>
        void Ta_Tick(object sender, EventArgs e) //пока не используется
        {
            string[] portList = System.IO.Ports.SerialPort.GetPortNames();
            bool ff = false;
            abort = true;
            for (int i = 0; i < portList.Length; i++)
            {
                if (PORT.PortName == portList[i])
                {
                    ff = true;
                }
            }
            if (ff)
                abort = false;
            else
                PORT.Close();

        }

        void PORT_PinChanged(object sender, SerialPinChangedEventArgs e)
        {
            
        }

        /// <summary>
        /// Rebuilds PORT and PW from the settings stored for the current user and comname;
        /// comboBox1 must have a selected item or the index lookup below fails.
        /// </summary>
        void refresh_port_ASCII()
        {
            string command = "SELECT V, parity, bit_, stopbit, protocol FROM comconfig WHERE name = ? AND com = ?";
            OleDbCommand dcS = new OleDbCommand(command, DB);
            dcS.Parameters.AddWithValue("@name", label1.Text);
            dcS.Parameters.AddWithValue("@com", comname);
            OleDbDataReader loginS = dcS.ExecuteReader();
            // Stays all zeros when no row matches, which maps to 1200 baud, no parity, 5 data bits
            // and one stop bit.
            byte[] com = new byte[5];
            // GetByte requires the five columns to be Byte fields; with several rows, the last one
            // read wins.
            while (loginS.Read())
            {
                com[0] = loginS.GetByte(0);
                com[1] = loginS.GetByte(1);
                com[2] = loginS.GetByte(2);
                com[3] = loginS.GetByte(3);
                com[4] = loginS.GetByte(4);
            }
            loginS.Close();
            // Index 0–8 maps to 1200…230400 baud; the defaults stored by
            // comboBox1_SelectedIndexChanged (V = 3) give 9600.
            int bNum = 9600;
            if (com[0] == 0) bNum = 1200;
            if (com[0] == 1) bNum = 2400;
            if (com[0] == 2) bNum = 4800;
            if (com[0] == 3) bNum = 9600;
            if (com[0] == 4) bNum = 19200;
            if (com[0] == 5) bNum = 38400;
            if (com[0] == 6) bNum = 57600;
            if (com[0] == 7) bNum = 115200;
            if (com[0] == 8) bNum = 230400;

            Parity parit = Parity.None;
            if (com[1] == 0) parit = Parity.None;
            if (com[1] == 1) parit = Parity.Space;
            if (com[1] == 2) parit = Parity.Mark;
            if (com[1] == 3) parit = Parity.Even;
            if (com[1] == 4) parit = Parity.Odd;

            // bit_ values 0–3 map to 5–8 data bits; any other value, such as the stored default 4,
            // keeps 8.
            int bL = 8;
            if (com[2] == 0) bL = 5;
            if (com[2] == 1) bL = 6;
            if (com[2] == 2) bL = 7;
            if (com[2] == 3) bL = 8;

            StopBits sB = StopBits.One;
            if (com[3] == 0) sB = StopBits.One;
            if (com[3] == 1) sB = StopBits.OnePointFive;
            if (com[3] == 2) sB = StopBits.Two;
            // Index 3 (no stop bits) is not a setting a serial port takes, so it gives one.
            if (com[3] == 3) sB = StopBits.One;

            // The port name comes from the combo selection, not from comname, though both normally
            // hold the same text.
            PORT = new System.IO.Ports.SerialPort(comboBox1.Items[comboBox1.SelectedIndex].ToString(),
                bNum, parit, bL, sB);
            PW = new PortWorkMODbus(PORT);
            // 50 ms read and write timeouts keep each serial call short for the 10 ms and 32 ms
            // timers.
            PORT.WriteTimeout = 50;
            PORT.ReadTimeout = 50;
            PORT.PinChanged += new SerialPinChangedEventHandler(PORT_PinChanged);
            // Publishes the new port object through Program.
            Program.ActiveP = PORT;
        }
        #endregion

        #region ИЗМЕНЕНИЕ ФОРМЫ
        /// <summary>
        /// Resets the device view, starts blinking button1 to prompt a scan, makes sure a settings
        /// row exists for this user and port, records the port as the user's last one, and rebuilds
        /// PORT.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            groupBox5.Visible = false;
            button5.Visible = false;
            MM.Controls.Clear();
            listBox1.Items.Clear();
            Label dadd = new Label();
            dadd.Parent = MM;
            dadd.Location = new Point(10, 40);
            dadd.AutoSize = true;
            Font f = new Font("Calibri", 12);
            dadd.ForeColor = Color.DimGray;
            dadd.Font = f;
            dadd.Text = "Утройство не выбрано\n\rОпросите порт";
            co = 0;
            Pa.Enabled = true;
            comname = comboBox1.Items[comboBox1.SelectedIndex].ToString();

            string command2 = "SELECT com FROM Comconfig WHERE name = ? AND com = ?";
            OleDbCommand dc1 = new OleDbCommand(command2, DB);
            dc1.Parameters.AddWithValue("@name", label1.Text);
            dc1.Parameters.AddWithValue("@com", comboBox1.Items[comboBox1.SelectedIndex].ToString());
            OleDbDataReader reader1 = dc1.ExecuteReader();
            // A row is inserted only when none exists for this user and port and a user was
            // actually loaded (label1 not "none").
            bool write = true;
            while (reader1.Read())
            {
                write = false;
            }
            if (label1.Text == "none") write = false;
            if (write)
            {
                string command1 = "INSERT INTO Comconfig (name, com) VALUES (?, ?)";

                OleDbDataAdapter dc = new OleDbDataAdapter();
                dc.InsertCommand = new OleDbCommand();
                dc.InsertCommand.Connection = DB;
                dc.InsertCommand.CommandText = command1;
                dc.InsertCommand.Parameters.AddWithValue("@name", label1.Text);
                dc.InsertCommand.Parameters.AddWithValue("@com", comname);
                dc.InsertCommand.ExecuteNonQuery();

                // OleDb placeholders are positional, so the two parameters added for the INSERT
                // also fill the UPDATE's name and com placeholders in the same order.
                command1 = "UPDATE Comconfig SET V = 3, parity = 0, bit_ = 4, stopbit = 0, protocol = 0 WHERE name = ? AND com = ?";
                dc.InsertCommand.Connection = DB;
                dc.InsertCommand.CommandText = command1;
                dc.InsertCommand.ExecuteNonQuery();
            }

            // Parameters are added in placeholder order, lastcom then name, since OleDb ignores
            // their names.
            command2 = "UPDATE login SET lastcom = ? WHERE name = ?";
            OleDbDataAdapter dc3 = new OleDbDataAdapter();
            dc3.InsertCommand = new OleDbCommand();
            dc3.InsertCommand.Connection = DB;
            dc3.InsertCommand.CommandText = command2;
            dc3.InsertCommand.Parameters.AddWithValue("@lastcom", comname);
            dc3.InsertCommand.Parameters.AddWithValue("@name", label1.Text);
            dc3.InsertCommand.ExecuteNonQuery();


            Program.ActivePort = comname;
            refresh_port_ASCII();
            dc3.Dispose();

            // The existence reader is closed only here, after the other commands on DB have
            // already run.
            reader1.Close();
            dc1.Dispose();
            reader1.Dispose();
        }

        /// <summary>
        /// Shows the details of the selected device; this relies on listBox1 and DeviceSource
        /// listing devices in the same ascending-address order.
        /// </summary>
        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            groupBox5.Visible = true;
            button5.Visible = true;
            MM.Controls.Clear();
            NortenoStartOpt d = new NortenoStartOpt();
            // Guards against -1 and against list entries added by T_Tick before DeviceSource is
            // filled at the end of the scan.
            if (listBox1.SelectedIndex >= 0 && listBox1.SelectedIndex < DeviceSource.Count
                && DeviceSource[listBox1.SelectedIndex][0] == "ТРИД")
            {
                d.Location = new Point(0, 0);
                d.Parent = MM;
                label2.Text = DeviceSource[listBox1.SelectedIndex][0];
                // Labels show slots 2 to 5: the hex-decoded value, the type name, the decimal
                // field and the raw last four characters.
                d.label5.Text = DeviceSource[listBox1.SelectedIndex][2]; 
                d.label6.Text = DeviceSource[listBox1.SelectedIndex][3]; 
                d.label7.Text = DeviceSource[listBox1.SelectedIndex][4]; 
                d.label8.Text = DeviceSource[listBox1.SelectedIndex][5]; 
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Only hides the form; it is not closed or disposed here.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            this.Visible = false;
        }

        /// <summary>
        /// Shows the port settings control in a separate window and disables this form until that
        /// control is disposed.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            Form optF = new Form();
            PortOpt op = new PortOpt();

            Program.Dev.Clear();
            this.Enabled = false;
            this.BringToFront();
            // opt_Disposed re-enables this form and reloads PORT with whatever settings are stored
            // by then.
            op.Disposed += new EventHandler(opt_Disposed);
            string command2 = "SELECT V, parity, bit_, stopbit, protocol FROM comconfig WHERE name = ? AND com = ?";
            OleDbCommand dcS = new OleDbCommand(command2, DB);
            dcS.Parameters.AddWithValue("@name", label1.Text);
            dcS.Parameters.AddWithValue("@com", comname);
            OleDbDataReader loginS = dcS.ExecuteReader();
            byte[] net = new byte[5];
            while (loginS.Read())
            {
                net[0] = loginS.GetByte(0);
                net[1] = loginS.GetByte(1);
                net[2] = loginS.GetByte(2);
                net[3] = loginS.GetByte(3);
                net[4] = loginS.GetByte(4);
            }
            loginS.Close();
            // Passes the stored setting indexes (all zeros when no row matched) to the options
            // control.
            op.set(net);
            optF.Size = new Size(op.Width + 10, op.Height + 20);
            optF.StartPosition = FormStartPosition.CenterScreen;
            optF.Location = new Point(SystemInformation.PrimaryMonitorSize.Width / 2 - (optF.Size.Width / 2),
                    SystemInformation.PrimaryMonitorSize.Height / 2 - (optF.Size.Height / 2));
            op.Parent = optF;          
            optF.Activate();
            optF.BringToFront();
            optF.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            optF.Visible = true;
        }

        /// <summary>
        /// Hands the collected list to Program.Dev as the same List object, disposes the form, and
        /// only then sets Program.startFORM.
        /// </summary>
        private void button6_MouseClick(object sender, EventArgs e)
        {
            Program.Dev = DeviceSource;
            this.Dispose();
            Program.startFORM = true;
        }
        #endregion
        
        #region SCAN PORT
        /// <summary>
        /// Resets the per-device walk in T1_Tick to start from the first entry.
        /// </summary>
        void ReqPAR()
        {
            start = true;
            cou = 0;
            T1.Enabled = true;
        }

        /// <summary>
        /// Asks the device at adres for 4 registers from FF00 using function code "03"; the count
        /// is formatted as "0004".
        /// </summary>
        void ReqNORTENO(int adres)
        {
            string[] regread = { "FF00" };
            int[] numbread = { 4 };
            PW.RequestDeviceParam(regread, new[] { numbread[0].ToString("X4") }, adres, new[] { "03" });
        }

        /// <summary>
        /// Starts a network scan on the selected port, or shows a busy message if PORT is already
        /// open.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (PORT.IsOpen)
            {
                Label dadd = new Label();
                dadd.Parent = MM;
                dadd.Location = new Point(10, 40);
                dadd.AutoSize = true;
                Font f = new Font("Calibri", 12);
                dadd.ForeColor = Color.DimGray;
                dadd.Font = f;
                dadd.Text = "Порт занят другим приложением";

            }
            else
            {
                // Rebuilds PORT from the stored settings first, so the scan always uses the latest
                // saved values.
                refresh_port_ASCII();
                groupBox5.Visible = false;
                button5.Visible = false;
                Pa.Enabled = false;
                button1.BackColor = Color.White;
                // Setting co well above 1000 lets any later blink tick reset immediately.
                co = 10000;
                MM.Controls.Clear();
                listBox1.Items.Clear();
                try
                {
                    PORT.Open();
                }
                catch
                {
                    // Open fails when another application holds the port, or it is gone.
                    Label busy = new Label();
                    busy.Parent = MM;
                    busy.Location = new Point(10, 40);
                    busy.AutoSize = true;
                    busy.ForeColor = Color.DimGray;
                    busy.Font = new Font("Calibri", 12);
                    busy.Text = "Порт занят другим приложением";
                    return;
                }
                // Reached only when Open succeeded.
                reqNET();
            }
        }

        /// <summary>
        /// Clears old results, asks PW to scan the network from FF00, starts T to follow the scan,
        /// and disables every top-level control behind a borderless wait form.
        /// </summary>
        private void reqNET()
        {
            DeviceSource.Clear();
            PW.RequestNetworkRS485("FF00");
            // T ticks only after this handler returns, so the new wait instance created below is
            // in place before T_Tick writes to it.
            T.Enabled = true;
            Form waitF = new Form();
            wait = new WaitPort();

            for (int i = 0; i < this.Controls.Count; i++)
            {
                this.Controls[i].Enabled = false;
            }
            this.BringToFront();
            waitF.Size = new Size(wait.Width + 10, wait.Height + 20);
            waitF.StartPosition = FormStartPosition.CenterScreen;
            waitF.Location = new Point(SystemInformation.PrimaryMonitorSize.Width / 2 - (waitF.Size.Width / 2),
                SystemInformation.PrimaryMonitorSize.Height / 2 - (waitF.Size.Height / 2));
            wait.groupBox1.Text = "Опрос порта";
            wait.Parent = waitF;
            waitF.Activate();
            waitF.FormBorderStyle = FormBorderStyle.None;
            waitF.Visible = true;
            waitF.Disposed += new EventHandler(waitF_Disposed);
            waitF.BringToFront();
            groupBox5.Visible = false;
            button5.Visible = false;
        }

        /// <summary>
        /// Handles closing of both the scan and configuration wait forms: it stops PW and
        /// re-enables the top-level controls that reqNET disabled.
        /// </summary>
        void waitF_Disposed(object sender, EventArgs e)
        {
            PW.abort = true;
            for (int i = 0; i < this.Controls.Count; i++)
            {
                this.Controls[i].Enabled = true;
            }
            this.BringToFront();
            this.Focus();
        }

        /// <summary>
        /// Runs when the options control is disposed, reloading PORT so new settings take effect
        /// before the next scan.
        /// </summary>
        void opt_Disposed(object sender, EventArgs e)
        {
            this.Enabled = true;
            this.BringToFront();
            refresh_port_ASCII();
            this.Focus();
        }
#endregion

        /// <summary>
        /// Bound in the designer; button6's work is done in button6_MouseClick, attached in the
        /// constructor.
        /// </summary>
        private void button6_Click_1(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Bound in the designer; button3 also runs button3_Click, which hides the form.
        /// </summary>
        private void button3_Click_1(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Bound in the designer; button1 also runs button1_Click, which starts the scan.
        /// </summary>
        private void button1_Click_1(object sender, EventArgs e)
        {

        }
    }
}
