/*
 * Main window of the monitor: it reads the active user and serial-port settings from the
 * Scad_base.mdb database, polls devices over the port and shows them with tool blocks on a plan.
 * Devices and DevPanLIST are parallel lists, so index i in one always pairs with index i in the
 * other. BindList holds the links, each from an output of a device or tool to an input of a tool.
 * Timers move the data: Cic and Delay poll the devices in turns, BindRefresh copies device and
 * tool outputs into the binds, and ToolRefresh copies bind data into tool inputs. A project is a
 * text file written by SaveProject and read back by OpenProject, and FileInf.log stores the last
 * project's name and folder so the next start reopens it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO.Ports;
using System.Data.OleDb;


using NorteNo.Components.AllComp;
using NorteNo.Components;
using ObriVo;
using Tools;

namespace NorteNo
{
    public partial class Global_Monitor : Form
    {
        //Инициализация базы данных
        //--------------------------//
        string connectionString = "provider=Microsoft.Jet.OLEDB.4.0; data source=" + Application.StartupPath + "\\Scad_base.mdb;";
        /// <summary>
        /// Every method that queries the database opens DB and closes it again before returning.
        /// OleDbConnection.Open throws on a connection that is already open, so a method that calls
        /// SET_PORT or refresh_port_ASCII must close DB before the call, as the constructor does.
        /// </summary>
        OleDbConnection DB;
        //--------------------------//

        private string comname = "";
        /// <summary>
        /// False after any edit and true after a save or open. When it is false, opening, creating
        /// or closing a project, or closing the window, first asks whether to save.
        /// </summary>
        private bool saved = false;
        /// <summary>
        /// Shows the podl.bmp picture over the tool strip in plate2. SET_BEHOLD makes it visible in
        /// observe mode, where tools cannot be created.
        /// </summary>
        Label look = new Label();

        /// <summary>
        /// Background picture of the plan. P_Paint draws it only while BACK_IMAGE holds something
        /// other than "null".
        /// </summary>
        Image I;
        /// <summary>
        /// File name of the background picture inside the Images folder, or the literal text "null"
        /// when there is none. The same text is written to and read from the [BackImage] section of
        /// the project file.
        /// </summary>
        string BACK_IMAGE = "null";


        //Инициализация коллекции типов устройств
        //---------------------------//
        DeviceCollection DC = new DeviceCollection();
        //---------------------------//

        //инициализация списка устройств
        //------------------------------//
        List<DeviceSTR> Devices = new List<DeviceSTR>();
        //------------------------------//

        //инициализация списка панелей управления устройствами
        //----------------------------------------------------//
        List<DevPanel> DevPanLIST = new List<DevPanel>();
        //----------------------------------------------------//

        //инициализация списка объектов связей
        //------------------------------------//
        List<DataBind> BindList = new List<DataBind>();
        //------------------------------------//

        //Инициализация списка инструментов
        //---------------------------------//
        Tool_board TB;
        /// <summary>
        /// Tool blocks placed on plate1. Their IDs share one number space with device IPs, and
        /// binds refer to both sources by that number.
        /// </summary>
        List<Tool_Item> ToolList = new List<Tool_Item>();
        //---------------------------------//


        //Инициализация панели "Кнопки управления"
        //----------------------------------------//
        DrPanel DR = new DrPanel();
        //----------------------------------------//


        AddDevicer AD;


        //Инициализация панели "План"
        //---------------------------//
        PictureBox Pan = new PictureBox();
        /// <summary>
        /// Empty label placed on plate1 at (100, 300) by the constructor.
        /// </summary>
        Label L = new Label();
        //---------------------------//

        //Инициализация таймеров
        //----------------------//
        System.Windows.Forms.Timer Cic = new System.Windows.Forms.Timer();
        /// <summary>
        /// Starts after each full polling pass and restarts Cic when it has ticked enough times.
        /// Its interval is Program.speedZ, set again whenever a project or the port settings load.
        /// </summary>
        System.Windows.Forms.Timer Delay = new System.Windows.Forms.Timer();
        /// <summary>
        /// Delay_Tick restarts polling only when this counter is already 1, so the pause spans two
        /// Delay ticks. With speedZ = 500 the pause between passes is about 1000 ms.
        /// </summary>
        int DelC = 0; // счетчик задержки опроса
        /// <summary>
        /// Every 10 ms, once polling is started, checks the device requests for command "06" and
        /// turns Cic on again if any has it.
        /// </summary>
        System.Windows.Forms.Timer BeholderS = new System.Windows.Forms.Timer();
        /// <summary>
        /// Runs from the start, polling or not: it removes deleted tools and devices and feeds
        /// device and tool outputs into the binds.
        /// </summary>
        System.Windows.Forms.Timer BindRefresh = new System.Windows.Forms.Timer();
        /// <summary>
        /// Runs from the start as well and pushes bind data into the tool inputs.
        /// </summary>
        System.Windows.Forms.Timer ToolRefresh = new System.Windows.Forms.Timer();
        //----------------------//

        PortWorkMODbus PW;
        /// <summary>
        /// Index into Devices of the device being polled in the current pass. Cic_Tick moves it
        /// forward and sets it back to 0 at the end of a pass.
        /// </summary>
        int cou = 0;
        /// <summary>
        /// True when Cic_Tick should send the next request. It is cleared once a request goes out
        /// and set again when PW reports a reply, so one device is asked at a time.
        /// </summary>
        bool start = false;


        /// <summary>
        /// Builds the window in a fixed order. It opens the database for the user and port, sets up
        /// the timers and panels, and then restores the last project. Ports and panels must be
        /// ready before OpenProject runs, because loading a project creates controls on plate1 and
        /// panel2.
        /// </summary>
        public Global_Monitor()
        {
            InitializeComponent();

            // Loads the icon from the startup folder. If icon.ico is missing there, Icon throws
            // and the window is not created.
            this.Icon = new System.Drawing.Icon(Application.StartupPath + "\\icon.ico");
            
            Program.startFORM = false;

            this.DoubleBuffered = true;

            this.FormClosing += new FormClosingEventHandler(Global_Monitor_FormClosing);

            DB = new OleDbConnection(connectionString);
            DB.Open();

            // Reads the active user from the Config table. If several rows have na = 'user', the
            // last row read wins, because each read overwrites Program.ActiveUser.
            string cs = "SELECT par FROM Config WHERE na = 'user'";
            OleDbCommand cm = new OleDbCommand(cs, DB);
            OleDbDataReader dataReader = cm.ExecuteReader();
            while (dataReader.Read())
            {
                //выставляем имя активного пользователя
                //-------------------------------------//
                Program.ActiveUser = dataReader.GetString(0);
                //-------------------------------------//
            }
            dataReader.Close();


            // The ports are listed before the query, so the stored last port can be matched
            // against the ports that exist now.
            string[] com = SerialPort.GetPortNames();
            cs = "SELECT lastcom FROM login WHERE name = ?";
            cm = new OleDbCommand(cs, DB);
            cm.Parameters.AddWithValue("@name", Program.ActiveUser);
            dataReader = cm.ExecuteReader();
            // status stays true, and H stays -1, unless the user's stored lastcom equals a present
            // port name. For example, with ports {"COM1", "COM3"} and lastcom "COM3", H becomes 1
            // and SET_PORT(1) runs. With no match, the port options dialog opens instead.
            bool status = true;
            int H = -1;
            while (dataReader.Read())
            {
                for (int k = 0; k < com.Length; k++)
                {
                    if (dataReader.GetString(0) == com[k]) { H = k; status = false; }

                }
            }
            // DB is closed here, before SET_PORT or SET_PORT_OPTIONS runs, because both of them
            // open it again.
            DB.Close();
            if (status)
                SET_PORT_OPTIONS();
            else SET_PORT(H);

            // With no serial ports at all, the control buttons panel is disabled, so polling
            // cannot be started.
            if (com.Length == 0)
            {
                DR.Enabled = false;
            }
               

            dataReader.Close();
            cm.Dispose();
            dataReader.Dispose();
            //---------------------------//

            //Инициализация таймеров
            //----------------------//
            Cic.Interval = 10;
            // Cic advances the polling state machine every 10 ms. It starts off and is turned on
            // by the start button.
            Cic.Tick += new EventHandler(Cic_Tick);
            Cic.Enabled = false;

            // The pause between passes comes from Program.speedZ. OpenProject and opt_Disposed set
            // it again when that value changes.
            Delay.Interval = Program.speedZ;
            Delay.Tick += new EventHandler(Delay_Tick);
            Delay.Enabled = false;

            BeholderS.Interval = 10;
            BeholderS.Tick += new EventHandler(BeholderS_Tick);
            BeholderS.Enabled = false;

            // BindRefresh and ToolRefresh start enabled here, so deleting tools or devices and
            // moving data along binds also work while no polling runs.
            BindRefresh.Interval = 25;
            BindRefresh.Tick += new EventHandler(BindRefresh_Tick);
            BindRefresh.Enabled = true;

            ToolRefresh.Interval = 25;
            ToolRefresh.Tick += new EventHandler(ToolRefresh_Tick);
            ToolRefresh.Enabled = true;
            //----------------------//

            //Инициализация панели "инструменты"
            //----------------------------------//
            TB = new Tool_board(plate2);
            // Each control now inside plate2 gets a click handler that creates a new tool of the
            // type TB.TYPE reports. Only the controls present when this loop runs get the handler.
            for (int k = 0; k < plate2.Controls.Count; k++)
            {
                plate2.Controls[k].MouseClick += new MouseEventHandler(Global_Monitor_MouseClick);
            }
            //----------------------------------//

            //Инициализация панели "вид плана"
            //--------------------------------//
            Pan.Location = new Point(0, 0);
            // Pan fills plate1 behind all the other controls and draws the background picture and
            // the bind lines in P_Paint.
            Pan.Parent = plate1;
            Pan.Dock = DockStyle.Fill;
            Pan.Paint += new PaintEventHandler(P_Paint);
            Pan.SendToBack();
            //--------------------------------//

            //Инициализация панели "Кнопки управления"
            //----------------------------------------//
            DR.Location = new Point(0, 0);
            // DR sits in panel1. A click on its panel4 starts or stops polling, and a click on its
            // panel5 adds a device.
            DR.Parent = panel1;
            DR.panel4.MouseClick += new MouseEventHandler(DRpanel4_MouseClick);
            DR.panel5.MouseClick += new MouseEventHandler(DRpanel5_MouseClick);
            //----------------------------------------//

            //Чистим ведение лога
            //-------------------//
            // The log file is cleared at every start.
            File.Delete(Application.StartupPath + "\\Archive\\log.txt");
            //-------------------//

            look.Dock = DockStyle.Fill;
            // The picture is loaded from the startup folder; if podl.bmp is missing,
            // Image.FromFile throws here.
            look.Image = Image.FromFile(Application.StartupPath + "/podl.bmp");
            look.ImageAlign = ContentAlignment.MiddleLeft;

            look.Visible = true;
            look.Parent = plate2;
            look.BringToFront();

            //открываем проект
            //----------------//

            if (File.Exists(Application.StartupPath + "\\FileInf.log"))
            {
                // FileInf.log is expected to hold two lines: the project file name first and its
                // folder second.
                string[] InOut = File.ReadAllLines(Application.StartupPath + "\\FileInf.log");

                // Only a file with exactly two lines is used. Any other length falls back to a new
                // project, just as a missing file does.
                if (InOut.Length == 2)
                {
                    // The stored project opens only if it still exists at folder + "\" + name. It
                    // opens in observe mode and counts as saved.
                    if (File.Exists(InOut[1] + "\\" + InOut[0]))
                    {

                        // OpenProject joins path and name directly, so the folder is passed with a
                        // trailing backslash.
                        OpenProject(InOut[0], InOut[1] + "\\");
                        Program.ProjectPath = InOut[1];
                        Program.ProjectNAME = InOut[0];
                        saved = true;
                        tableLayoutPanel1.Enabled = true;
                        SET_BEHOLD(true);
                        this.Text = "NORTENO-Monitor - " + InOut[0];
                    }
                    else
                    {
                        // Fallback state: a new project named NewProject.cnd in the Projects
                        // folder, in edit mode. FileInf.log is rewritten to point at it.
                        Program.ProjectPath = Application.StartupPath + "\\Projects";
                        Program.ProjectNAME = "NewProject.cnd";
                        this.Text = "NORTENO-Monitor - " + "NewProject.cnd";
                        // File.Delete before AppendAllLines means the log ends up holding just
                        // these two lines instead of growing.
                        File.Delete(Application.StartupPath + "\\FileInf.log");
                        string[] inout = new string[] { Program.ProjectNAME, Program.ProjectPath };
                        File.AppendAllLines(Application.StartupPath + "\\FileInf.log", inout);
                        saved = false;
                        tableLayoutPanel1.Enabled = true;
                        SET_BEHOLD(false);
                    }
                }
                else
                {
                    Program.ProjectPath = Application.StartupPath + "\\Projects";
                    Program.ProjectNAME = "NewProject.cnd";
                    this.Text = "NORTENO-Monitor - " + "NewProject.cnd";
                    File.Delete(Application.StartupPath + "\\FileInf.log");
                    string[] inout = new string[] { Program.ProjectNAME, Program.ProjectPath };
                    File.AppendAllLines(Application.StartupPath + "\\FileInf.log", inout);
                    saved = false;
                    tableLayoutPanel1.Enabled = true;
                    SET_BEHOLD(false);
                }

            }
            else
            {
                Program.ProjectPath = Application.StartupPath + "\\Projects";
                Program.ProjectNAME = "NewProject.cnd";
                this.Text = "NORTENO-Monitor - " + "NewProject.cnd";
                File.Delete(Application.StartupPath + "\\FileInf.log");
                string[] inout = new string[] { Program.ProjectNAME, Program.ProjectPath };
                File.AppendAllLines(Application.StartupPath + "\\FileInf.log", inout);
                saved = false;
                tableLayoutPanel1.Enabled = true;
                SET_BEHOLD(false);
            }
           //----------------//

            L.Parent = plate1;
            L.Location = new Point(100, 300);
            L.AutoSize = true;
            L.Text = "";
        }

        /// <summary>
        /// Paints the plan: the background picture at (0, 0), then for each bind with draw_fl set,
        /// a black line between the centres of its two handles. Each centre is Location plus half
        /// the size, plus the plate's scroll offset. For example, a 10×10 handle at (40, 60) with
        /// no scrolling gives the point (45, 65).
        /// </summary>
        void P_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            
            if (BACK_IMAGE != "null") e.Graphics.DrawImage(I, 0, 0);

            for (int i = 0; i < BindList.Count; i++)
            {
                if (BindList[i].draw_fl)
                e.Graphics.DrawLine(Pens.Black, BindList[i].INcontrol.Location.X + BindList[i].INcontrol.Width / 2 + plate1.HorizontalScroll.Value, BindList[i].INcontrol.Location.Y + BindList[i].INcontrol.Height / 2 + plate1.VerticalScroll.Value, BindList[i].OUTcontrol.Location.X + BindList[i].OUTcontrol.Width / 2 + plate1.HorizontalScroll.Value, BindList[i].OUTcontrol.Location.Y + BindList[i].OUTcontrol.Height / 2 + plate1.VerticalScroll.Value);
            }

        }

        //создаём новые инструменты
        //-------------------------//
        void Global_Monitor_MouseClick(object sender, MouseEventArgs e)
        {
            // Creates a tool when an item in the tool strip is clicked. The new ID is one more
            // than the largest tool ID or device IP. For example, tools 2 and 5 with device 3 give
            // 6, and an empty project gives 1. Because tools and devices share IDs, a bind's IP_in
            // and IP_out find one owner each.
            saved = false;
            //сгенерировать ID
            //---------------//
            int ID = 0;
            if (ToolList.Count == 0 && Devices.Count==0)
            {
                ID = 1;
            }
            else
            {
                for (int i = 0; i < ToolList.Count; i++)
                {
                    if (ToolList[i].ID > ID) { ID = ToolList[i].ID; }
                }
                for (int i = 0; i < Devices.Count; i++)
                {
                    if (Devices[i].IP > ID) { ID = Devices[i].IP; }
                }
                ID++;
            }
            //--------------//
            Tool_Item T = new Tool_Item(TB.TYPE, ID, plate1,"new");
            // New tools always appear at (200, 200) on the plan and are placed above the other
            // controls.
            T.C.Location = new Point(200, 200);
            T.C.Parent = plate1;
            T.C.BringToFront();
            // Moving the tool calls plugin_LocationChanged, which keeps the bind handles above
            // every block.
            T.C.LocationChanged += new EventHandler(plugin_LocationChanged);
            ToolList.Add(T);

            // Each tool output gets its own DataBind, with its source set to this tool's ID and
            // the output index i. Releasing that bind's OUT handle runs OUTcontrol_MouseUp, which
            // ties it to a tool input or snaps it back.
            for (int i = 0; i < T.outdata.Count; i++)
            {
                DataBind DT = new DataBind(plate1, T.C, T.dP_out[i], T.ID, i,Pan);
                DT.OUTcontrol.MouseUp += new MouseEventHandler(OUTcontrol_MouseUp);
                BindList.Add(DT);
            }
        }
        //-----------------//
        //события связывания объета "выход" с объектом "вход"
        //---------------------------------------------------//
        void OUTcontrol_MouseUp(object sender, MouseEventArgs e)
        {
            // Called when a bind handle is dropped. Only binds whose induc flag is set are
            // handled. For such a bind, the handle's point (Location + 3) is tested against each
            // input area of each tool. If it falls on an input that is free and that no other bind
            // uses, the bind moves to that input; otherwise it snaps back to its source. The flag
            // is cleared on every bind at the end.
            saved = false;
            bool free = true;
            for (int i = 0; i < BindList.Count; i++)
            {
                if (BindList[i].induc)
                {
                    for (int j = 0; j < ToolList.Count; j++)
                    {
                        // The test point lies 3 pixels into the handle from its top-left corner,
                        // so a handle touching an input's edge still counts as inside it.
                        int X = BindList[i].OUTcontrol.Location.X + 3;
                        int Y = BindList[i].OUTcontrol.Location.Y + 3;

                        // For a given input k, ClientRect, RectdP, dP and freeIN are all indexed
                        // by k, so these lists must have the same length for each tool.
                        for (int k = 0; k < ToolList[j].ClientRect.Count; k++)
                        {
                            // The freeIN check is indexed by the input k under the drop, and the
                            // rectangle test uses the non-short-circuit '&'. Every operand is
                            // therefore evaluated, including both array lookups.
                            if (ToolList[j].freeIN[k]
                                &
                                X > ToolList[j].C.Location.X + ToolList[j].RectdP[k].X
                                &
                                X < ToolList[j].C.Location.X + ToolList[j].RectdP[k].X + ToolList[j].ClientRect[k].Width
                                &
                                Y > ToolList[j].C.Location.Y + ToolList[j].RectdP[k].Y
                                &
                                Y < ToolList[j].C.Location.Y + ToolList[j].RectdP[k].Y + ToolList[j].ClientRect[k].Height)
                            {
                                // status turns false if some other bind (l != i) already targets
                                // input k of tool j. This keeps each input to at most one bind.
                                bool status = true;

                                for (int l = 0; l < BindList.Count; l++)
                                {
                                    if (BindList[l].IP_out == ToolList[j].ID & BindList[l].IP_out_ch == k & !(l == i))
                                        status = false;
                                }

                                if (status)
                                {
                                    // The input is marked as taken before the old target is
                                    // released. The loop below then frees whichever input the bind
                                    // pointed to before and clears its data.
                                    BindList[i].free = false;
                                    ToolList[j].freeIN[k] = false;

                                    BindList[i].OUTparent = ToolList[j].C;
                                    // The handle is placed at the input's offset dP[k] from the
                                    // tool's top-left corner. changOutParent then ties it to the
                                    // new target tool.
                                    BindList[i].OUTcontrol.Location = new Point(ToolList[j].C.Location.X + ToolList[j].dP[k].X, ToolList[j].C.Location.Y + ToolList[j].dP[k].Y);

                                    for (int l = 0; l < ToolList.Count; l++)
                                    {
                                        if (ToolList[l].ID == BindList[i].IP_out)
                                        {
                                            ToolList[l].freeIN[BindList[i].IP_out_ch] = true;
                                            // The old target is told "delete" and its input data
                                            // is cleared, so it no longer holds values from this
                                            // source.
                                            ToolList[l].set_parametr("delete");
                                            ToolList[l].indata[BindList[i].IP_out_ch] = new List<string>();
                                        }
                                    }

                                    BindList[i].IP_out = ToolList[j].ID;
                                    BindList[i].IP_out_ch = k;

                                    BindList[i].dPout = ToolList[j].dP[k];

                                    BindList[i].changOutParent(ToolList[j].C);

                                    free = false;
                                    // The new target is told "set" once the bind has been rewired
                                    // to it.
                                    ToolList[j].set_parametr("set");

                                }
                                else
                                {
                                    // When the input is already taken, the handle goes back onto
                                    // its source handle and IP_out = 0 marks the bind as
                                    // unattached.
                                    BindList[i].OUTparent = BindList[i].INparent;
                                    BindList[i].OUTcontrol.Location = BindList[i].INcontrol.Location;
                                    BindList[i].IP_out = 0;
                                    BindList[i].free = true;
                                }
                            }
                        }

                        // The handles are raised after each tool is tested, so they stay above
                        // every block on the plan.
                        BindList[i].INcontrol.BringToFront();
                        BindList[i].OUTcontrol.BringToFront();

                    }
                    // free stays true when the drop hit no input at all. The bind's previous
                    // target input is released and the handle returns to its source.
                    if (free)
                    {
                        for (int j = 0; j < ToolList.Count; j++)
                        {
                            if (BindList[i].IP_out == ToolList[j].ID)
                            {
                                ToolList[j].freeIN[BindList[i].IP_out_ch] = true;
                                ToolList[j].indata[BindList[i].IP_out_ch] = new List<string>();
                                ToolList[j].set_parametr("delete");
                            }
                        }
                        BindList[i].free = true;
                        BindList[i].OUTparent = BindList[i].INparent;
                        BindList[i].OUTcontrol.Location = BindList[i].INcontrol.Location;
                        BindList[i].IP_out = 0;
                    }
                }
                BindList[i].induc = false;
            }
        }
        //---------------------------------------------------//
        //событие перемещения инструментов
        //--------------------------------//
        void plugin_LocationChanged(object sender, EventArgs e)
        {
            // Any move of a device or tool marks the project unsaved and raises all bind handles,
            // so a moved block never hides them.
            saved = false;
            for (int i = 0; i < BindList.Count; i++)
            {
                BindList[i].INcontrol.BringToFront();
                BindList[i].OUTcontrol.BringToFront();
            }
        }
        //---------------------------------//
        void Cic_Tick(object sender, EventArgs e)
        {

            // Each tick does at most one step for device cou. If start is set and the device is
            // not banned, the tick sends its requests. Once PW.parout shows a reply, the tick
            // stores the results, updates the fail count and moves cou on. After the last device,
            // Cic stops and Delay begins the pause, so three devices take at least three reply
            // waits per pass.
            if (cou < Devices.Count)
            {
                if (start)
                {
                    if(!DevPanLIST[cou].ban)
                    {
                        // The requests are split into three parallel arrays (registers,
                        // parameters, commands) with the same order as REQ, which is the order the
                        // replies are matched back in.
                        string[] req = new string[Devices[cou].REQ.Length];
                        string[] reqparametr = new string[Devices[cou].REQ.Length];
                        string[] COMAND = new string[Devices[cou].REQ.Length];
                        for (int j = 0; j < Devices[cou].REQ.Length; j++)
                        {
                            req[j] = Devices[cou].REQ[j].reqreg;
                            reqparametr[j] = Devices[cou].REQ[j].paramtr;
                            COMAND[j] = Devices[cou].REQ[j].comand;
                        }

                        // The device address is parsed from its text, so a non-numeric adr makes
                        // Int32.Parse throw here.
                        ReqNORTENO(Int32.Parse(Devices[cou].adr), req, reqparametr, COMAND);
                        start = false;
                    }
                }
                // A banned device sends nothing. The tick still waits for PW.parout before moving
                // past it.
                if (PW.parout)
                {
                    bool state = false;
                    if(!DevPanLIST[cou].ban)
                    {

                        // Replies are stored only when their count equals the number of requests.
                        // Any "nodata" reply marks the whole poll of this device as failed.
                        if (PW.regout.Length == Devices[cou].REQ.Length)
                        {
                            for (int j = 0; j < PW.regout.Length; j++)
                            {
                                Devices[cou].REQ[j].indata = PW.regout[j];
                                if (PW.regout[j] == "nodata") state = true;
                                 
                            }
                        }

                        // The panel counts failed polls in a row, and one good poll resets the
                        // count to 0.
                        if (state) { DevPanLIST[cou].cou++; } else DevPanLIST[cou].cou = 0;

                        // The device is banned on the fourth failed poll in a row (count 4 > 3)
                        // and its indicator turns gray. opt_Disposed lifts every ban.
                        if (DevPanLIST[cou].cou > 3) {
                            DevPanLIST[cou].ban = true;
                            DevPanLIST[cou].INDpicGray();
                                }
                    }
                    start = true;
                    cou++;
                }
            }
            else
            {
                // End of a pass: cou returns to 0 for the next one, and Delay takes over the
                // waiting.
                cou = 0;
                Cic.Enabled = false;
                Delay.Enabled = true;
            }

        }
        void Delay_Tick(object sender, EventArgs e)
        {
            // First tick: DelC goes 0→1. Second tick: Cic restarts and Delay stops. So the pause
            // is two Delay intervals.
            if (DelC == 1)
            {
                Cic.Enabled = true;
                DelC = 0;
                Delay.Enabled = false;
            }
            else DelC++;
        }
        /// <summary>
        /// Only requests with command "06" count. While any such request exists, Cic is turned back
        /// on within 10 ms after each pass ends, whether or not Delay has finished.
        /// </summary>
        void BeholderS_Tick(object sender, EventArgs e)
        {
            for (int i = 0; i < Devices.Count; i++)
            {
                for (int j = 0; j < Devices[i].REQ.Length; j++)
                {
                    if (Devices[i].REQ[j].comand == "06")
                    {
                        Cic.Enabled = true;
                    }

                }

            }
        }
        void ReqNORTENO(int adres, string[] reg, string[] par1, string[] Com)
        {
            // The register, parameter and command arrays go to PW in matching order, together with
            // the numeric device address.
            PW.RequestDeviceParam(reg, par1, adres, Com);

        }

        //обновление связей между объекми на панели "план"
        //------------------------------------------------//
        void BindRefresh_Tick(object sender, EventArgs e)
        {

            // When neither Cic nor Delay is running, polling is stopped. Every device output value
            // is then set to "none", so the binds and tools below receive "none" instead of old
            // readings.
            if (!Cic.Enabled & !Delay.Enabled)
            {
                for (int i = 0; i < Devices.Count; i++)
                {
                    for (int j = 0; j < Devices[i].outdata_.Length; j++)
                    {
                        for (int k = 0; k < Devices[i].outdata_[j].data.Length; k++)
                        {
                            Devices[i].outdata_[j].data[k] = "none";
                        }
                    }
                }
            }

            // The scan runs from the end of the list, so num_del ends as the lowest index of a
            // disposed tool. Only that one tool leaves ToolList in this tick; any others are found
            // on later ticks.
            int num_del = -1;

            for (int i = ToolList.Count - 1; i >= 0; i--)
            {

                // A tool whose control was disposed on the plan counts as deleted. Its binds are
                // undone before the tool itself is removed from the list.
                if (ToolList[i].C.IsDisposed)
                {
                    num_del = i;

                    //обнуление связей устройств
                    //--------------------------//
                    ToolRefresh.Enabled = false;
                    Cic.Enabled = false;
                    // Binds that target the deleted tool go back to their sources, so their own
                    // source stays usable.
                    for (int j = BindList.Count - 1; j >= 0; j--)
                    {
                        if (BindList[j].IP_out == ToolList[i].ID)
                        {
                            BindList[j].OUTparent = BindList[j].INparent;
                            BindList[j].OUTcontrol.Location = BindList[j].INcontrol.Location;
                            BindList[j].IP_out = 0;
                            BindList[j].free = true;
                        }
                    }

                    // Binds coming out of the deleted tool are removed, and the input they
                    // targeted on another tool is freed. The scan runs backwards, so RemoveAt does
                    // not shift entries still to be checked.
                    for (int j = BindList.Count - 1; j >= 0; j--)
                    {
                        if (BindList[j].IP_in == ToolList[i].ID)
                        {
                            BindList[j].INcontrol.Dispose();
                            BindList[j].OUTcontrol.Dispose();
                            for (int k = 0; k < ToolList.Count; k++)
                            {
                                if (ToolList[k].ID == BindList[j].IP_out)
                                {
                                    ToolList[k].freeIN[BindList[j].IP_out_ch] = true;
                                }
                            }
                            BindList.RemoveAt(j);
                            Pan.Invalidate();
                        }
                    }
                    if (DR.stateST)
                    {
                        ToolRefresh.Enabled = true;
                        Cic.Enabled = true;
                    }
                    //---------------------------//
                }
            }


            if (num_del != -1)
            {

                ToolRefresh.Enabled = false;
                Cic.Enabled = false;
                ToolList.RemoveAt(num_del);
                if (DR.stateST)
                {
                    ToolRefresh.Enabled = true;
                    Cic.Enabled = true;
                }
            }

            // Fills each bind from its source. For a device source, matched by IP and output
            // channel, the data and names are copied into new lists and ROOT is taken over. For a
            // tool source, the tool's own output list is assigned as is, so the bind and the tool
            // share it.
            for (int i = 0; i < BindList.Count; i++)
            {
                for (int j = 0; j < Devices.Count; j++)
                {
                    for (int k = 0; k < Devices[j].outdata_.Length; k++)
                    {
                        if (BindList[i].IP_in == Devices[j].IP & BindList[i].IP_in_ch == k)
                        {
                            BindList[i].data = Devices[j].outdata_[k].data.ToList();
                            BindList[i].namedata = Devices[j].outdata_[k].name_data.ToList();
                            BindList[i].ROOT = Devices[j].ROOT;

                            // A channel switched off on the device sends "close" in every
                            // position, keeping the number of values the same.
                            if (!(Devices[j].outdata_[k].ActiveCH))
                            {
                                for (int l = 0; l < BindList[i].data.Count; l++)
                                {
                                    BindList[i].data[l] = "close";
                                }
                            }


                        }

                    }
                }
                for (int j = 0; j < ToolList.Count; j++)
                {
                    for (int k = 0; k < ToolList[j].outdata.Count; k++)
                    {
                        if (BindList[i].IP_in == ToolList[j].ID & BindList[i].IP_in_ch == k)
                        {
                            BindList[i].data = ToolList[j].outdata[k];
                            BindList[i].namedata = ToolList[j].outdata_name[k];
                        }
                    }
                }
            }


            //отключение элементов
            //--------------------//

            for (int i = 0; i < DevPanLIST.Count; i++)
            {
                if (DevPanLIST[i].Disp)
                {

                    ToolRefresh.Enabled = false;
                    Cic.Enabled = false;

                    for (int j = 0; j < Devices.Count; j++)
                    {
                        if (DevPanLIST[i].ID == Devices[j].IP)
                        {

                            for (int k = BindList.Count - 1; k >= 0; k--)
                            {
                                if (BindList[k].IP_in == Devices[j].IP)
                                {

                                    for (int l = 0; l < ToolList.Count; l++)
                                    {
                                        if (ToolList[l].ID == BindList[k].IP_out)
                                        {
                                            ToolList[l].freeIN[BindList[k].IP_out_ch] = true;

                                            for (int q = 0; q < ToolList[l].indata[BindList[k].IP_out_ch].Count; q++)
                                            {
                                                ToolList[l].indata[BindList[k].IP_out_ch][q] = "Off";
                                            }

                                        }
                                    }

                                    BindList[k].INcontrol.Dispose();
                                    BindList[k].OUTcontrol.Dispose();
                                    BindList.RemoveAt(k);
                                }
                            }

                            Devices[j].plugin.Dispose();
                            // Devices and DevPanLIST lose their entries in the same tick, so their
                            // indexes stay paired.
                            Devices.RemoveAt(j);

                        }
                    }

                    DevPanLIST[i].Dispose();
                    DevPanLIST.RemoveAt(i);
                    Pan.Invalidate();

                    // The remaining panels are stacked again from the top at y = 2 + j × (Height +
                    // 2). With 30-pixel panels that gives 2, 34, 66.
                    for (int j = 0; j < DevPanLIST.Count; j++)
                    {
                        DevPanLIST[j].Location = new Point(0, 2 + j * (DevPanLIST[j].Height + 2));
                    }

                    if (DR.stateST)
                    {
                        ToolRefresh.Enabled = true;
                        Cic.Enabled = true;
                    }
                }

            }
            //--------------------//

        }
        /// <summary>
        /// For every tool input that a bind targets, the bind's data and name lists are put in the
        /// slot IP_out_ch. These lists are the same objects, not copies. ROOT is taken from the
        /// last matching bind found.
        /// </summary>
        void ToolRefresh_Tick(object sender, EventArgs e)
        {
            for (int i = 0; i < ToolList.Count; i++)
            {
                for (int j = 0; j < BindList.Count; j++)
                {
                    if (ToolList[i].ID == BindList[j].IP_out)
                    {
                        ToolList[i].indata[BindList[j].IP_out_ch] = BindList[j].data;
                        ToolList[i].indata_name[BindList[j].IP_out_ch] = BindList[j].namedata;
                        ToolList[i].ROOT = BindList[j].ROOT;
                    }
                }

            }
        }

        /// <summary>
        /// The start/stop button. Starting rebuilds the port from the saved settings, opens it (a
        /// port that does not open is said and nothing starts), locks the project menu items and
        /// starts every timer. Stopping halts polling and closes the port.
        /// </summary>
        void DRpanel4_MouseClick(object sender, EventArgs e)
        {
            if (DR.stateST)
            {

                Pan.SendToBack();
                cou = 0;
                // PW is made for the current port object, but refresh_port_ASCII then builds a new
                // Program.ActiveP and a new PW from the stored settings. The port opened below is
                // that new one.
                PW = new PortWorkMODbus(Program.ActiveP);
                refresh_port_ASCII(Program.ActiveP.PortName);

                


                try
                {
                    // The port is opened only if it is not open already. Any exception from Open
                    // goes to the catch below.
                    if (!(Program.ActiveP.IsOpen)) Program.ActiveP.Open();
                }
                catch
                {
                    // The port could not be opened, so polling does not start.
                    DR.stateST = false;
                    MessageBox.Show("Порт занят другим приложением");
                    return;
                }
    
                // The project menu items stay locked while polling runs, so the lists cannot be
                // replaced during a pass.
                создатьПроектToolStripMenuItem.Enabled = false;
                открытьПроектToolStripMenuItem.Enabled = false;
                сохранитьПроектToolStripMenuItem.Enabled = false;
                сохранитьПроектКакToolStripMenuItem.Enabled = false;
                закрытьПроектToolStripMenuItem.Enabled = false;

                for (int i = 0; i < Devices.Count; i++)
                {
                    // NewZ is set on every device when polling starts.
                    Devices[i].NewZ = true;
                }

                // start = true makes the first Cic tick send a request to device 0 at once.
                start = true;
                Cic.Enabled = true;
                BeholderS.Enabled = true;
                BindRefresh.Enabled = true;
                ToolRefresh.Enabled = true;

            }
            else
            {

                // Stopping turns off Cic, Delay and BeholderS. BindRefresh keeps running, and with
                // Cic and Delay both off it sets device outputs to "none".
                Cic.Enabled = false;
                Delay.Enabled = false;
                BeholderS.Enabled = false;

                // Program.ActiveP is closed without a check that it is open.
                Program.ActiveP.Close();

                start = false;

                создатьПроектToolStripMenuItem.Enabled = true;
                открытьПроектToolStripMenuItem.Enabled = true;
                сохранитьПроектToolStripMenuItem.Enabled = true;
                сохранитьПроектКакToolStripMenuItem.Enabled = true;
                закрытьПроектToolStripMenuItem.Enabled = true;


            }
        }
        /// <summary>
        /// Opens the device dialog in its own window without blocking. The device is created in
        /// F_Disposed when that window is disposed. AD is replaced on each click, so F_Disposed
        /// reads whichever dialog was opened last.
        /// </summary>
        void DRpanel5_MouseClick(object sender, EventArgs e)
        {
            saved = false;
            //создание устройств в форме промежутоая форма
            //--------------------------------------------//
            AD = new AddDevicer();
            Form AddFORM = new Form();
            AddFORM.Size = new System.Drawing.Size(AD.Width + 10, AD.Height + 40);
            AddFORM.StartPosition = FormStartPosition.CenterScreen;
            // The position centres the window on the primary screen: its top-left is half the
            // screen size less half the window size.
            AddFORM.Location = new Point(SystemInformation.PrimaryMonitorSize.Width / 2 - AddFORM.Size.Width / 2, SystemInformation.PrimaryMonitorSize.Height / 2 - AddFORM.Size.Height / 2);
            AD.Parent = AddFORM;
            AddFORM.Activate();
            AddFORM.Show();
            AddFORM.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            AddFORM.Disposed += new EventHandler(F_Disposed);
            //--------------------------------------------//

           
        }
        /// <summary>
        /// Runs when the device dialog's window is disposed. It goes on only if AD.OK is set. It
        /// then gives the new device the next free ID, makes its control and one bind per output,
        /// and adds a paired side panel.
        /// </summary>
        private void F_Disposed(object sender, System.EventArgs e)
        {
            if (AD.OK)
            {
                DevPanel a = new DevPanel();

                // IDs are one more than the highest device IP or tool ID, the same rule
                // Global_Monitor_MouseClick uses. Both lists empty gives 1.
                int maxID = 0;
                for (int i = 0; i < Devices.Count; i++)
                {
                    if (Devices[i].IP > maxID) maxID = Devices[i].IP;
                }
                for (int i = 0; i < ToolList.Count; i++)
                {
                    if (ToolList[i].ID > maxID) maxID = ToolList[i].ID;
                }
                maxID++;

                // num is the index of AD.TYPE in DC.s, and the last match wins. With no match num
                // stays 0, so entry 0 of DC.chN and DC.ioN sets the array sizes below.
                int num = 0;
                for (int i = 0; i < DC.s.Length; i++)
                {
                    if (DC.s[i] == AD.TYPE)
                    {
                        num = i;
                    }
                }

                // MA has DC.chN[num] entries, all true. DS has DC.ioN[num] entries, all false.
                // Both go to the DeviceSTR constructor.
                bool[] MA = new bool[DC.chN[num]];
                for (int i = 0; i < MA.Length; i++)
                {
                    MA[i] = true;
                }

                bool[] DS = new bool[DC.ioN[num]];
                for (int i = 0; i < DS.Length; i++)
                {
                    DS[i] = false;
                }

                DeviceSTR DV = new DeviceSTR(AD.TYPE, "ТРИД", AD.adr, plate1, maxID, MA, DS, "new");

                //position
                DV.plugin.Parent = plate1;
                DV.plugin.BringToFront();
                // New devices line up in a row at y = 10, each 10 pixels right of the last device
                // in the list. For example, a last device at x 10 and 120 wide puts the new one at
                // x 140.
                if (Devices.Count > 0)
                {
                    DV.plugin.Location = new Point(Devices[Devices.Count - 1].plugin.Location.X + Devices[Devices.Count - 1].plugin.Width + 10, 10);
                }
                else
                {
                    DV.plugin.Location = new Point(10, 10);
                }

                // Each output point of the device gets a bind whose source is the device IP and
                // output index i. These binds start unattached until dragged onto a tool input.
                for (int i = 0; i < DV.outdata_.Length; i++)
                {
                    DataBind DT = new DataBind(plate1, DV.plugin, DV.outdata_[i].dP, DV.IP, i,Pan);
                    DT.OUTcontrol.MouseUp += new MouseEventHandler(OUTcontrol_MouseUp);
                    BindList.Add(DT);
                }

                //устанавливаем событие "перемещения" устройства
                //----------------------------------------------//
                DV.plugin.LocationChanged += new EventHandler(plugin_LocationChanged);
                //----------------------------------------------//

                   
                if (AD.adr.Length == 1) a.label1.Text = "00" + AD.adr + ":";
                if (AD.adr.Length == 2) a.label1.Text = "0" + AD.adr + ":";
                if (AD.adr.Length == 3) a.label1.Text = AD.adr + ":";

                a.label2.Text = AD.TYPE;
                a.Parent = panel2;
                // The new panel goes below the lowest panel: max Y + Height + 2. For example,
                // panels at y 0 and 32 with height 30 put it at 64.
                int max = 0;
                if (DevPanLIST.Count != 0)
                {

                    for (int i = 0; i < DevPanLIST.Count; i++)
                    {
                        if (DevPanLIST[i].Location.Y > max) max = DevPanLIST[i].Location.Y;
                    }

                    a.Location = new Point(0, max + a.Height + 2);
                }
                else a.Location = new Point(0, 0);

                // The panel ID equals the device IP. BindRefresh_Tick uses it to find the device
                // to remove when the panel's Disp is set.
                a.ID = maxID;

                // Device and panel are added together, so Devices[i] and DevPanLIST[i] stay
                // paired.
                Devices.Add(DV);
                DevPanLIST.Add(a);



            }
            Pan.SendToBack();
            this.BringToFront();
            this.Focus();
        }
        /// <summary>
        /// GG is an index into the port names found now. Make sure the user has a Comconfig row for
        /// this port. If there is none, add one with default settings, unless the user is "none".
        /// Then store the port as the user's lastcom and rebuild the serial port from the stored
        /// settings.
        /// </summary>
        private void SET_PORT(int GG)
        {
            DB.Open();
            string[] com = SerialPort.GetPortNames();


            // com[GG] throws if GG is outside the list, as with the -1 the constructor keeps when
            // no port matched. The constructor calls this method only after a match.
            comname = com[GG];

            string cs = "SELECT com FROM Comconfig WHERE name = ? AND com = ?";
            OleDbCommand cm = new OleDbCommand(cs, DB);
            cm.Parameters.AddWithValue("@name", Program.ActiveUser);
            cm.Parameters.AddWithValue("@com", comname);
            OleDbDataReader dataReader = cm.ExecuteReader();
            bool status = true;
            while (dataReader.Read())
            {
                status = false;
            }
            // The user "none" never gets a row of its own; its settings are only read.
            if (Program.ActiveUser == "none") status = false;
            if (status)
            {
                cs = "INSERT INTO Comconfig (name, com) VALUES (?, ?)";
                OleDbDataAdapter sql = new OleDbDataAdapter();
                sql.InsertCommand = new OleDbCommand();
                sql.InsertCommand.Connection = DB;
                sql.InsertCommand.CommandText = cs;
                sql.InsertCommand.Parameters.AddWithValue("@name", Program.ActiveUser);
                sql.InsertCommand.Parameters.AddWithValue("@com", comname);
                sql.InsertCommand.ExecuteNonQuery();

                // Default settings are codes that refresh_port_ASCII reads: V 3 → 9600 baud,
                // parity 0 → None, stopbit 0 → One. bit_ 4 is not in the table, so data bits stay
                // 8.
                cs = "UPDATE Comconfig SET V = 3, parity = 0, bit_ = 4, stopbit = 0, protocol = 0 WHERE name = ? AND com = ?";
                sql.InsertCommand.Connection = DB;
                sql.InsertCommand.CommandText = cs;
                // OleDb parameters are bound by position, not by name. Parameters are cleared
                // before reuse, and they must be added in the order of the ? marks.
                sql.InsertCommand.Parameters.Clear();
                sql.InsertCommand.Parameters.AddWithValue("@name", Program.ActiveUser);
                sql.InsertCommand.Parameters.AddWithValue("@com", comname);
                sql.InsertCommand.ExecuteNonQuery();
            }
            
            cs = "UPDATE login SET lastcom = ? WHERE name = ?";
            OleDbDataAdapter sql2 = new OleDbDataAdapter();
            sql2.InsertCommand = new OleDbCommand();
            sql2.InsertCommand.Connection = DB;
            sql2.InsertCommand.CommandText = cs;
            // lastcom is added before name because the SET placeholder comes before the WHERE
            // placeholder.
            sql2.InsertCommand.Parameters.AddWithValue("@lastcom", comname);
            sql2.InsertCommand.Parameters.AddWithValue("@name", Program.ActiveUser);
            sql2.InsertCommand.ExecuteNonQuery();

            Program.ActivePort = comname;
            sql2.Dispose();
            dataReader.Close();
            cm.Dispose();
            dataReader.Dispose();
            // DB closes before refresh_port_ASCII, which opens it again itself.
            DB.Close();
            refresh_port_ASCII(com[GG]);
            DR.label1.Text = "Порт: " + Program.ActivePort;
        }
        /// <summary>
        /// Shows the port settings dialog filled with the stored settings for the user and comname,
        /// and blocks until it closes. Its Disposed handler, opt_Disposed, applies the result.
        /// </summary>
        private void SET_PORT_OPTIONS()
        {

            Form optF = new Form();
            NorteNo.Components.init_comp.PortOpt portOP = new NorteNo.Components.init_comp.PortOpt();
            Program.Dev.Clear();


            portOP.Disposed += new EventHandler(opt_Disposed);

            //подгружаем конфигурации COM ПОРТА для данного пользователя
            //----------------------------------------------------------//
            DB.Open();
            
            string cs = "SELECT V, parity, bit_, stopbit, protocol FROM comconfig WHERE name = ? AND com = ?";
            OleDbCommand cm = new OleDbCommand(cs, DB);
            cm.Parameters.AddWithValue("@name", Program.ActiveUser);
            cm.Parameters.AddWithValue("@com", comname);
            OleDbDataReader dataReader = cm.ExecuteReader();
            // If no row matches, all five bytes stay 0 and the dialog shows the first choice for
            // each setting.
            byte[] bytes = new byte[5];
            while (dataReader.Read())
            {
                bytes[0] = dataReader.GetByte(0);
                bytes[1] = dataReader.GetByte(1);
                bytes[2] = dataReader.GetByte(2);
                bytes[3] = dataReader.GetByte(3);
                bytes[4] = dataReader.GetByte(4);
            }
            DB.Close();
            //----------------------------------------------------------//

            portOP.set(bytes);

            optF.Size = new System.Drawing.Size(portOP.Width + 20, portOP.Height + 30);
            optF.StartPosition = FormStartPosition.CenterScreen;
            optF.Location = new Point(SystemInformation.PrimaryMonitorSize.Width / 2 - optF.Size.Width / 2, SystemInformation.PrimaryMonitorSize.Height / 2 - optF.Size.Height / 2);
            portOP.Parent = optF;
            // ShowDialog blocks here, so the constructor goes on only after the dialog closes and
            // opt_Disposed has run.
            optF.ShowDialog();


        }
        /// <summary>
        /// Applies new port settings. If the chosen port is still present, SET_PORT rebuilds it.
        /// Every device ban is lifted and its indicator turns green, every device gets NewZ, and
        /// Delay takes the current Program.speedZ.
        /// </summary>
        private void opt_Disposed(object sender, System.EventArgs e)
        {

            saved = false;

            Program.Dev.Clear();


            // SET_PORT runs only if Program.ActivePort still names a port that is present now;
            // otherwise the old port object stays.
            string[] com = SerialPort.GetPortNames();
            for (int i = 0; i < com.Length; i++)
            {

                if (com[i] == Program.ActivePort)
                {
                    SET_PORT(i);
                }

            }

            for (int i = 0; i < DevPanLIST.Count; i++)
            {
                DevPanLIST[i].ban = false;
                DevPanLIST[i].INDpicGreen();
            }

            for (int i = 0; i < Devices.Count; i++)
            {

                Devices[i].NewZ = true;
            }

            Delay.Interval = Program.speedZ;

        }
        /// <summary>
        /// Builds Program.ActiveP and a new PW from the five setting codes stored for the user.
        /// Codes outside each table keep the defaults given first: 9600 baud, no parity, 8 data
        /// bits, one stop bit. The row is looked up by comname, while the port is opened under
        /// portname.
        /// </summary>
        private void refresh_port_ASCII(string portname)
        {
            DB.Open();

            string cs = "SELECT V, parity, bit_, stopbit, protocol FROM comconfig WHERE name = ? AND com = ?";
            OleDbCommand cm = new OleDbCommand(cs, DB);
            cm.Parameters.AddWithValue("@name", Program.ActiveUser);
            cm.Parameters.AddWithValue("@com", comname);
            OleDbDataReader dataReader = cm.ExecuteReader();
            byte[] bytes = new byte[5];
            while (dataReader.Read())
            {
                bytes[0] = dataReader.GetByte(0);
                bytes[1] = dataReader.GetByte(1);
                bytes[2] = dataReader.GetByte(2);
                bytes[3] = dataReader.GetByte(3);
                bytes[4] = dataReader.GetByte(4);
            }

            // Baud codes 0–8 map to 1200 … 230400. For example, code 4 gives 19200 and code 9
            // keeps 9600.
            int BR = 9600;
            if (bytes[0] == 0) BR = 1200;
            if (bytes[0] == 1) BR = 2400;
            if (bytes[0] == 2) BR = 4800;
            if (bytes[0] == 3) BR = 9600;
            if (bytes[0] == 4) BR = 19200;
            if (bytes[0] == 5) BR = 38400;
            if (bytes[0] == 6) BR = 57600;
            if (bytes[0] == 7) BR = 115200;
            if (bytes[0] == 8) BR = 230400;

            // Parity codes: 0 None, 1 Space, 2 Mark, 3 Even, 4 Odd.
            Parity par = System.IO.Ports.Parity.None;
            if (bytes[1] == 0) par = System.IO.Ports.Parity.None;
            if (bytes[1] == 1) par = System.IO.Ports.Parity.Space;
            if (bytes[1] == 2) par = System.IO.Ports.Parity.Mark;
            if (bytes[1] == 3) par = System.IO.Ports.Parity.Even;
            if (bytes[1] == 4) par = System.IO.Ports.Parity.Odd;

            // Data-bit codes 0–3 give 5–8 bits, so code 2 gives 7.
            int bit = 8;
            if (bytes[2] == 0) bit = 5;
            if (bytes[2] == 1) bit = 6;
            if (bytes[2] == 2) bit = 7;
            if (bytes[2] == 3) bit = 8;

            StopBits sb = StopBits.One;
            if (bytes[3] == 0) sb = StopBits.One;
            if (bytes[3] == 1) sb = StopBits.OnePointFive;
            if (bytes[3] == 2) sb = StopBits.Two;
            // Index 3 (no stop bits) is not a setting a serial port takes, so it gives one.
            if (bytes[3] == 3) sb = StopBits.One;

            // The port object is replaced on each call, and any earlier Program.ActiveP is not
            // used after this point.
            Program.ActiveP = new SerialPort(portname, BR, par, bit, sb);

            PW = new PortWorkMODbus(Program.ActiveP);

            // Reads and writes that do not finish within 100 ms throw TimeoutException.
            Program.ActiveP.WriteTimeout = 100;
            Program.ActiveP.ReadTimeout = 100;

            DB.Close();
        }

        /// <summary>
        /// Rebuilds a project from the file at path + name, so path must end with a separator.
        /// After ClearAll, it looks for section markers line by line. Each marker is followed by a
        /// fixed number of lines, and each value is read after a key prefix of fixed length,
        /// matching what SaveProject writes. Devices and tools must come before the binds that
        /// point at them, which is the order SaveProject uses.
        /// </summary>
        private void OpenProject(string name, string path)
        {
            ClearAll();

            string[] InOut = File.ReadAllLines(path + name);

            for (int i = 0; i < InOut.Length; i++)
            {
                if (InOut[i] == "[device]")
                {
                    string nameDev = "";
                    string IDDev = "";
                    int IPDev = 0;
                    Point LocDev = new Point();
                    Point LocPan = new Point();
                    string CHdev = "";
                    string DSdev = "";
                    string NTDev = "";

                    // Character counts skipped: "type=" 5, "adress=" 7, "IP=" 3, "X=" and "Y=" 2,
                    // "PX=" and "PY=" 3. For example, "IP=12" gives 12. The numbers are parsed
                    // with Int32.Parse, which throws on anything else.
                    for (int p = 5; p < InOut[i + 1].Length; p++)
                    {
                        nameDev += InOut[i + 1][p].ToString();
                    }

                    for (int p = 7; p < InOut[i + 2].Length; p++)
                    {
                        IDDev += InOut[i + 2][p].ToString();
                    }

                    string IPS = "";
                    for (int p = 3; p < InOut[i + 3].Length; p++)
                    {
                        IPS += InOut[i + 3][p].ToString();
                    }

                    IPDev = Int32.Parse(IPS);

                    string x = "";
                    string y = "";
                    for (int p = 2; p < InOut[i + 4].Length; p++)
                    {
                        x += InOut[i + 4][p].ToString();
                    }
                    for (int p = 2; p < InOut[i + 5].Length; p++)
                    {
                        y += InOut[i + 5][p].ToString();
                    }


                    LocDev = new Point(Int32.Parse(x), Int32.Parse(y));

                    x = "";
                    y = "";
                    for (int p = 3; p < InOut[i + 6].Length; p++)
                    {
                        x += InOut[i + 6][p].ToString();
                    }

                    for (int p = 3; p < InOut[i + 7].Length; p++)
                    {
                        y += InOut[i + 7][p].ToString();
                    }

                    LocPan = new Point(Int32.Parse(x), Int32.Parse(y));


                    // "channel=" is 8 characters. Each later character is one channel, where '0'
                    // means off and any other character means on. For example, "channel=101" gives
                    // on, off, on.
                    for (int p = 8; p < InOut[i + 8].Length; p++)
                    {
                        CHdev += InOut[i + 8][p].ToString();
                    }

                    bool[] CH = new bool[CHdev.Length];

                    for (int p = 0; p < CH.Length; p++)
                    {
                        if (CHdev[p].ToString() == "0") CH[p] = false; else CH[p] = true;
                    }

                    // "io=" is 3 characters. The flags follow the same 0/1 rule as the channel
                    // flags.
                    for (int p = 3; p < InOut[i + 9].Length; p++)
                    {
                        DSdev += InOut[i + 9][p].ToString();
                    }

                    bool[] DS = new bool[DSdev.Length];

                    for (int p = 0; p < DS.Length; p++)
                    {
                        if (DSdev[p].ToString() == "0") DS[p] = false; else DS[p] = true;
                    }

                    // "options=" is 8 characters. The text after it goes to DeviceSTR, and from
                    // its third character onward it becomes the panel's type label.
                    for (int p = 8; p < InOut[i + 10].Length; p++)
                    {
                        NTDev += InOut[i + 10][p].ToString();
                    }
                    NorteNo.Components.AllComp.DevPanel a = new NorteNo.Components.AllComp.DevPanel();

                    DeviceSTR DV = new DeviceSTR("", nameDev, IDDev, plate1, IPDev, CH, DS, NTDev);

                    //position
                    DV.plugin.Parent = plate1;
                    DV.plugin.BringToFront();
                    DV.plugin.Location = LocDev;
                    
                    //устанавливаем событие "перемещения" устройства
                    DV.plugin.LocationChanged += new EventHandler(plugin_LocationChanged);

                    // Three-digit zero padding for the address label, the same as in F_Disposed.
                    if (IDDev.Length == 1) a.label1.Text = "00" + IDDev + ":";
                    if (IDDev.Length == 2) a.label1.Text = "0" + IDDev + ":";
                    if (IDDev.Length == 3) a.label1.Text = IDDev + ":";

                    string TY = "";
                    for (int p = 2; p < NTDev.Length; p++)
                    {
                        TY += NTDev[p].ToString();
                    }
                    a.label2.Text = TY;
                    a.Parent = panel2;
                    // The panel goes back to its saved place instead of being stacked again.
                    a.Location = LocPan;


                    // The panel ID is the device IP, which links them again for removal.
                    a.ID = IPDev;

                    // Device and panel are added together, which keeps the lists paired.
                    Devices.Add(DV);
                    DevPanLIST.Add(a);

                }
                // Tool section: "type=" 5, "ID=" 3, "free=" 5, "X=" and "Y=" 2, "settings=" 9
                // characters skipped. No binds are made here; a tool's outgoing binds come only
                // from [bind] sections.
                if (InOut[i] == "[tool]")
                {
                    string nameTool = "";
                    string title = "";
                    List<bool> free = new List<bool>();
                    int ID = 0;
                    Point LocC = new Point();
                    string IPS = "";
                    for (int p = 5; p < InOut[i + 1].Length; p++)
                    {
                        nameTool += InOut[i + 1][p].ToString();
                    }

                    for (int p = 3; p < InOut[i + 2].Length; p++)
                    {
                        IPS += InOut[i + 2][p].ToString();
                    }

                    ID = Int32.Parse(IPS);

                    for (int p = 5; p < InOut[i + 3].Length; p++)
                    {
                        // One flag per input: '1' means the input is free and any other character
                        // means it is taken.
                        if (InOut[i + 3][p].ToString() == "1") free.Add(true); else free.Add(false);
                    }

                    string x = "";
                    string y = "";
                    for (int p = 2; p < InOut[i + 4].Length; p++)
                    {
                        x += InOut[i + 4][p].ToString();
                    }
                    for (int p = 2; p < InOut[i + 5].Length; p++)
                    {
                        y += InOut[i + 5][p].ToString();
                    }

                    LocC = new Point(Int32.Parse(x), Int32.Parse(y));

                    for (int p = 9; p < InOut[i + 6].Length; p++)
                    {
                        title += InOut[i + 6][p].ToString();
                    }

                    // The tool is built with ID 0, and its saved ID and input flags are set
                    // afterwards. This keeps the numbers that saved binds refer to.
                    Tool_Item T = new Tool_Item(nameTool, 0, plate1,title);

                    //position
                    T.C.Location = LocC;
                    T.C.Parent = plate1;
                    T.C.BringToFront();
                    T.ID = ID;
                    T.freeIN = free;

                    T.C.LocationChanged += new EventHandler(plugin_LocationChanged);
                    ToolList.Add(T);

                }

                // Bind section: "IP_in=" 6, "IP_in_ch=" 9, "IP_out=" 7, "IP_out_ch=" 10 characters
                // skipped. The free line is compared with "free=True", the text bool.ToString
                // gives when SaveProject writes it.
                if (InOut[i] == "[bind]")
                {

                    int ip_in = 0;
                    int in_in = 0;
                    int ip_out = 0;
                    int in_out = 0;
                    bool ST = false;

                    string IPS = "";

                    for (int k = 6; k < InOut[i + 1].Length; k++)
                    {
                        IPS += InOut[i + 1][k].ToString();
                    }
                    ip_in = Int32.Parse(IPS);

                    IPS = "";
                    for (int k = 9; k < InOut[i + 2].Length; k++)
                    {
                        IPS += InOut[i + 2][k].ToString();
                    }
                    in_in = Int32.Parse(IPS);
                    IPS = "";

                    for (int k = 7; k < InOut[i + 3].Length; k++)
                    {
                        IPS += InOut[i + 3][k].ToString();
                    }
                    ip_out = Int32.Parse(IPS);
                    IPS = "";
                    for (int k = 10; k < InOut[i + 4].Length; k++)
                    {
                        IPS += InOut[i + 4][k].ToString();
                    }
                    in_out = Int32.Parse(IPS);

                    if (InOut[i + 5] == "free=True") ST = true;


                    // k1 is the device whose IP is the source, k2 the tool whose ID is the source,
                    // and k3 the tool whose ID is the target. A target of 0 or an unknown target
                    // leaves k3 at -1, so the handle stays on its source.
                    int k1 = -1;
                    for (int k = 0; k < Devices.Count; k++)
                    {

                        if (Devices[k].IP == ip_in) k1 = k;

                    }

                    int k2 = -1;
                    int k3 = -1;
                    for (int k = 0; k < ToolList.Count; k++)
                    {
                        if (ToolList[k].ID == ip_out) k3 = k;
                        if (ToolList[k].ID == ip_in) k2 = k;
                    }

                    if (k1 != -1)
                    {
                        // For a device source, in_in selects the device output point the handle
                        // starts from.
                        DataBind DT = new DataBind(plate1, Devices[k1].plugin, Devices[k1].outdata_[in_in].dP, ip_in, in_in, Pan);
                        DT.OUTcontrol.MouseUp += new MouseEventHandler(OUTcontrol_MouseUp);

                        DT.free = ST;

                        if (k3 != -1)
                        {
                            DT.IP_out = ip_out;
                            DT.IP_out_ch = in_out;
                            DT.dPout = ToolList[k3].dP[in_out];
                            DT.changOutParent(ToolList[k3].C);
                            // The handle goes to the target input's offset from the tool's corner,
                            // the same placement a drop gets in OUTcontrol_MouseUp.
                            DT.OUTcontrol.Location = new Point(ToolList[k3].C.Location.X + ToolList[k3].dP[in_out].X, ToolList[k3].C.Location.Y + ToolList[k3].dP[in_out].Y);
                        }

                        BindList.Add(DT);
                    }

                    // A tool can also be a bind source. Here the stored in_in indexes the tool's
                    // output points, as in_out indexes the target's input points.
                    if (k2 != -1)
                    {
                        DataBind DT = new DataBind(plate1, ToolList[k2].C, ToolList[k2].dP_out[in_in], ip_in, in_in, Pan);
                        DT.OUTcontrol.MouseUp += new MouseEventHandler(OUTcontrol_MouseUp);

                        DT.free = ST;

                        if (k3 != -1)
                        {
                            DT.IP_out = ip_out;
                            DT.IP_out_ch = in_out;
                            DT.dPout = ToolList[k3].dP[in_out];
                            DT.changOutParent(ToolList[k3].C);
                            DT.OUTcontrol.Location = new Point(ToolList[k3].C.Location.X + ToolList[k3].dP[in_out].X, ToolList[k3].C.Location.Y + ToolList[k3].dP[in_out].Y);
                        }

                        BindList.Add(DT);
                    }

                }

                // The background picture is loaded from the Images folder under the startup path,
                // where loading a picture copies it. The line "null" means no picture.
                if (InOut[i] == "[BackImage]")
                {
                    if (InOut[i + 1] != "null")
                    {
                        I = Image.FromFile(Application.StartupPath + "/Images/" + InOut[i + 1]);
                        BACK_IMAGE = InOut[i + 1];
                    }

                }

                if (InOut[i] == "[SPEEDZ]")
                {
                    // The saved speed sets Program.speedZ and the Delay interval together.
                    Program.speedZ = Int32.Parse(InOut[i + 1]);
                    Delay.Interval = Program.speedZ;
                }
            }




            // Redraws the plan so the loaded binds and picture show.
            Pan.Invalidate();
        }
        private void ClearAll()
        {

            for (int i = 0; i < DevPanLIST.Count; i++)
            {
                Devices[i].plugin.Dispose();
                DevPanLIST[i].Dispose();
            }
            Devices.Clear();
            DevPanLIST.Clear();

            for (int i = 0; i < ToolList.Count; i++)
            {
                ToolList[i].C.Dispose();
            }
            ToolList.Clear();

            for (int i = 0; i < BindList.Count; i++)
            {
                BindList[i].INcontrol.Dispose();
                BindList[i].OUTcontrol.Dispose();
            }
            BindList.Clear();
            BACK_IMAGE = "null";
            Pan.Invalidate();

        }

        //события меню ФАЙЛ
        //-----------------//
        //Сохранить проект
        //----------------//
        private void сохранитьПроектToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // saved is cleared first because SAVE_PR writes a project still named NewProject.cnd
            // only while saved is false. This way the menu command always writes.
            saved = false;
            SAVE_PR();

        }
        //----------------//
        //Открыть проект
        //--------------//
        private void открытьПроектToolStripMenuItem_Click(object sender, EventArgs e)
        {

            // out_bool turns false only on Cancel. Yes saves first, and No drops the changes and
            // goes on.
            bool out_bool = true;

            if (!saved)
            {
                DialogResult dr = MessageBox.Show("Сохранить текущий проект?", "Сохранение проекта", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (dr == System.Windows.Forms.DialogResult.Cancel)
                {
                    out_bool = false;
                }
                else
                    if (dr == System.Windows.Forms.DialogResult.Yes)
                {
                        SAVE_PR();  
                }
            }

            if (out_bool)
            {
                OpenFileDialog OP = new OpenFileDialog();
                OP.Filter = "project|*.cnd";
                OP.Title = "Открытие проекта";
                OP.InitialDirectory = Application.StartupPath + "\\Projects";
                // The dialog result is not checked, but a cancelled dialog leaves FileName empty
                // and the test below skips the load.
                OP.ShowDialog();

                if (OP.FileName != "")
                {
                    // The chosen file is split into folder and name. For example, "C:\P\a.cnd"
                    // gives folder "C:\P" and name "a.cnd", and OpenProject reads "C:\P/a.cnd",
                    // since Windows accepts either separator.
                    SET_P_N(OP.FileName, out Program.ProjectPath, out Program.ProjectNAME);

                    OpenProject(Program.ProjectNAME, Program.ProjectPath + "/");
                    string[] inout = new string[] { Program.ProjectNAME, Program.ProjectPath };
                    saved = true;
                    tableLayoutPanel1.Enabled = true;
                    this.Text = "NORTENO-Monitor - " + Program.ProjectNAME;
                    // FileInf.log is rewritten to hold just this project, so the next start opens
                    // it.
                    File.Delete(Application.StartupPath + "\\FileInf.log");
                    File.AppendAllLines(Application.StartupPath + "\\FileInf.log", inout);
                    // A project opened from the menu starts in observe mode, just as one reopened
                    // at start does.
                    SET_BEHOLD(true);
                }
            }
        }
        //-------------//
        //Закрыть проект
        //--------------//
        private void закрытьПроектToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Cancel keeps the project. Yes saves it, and No drops the changes; both then clear
            // the plan and switch to a new empty project in edit mode. Closing does not change
            // saved or FileInf.log.
            if (!saved)
            {
                DialogResult dr = MessageBox.Show("Сохранить текущий проект?", "Сохранение проекта", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (dr == System.Windows.Forms.DialogResult.Cancel)
                {
                    return;
                }
                else
                    if (dr == System.Windows.Forms.DialogResult.Yes)
                    {
                        SAVE_PR();
                    }

                ClearAll();
                Program.ProjectNAME = "NewProject.cnd";
                Program.ProjectPath = Application.StartupPath + "\\Projects";
                this.Text = "NORTENO-Monitor - " + "NewProject.cnd";
                SET_BEHOLD(false);
                
            }
            else
            {
                ClearAll();
                Program.ProjectNAME = "NewProject.cnd";
                Program.ProjectPath = Application.StartupPath + "\\Projects";
                this.Text = "NORTENO-Monitor - " + "NewProject.cnd";
                SET_BEHOLD(false);
            }
        }
        //---------------//
        //Настройки COM порта
        //-------------------//
        private void настройкиCOMПToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the port settings dialog. It blocks until closed, and opt_Disposed then
            // applies the result.
            SET_PORT_OPTIONS();
        }
        //-------------------//
        //Сохранить проект как
        //--------------------//
        private void сохранитьПроектКакToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // SAVE_PR always asks for the file here, whatever the project's name.
            SAVE_PR(true);
        }
        //--------------------//
        //Создать проект
        //--------------//
        private void создатьПроектToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Unsaved changes are offered for saving first, and Cancel aborts.
            if (!saved)
            {
                DialogResult dr = MessageBox.Show("Сохранить текущий проект?", "Сохранение проекта", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (dr == System.Windows.Forms.DialogResult.Cancel)
                {
                    return;
                }
                else
                    if (dr == System.Windows.Forms.DialogResult.Yes)
                    {
                        SAVE_PR();
                    }

                ClearAll();
                Program.ProjectNAME = "NewProject.cnd";
                Program.ProjectPath = Application.StartupPath + "\\Projects";
                this.Text = "NORTENO-Monitor - " + "NewProject.cnd";
                saved = false;
                tableLayoutPanel1.Enabled = true;
                SET_BEHOLD(false);

            }
            else
            {
                ClearAll();
                Program.ProjectNAME = "NewProject.cnd";
                Program.ProjectPath = Application.StartupPath + "\\Projects";
                this.Text = "NORTENO-Monitor - " + "NewProject.cnd";
                saved = false;
                tableLayoutPanel1.Enabled = true;
                SET_BEHOLD(false);
            }
        }

        /// <summary>
        /// Cancel keeps the window open. With Yes, SAVE_PR may open a save dialog; if that dialog
        /// is cancelled, nothing is saved and the window still closes.
        /// </summary>
        void Global_Monitor_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            if (!saved)
            {
                DialogResult dr = MessageBox.Show("Сохранить текущий проект?", "Сохранение проекта", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (dr == System.Windows.Forms.DialogResult.Cancel)
                {
                    e.Cancel = true;
                }
                else
                    if (dr == System.Windows.Forms.DialogResult.Yes)
                {
                    SAVE_PR();
                }
            }
        }

        //-----------------//
        //события меню НАСТРОЙКИ
        private void наблюдательToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Switches to observe mode.
            SET_BEHOLD(true);

        }

        private void редактированиеToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Switches to edit mode.
            SET_BEHOLD(false);
        }

        /// <summary>
        /// YES = true is observe mode and false is edit mode. Observe mode does the following: it
        /// locks the tool strip, the binds and the add-device button; it hides the handles and
        /// lines of binds that come from devices; it hides each device panel's panel2 and puts the
        /// devices in observe state; and it shows the look picture. Edit mode undoes each of these.
        /// </summary>
        private void SET_BEHOLD(bool YES)
        {
            наблюдательToolStripMenuItem.Checked = YES;
            редактированиеToolStripMenuItem.Checked = !YES;

            plate2.Enabled = !YES;

            for (int i = 0; i < ToolList.Count; i++)
            {
                ToolList[i].BeholdState(YES);
                plate2.Enabled = !YES;
            }
            for (int i = 0; i < BindList.Count; i++)
            {
                BindList[i].locked = YES;

                // Only binds whose source control is named "device" are hidden in observe mode.
                // Binds between tools keep their handles and lines.
                if (BindList[i].INparent.Name == "device")
                {
                    BindList[i].INcontrol.Visible = !YES;
                    BindList[i].OUTcontrol.Visible = !YES;
                    BindList[i].draw_fl = !YES;
                }

            }
            // DevPanLIST[i] is read by the device index, which relies on the two lists being
            // paired.
            for (int i = 0; i < Devices.Count; i++)
            {
                Devices[i].SET_BEHOLD(YES);
                DevPanLIST[i].panel2.Visible = !YES;
            }

            Pan.Invalidate();

            DR.panel5.Enabled = !YES;

            look.Visible = YES;





        }

        #region Система работы сохранения проекта
        /// <summary>
        /// Splits a full file path at its last backslash or slash. For example "C:\P\a.cnd" gives
        /// path "C:\P" and name "a.cnd". A path with neither falls back to NewProject.cnd in
        /// Projects.
        /// </summary>
        void SET_P_N(string s, out string path, out string name)
        {
            path = "";
            name = "";
            // l starts on the last character and moves left to the last separator. Everything
            // before it becomes path, leaving the separator out, and everything after it becomes
            // name.
            int l = s.Length - 1;
            bool state = false;
            for (int i = 0; i < s.Length; i++)
            {
                // Both "\" and "/" count as separators, so paths from file dialogs and the ones
                // this class builds with "/" both split.
                if (s[i].ToString() == "\\" || s[i].ToString() == "/") state = true;
            }

            if (state)
            {
                while (l >= 0 && s[l].ToString() != "\\" && s[l].ToString() != "/")
                {
                    l--;
                }
                for (int i = 0; i < l; i++)
                {
                    path += s[i];
                }
                for (int i = l + 1; i < s.Length; i++)
                {
                    name += s[i];
                }
            }
            else
            {
                // In this fallback the path ends with a backslash, unlike a path split above.
                path = Application.StartupPath + "\\Projects\\";
                name = "NewProject.cnd";
            }

        }

        /// <summary>
        /// Writes the file that OpenProject reads, section by section, each value behind a key
        /// prefix of the length OpenProject skips.
        /// </summary>
        void SaveProject(string name, string path)
        {
            // Sections are written in the order devices, tools, binds, background, speed.
            // OpenProject resolves each bind against devices and tools already read, so binds must
            // come after them.
            List<string> F = new List<string>();
            for (int i = 0; i < Devices.Count; i++)
            {
                string CH = "", DS = "";
                // One character per output: "1" if ActiveCH is set, else "0". The io string holds
                // one character per item in info_opt, by whether its control is visible.
                for (int k = 0; k < Devices[i].outdata_.Length; k++) CH += Devices[i].outdata_[k].ActiveCH ? "1" : "0";
                for (int k = 0; k < Devices[i].info_opt.Length; k++) DS += Devices[i].info_opt[k].C.Visible ? "1" : "0";
                F.Add("[device]");
                F.Add("type=" + Devices[i].type);
                F.Add("adress=" + Devices[i].adr);
                F.Add("IP=" + Devices[i].IP);
                F.Add("X=" + Devices[i].plugin.Location.X);
                F.Add("Y=" + Devices[i].plugin.Location.Y);
                // The panel position is read by the device index, which assumes Devices and
                // DevPanLIST are paired.
                F.Add("PX=" + DevPanLIST[i].Location.X);
                F.Add("PY=" + DevPanLIST[i].Location.Y);
                F.Add("channel=" + CH);
                F.Add("io=" + DS);
                F.Add("options=" + Devices[i].options);
            }
            for (int i = 0; i < ToolList.Count; i++)
            {
                string free = "", opt;
                for (int k = 0; k < ToolList[i].freeIN.Count; k++) free += ToolList[i].freeIN[k] ? "1" : "0";
                // set_options fills opt with the tool's settings text, which is written after
                // "settings=".
                ToolList[i].set_options(out opt);
                F.Add("[tool]");
                F.Add("type=" + ToolList[i].type);
                F.Add("ID=" + ToolList[i].ID);
                F.Add("free=" + free);
                F.Add("X=" + ToolList[i].C.Location.X);
                F.Add("Y=" + ToolList[i].C.Location.Y);
                F.Add("settings=" + opt);
            }
            for (int i = 0; i < BindList.Count; i++)
            {
                F.Add("[bind]");
                F.Add("IP_in=" + BindList[i].IP_in);
                F.Add("IP_in_ch=" + BindList[i].IP_in_ch);
                F.Add("IP_out=" + BindList[i].IP_out);
                F.Add("IP_out_ch=" + BindList[i].IP_out_ch);
                // A bool is written as "True" or "False", which OpenProject compares with
                // "free=True".
                F.Add("free=" + BindList[i].free);
            }
            F.Add("[BackImage]");
            F.Add(BACK_IMAGE);
            F.Add("[SPEEDZ]");
            F.Add(Program.speedZ.ToString());
            // WriteAllLines replaces any file with the same name.
            File.WriteAllLines(path + name, F);
        }

        /// <summary>
        /// A project still named NewProject.cnd is written straight into the Projects folder
        /// without a dialog, and only when unsaved. Any other name, or saveAs, opens the save
        /// dialog.
        /// </summary>
        void SAVE_PR(bool saveAs = false)
        {
            if (Program.ProjectNAME == "NewProject.cnd" & !saveAs)
            {
                if (!saved)
                {

                    // The path gets a trailing backslash, since SaveProject joins path and name
                    // directly.
                    SaveProject(Program.ProjectNAME, Program.ProjectPath + "\\");
                    // FileInf.log is rewritten after each save, so the next start reopens this
                    // project.
                    File.Delete(Application.StartupPath + "\\FileInf.log");
                    string[] inout = new string[] { Program.ProjectNAME, Program.ProjectPath };
                    File.AppendAllLines(Application.StartupPath + "\\FileInf.log", inout);
                }

            }
            else
            {
                SaveFileDialog SV = new SaveFileDialog();
                SV.Filter = "project|*.cnd";
                SV.Title = "Сохранение проекта";
                // The dialog opens on the Projects folder with the current name filled in.
                SV.FileName = Program.ProjectNAME;
                SV.InitialDirectory = Application.StartupPath + "\\Projects";

                if (SV.ShowDialog() == DialogResult.OK)
                {
                    // The chosen file becomes the current project's folder and name, so later
                    // plain saves write to it.
                    SET_P_N(SV.FileName, out Program.ProjectPath, out Program.ProjectNAME);
                    SaveProject(Program.ProjectNAME, Program.ProjectPath + "\\");
                    File.Delete(Application.StartupPath + "\\FileInf.log");
                    string[] inout = new string[] { Program.ProjectNAME, Program.ProjectPath };
                    this.Text = "NORTENO-Monitor - " + Program.ProjectNAME;
                    File.AppendAllLines(Application.StartupPath + "\\FileInf.log", inout);
                }
                else return;

            }

            // saved becomes true once the project is written; a cancelled dialog leaves it.
            saved = true;
        }


        #endregion

        //-----------------//
        //события меню СПРАВКА
        private void выходToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, which asks about unsaved changes.
            this.Close();
        }

        private void оПрограммаToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Shows a fixed message about the program.
            MessageBox.Show("Программа: NORTENO-monitor\r\nОрганизация: Производственное объединение \"Альфа-Системы\"\r\nСайт: alfa-sistemy.example\r\n\r\nВерсия: v1.0\r\nСборка: 218\r\nПлатформа: .NET framework 4.0", "О программе");
        }
        //-----------------//
        //события меню ФОНОВЫЙ РИСУНОК
        private void загрузкаФоновогоИзображенияToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Loads a background picture. The chosen file is copied into the Images folder under its
        /// own name, replacing any file there with that name. The picture is used only if the copy
        /// is there afterwards.
        /// </summary>
        private void загрузитьToolStripMenuItem_Click(object sender, EventArgs e)
        {
            saved = false;
            OpenFileDialog OP = new OpenFileDialog();
            // Only .jpg files are offered.
            OP.Filter = "Images|*.jpg";
            OP.Title = "Загрузка фонового изображения";
            OP.ShowDialog();
            if (OP.FileName != "")
            {
                string path = "";
                string name = "";
                // Only the file name is kept. The folder part is not used.
                SET_P_N(OP.FileName, out path, out name);

                try
                {
                    // A copy failure is ignored. The picture is taken, shown from the chosen file
                    // and its name stored, only when the Images folder holds it, since on
                    // reopening it is read from there.
                    File.Copy(OP.FileName, Application.StartupPath + "\\Images\\" + name, true);

                }
                catch
                {

                }

                if (File.Exists(Application.StartupPath + "\\Images\\" + name))
                {
                    BACK_IMAGE = name;

                    I = Image.FromFile(OP.FileName);
                }
                // The plan is redrawn even when the picture was not taken.
                Pan.Invalidate();
            }
        }

        private void удалитьToolStripMenuItem_Click(object sender, EventArgs e)
        {
            BACK_IMAGE = "null";
            saved = false;
            Pan.Invalidate();
        }



    }//end class Global_Monitor
}//end namespace NorteNo
