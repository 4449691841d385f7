/*
 * Builds and drives the on-screen block for a device of type ТРИД: a panel with up to four channel
 * indicators, one device-info panel, four channel panels and the list of register requests in REQ.
 * Replies arrive in each REQ entry's indata, either as reply text or as markers such as "none",
 * "nodata", "errorCRC" or "send". A 300 ms timer (NorteNo_ConvertD_Tick) turns the replies into
 * one-decimal strings in outdata_ and info_opt, and then picks the next request list. Per-panel
 * timers copy the info_opt strings into labels by name. Clicking a channel's arrow opens an edit
 * box, and Enter there replaces REQ with a single write built by make_parametr_send; the write's
 * "send" confirmation brings back the full read list.
 */
using System;
using System.Windows.Forms;
using ObriVo.Components;
using System.Drawing;

namespace ObriVo 
{
   /// <summary>
   /// One instance per device block. The constructor must finish before any handler runs, since
   /// every handler indexes info_opt, outdata_ and inREQ as it fills them. The plugin control's
   /// Disposed event releases the timers and option panels.
   /// </summary>
   public class DeviceSTR
   {
       /// <summary>
       /// Timer for reply conversion. The ТРИД branch replaces the initializer's timer with a new
       /// one, and only that one is enabled and later disposed.
       /// </summary>
       private Timer ConvertD = new Timer();
       public int IP;
       /// <summary>
       /// Only "ТРИД" gets a panel, a request list and timers; SET_BEHOLD checks this value too.
       /// </summary>
       public string type = "";
       public string adr = "";
       public string Title = "";
       /// <summary>
       /// The device panel built in the constructor. Its Location anchors every option panel, and
       /// its Name is set to "device".
       /// </summary>
       public Control plugin;

       /// <summary>
       /// Kept as a channel-count digit, a space, then the title, for example "2 Line A". The first
       /// character sets how many outdata_ entries exist and is read again when the count is
       /// tested.
       /// </summary>
       public string options = "";

       /// <summary>
       /// Requests in use now; most paths replace the whole array. It has five entries at start and
       /// after a confirmed write, four reads after device info is parsed or a channel panel opens,
       /// and two when the info panel opens. It has one read once all replies are in or after an
       /// error, and a single write after Enter in an edit box.
       /// </summary>
       public ConstructREQ[] REQ;
       /// <summary>
       /// Template requests: 0 to 3 read registers 0000, 0010, 0040 and 0140, and 4 reads FF00.
       /// Read lists are always rebuilt from these entries. Once device info arrives, entries 0 to
       /// 3 hold the channel count in paramtr.
       /// </summary>
       private ConstructREQ[] inREQ;

       /// <summary>
       /// Per-channel values. data[k] takes the converted reply of REQ[k], so data[0] to data[3]
       /// follow the four read requests in order. dP is a point under the channel's indicator.
       /// </summary>
       public outdata[] outdata_;
       /// <summary>
       /// Option panels: index 0 is device info, and 1 to 4 are the channel panels. Each entry
       /// holds its control C, the label names namedata, the strings data shown there, a refresh
       /// timer T and the offset P.
       /// </summary>
       public Iwin[] info_opt;

       public bool Noconect = false;
       /// <summary>
       /// Set when a write reply reads "send". The next tick restores the five-request list and
       /// clears the flag.
       /// </summary>
       public bool NewZ = false;

       private  NORTENO_V P = new NORTENO_V("none");
       /// <summary>
       /// Holds the same array as the io argument, so the toggles in the click handlers also change
       /// the caller's array. Index 0 is the info panel and 1 to 4 are the channels.
       /// </summary>
       private bool[] optA;

       public string ROOT = "";
       /// <summary>
       /// The edit box from the latest arrow click. make_parametr_send reads its Text, and the
       /// KeyDown handlers clear it or remove it.
       /// </summary>
       private  TextBox TTbuffer = new TextBox();

       /// <summary>
       /// Modal channel-count dialog and its text box, used only when the options argument is
       /// "new".
       /// </summary>
       private Form F1ch;
       private TextBox TB1ch;
       

       

       /// <summary>
       /// Expects io to have at least five entries and cha at least as many entries as there are
       /// channels, since both are indexed by channel. options is either "new", which asks the user
       /// for the channel count, or a saved string whose first character is the count.
       /// </summary>
       public DeviceSTR(string TITLE, string TYPE, string adress, Control IOParent, int IP, bool[] cha, bool[] io, string options)
       {
           // ND becomes the last index in SD.s equal to TYPE, or stays 0 when none matches. It
           // chooses the info_opt size from SD.ioN below.
           DeviceCollection SD = new DeviceCollection();

            int ND = 0;

           for (int i = 0; i < SD.s.Length;i++)
           {
               if (TYPE == SD.s[i])
                   ND = i;
           }

           this.IP = IP;
           this.type = TYPE;
           this.adr = adress;
           // Address "7" with type ТРИД gives ROOT "7ТРИД".
           ROOT = adr + TYPE;
           optA = io;
           // Title must be set before the dialog opens, because the dialog handlers append it to
           // the options field.
           Title = TITLE;



           if (type == "ТРИД")
           {
               // Here options is the constructor argument, not the field; the dialog handlers
               // write the field, and this.options is read below.
               if (options == "new")
               {
                   F1ch = new Form();
                   Label L1ch = new Label();
                   TB1ch = new TextBox();
                   Button B1ch = new Button();

                   // The label asks for the number of channels. ShowDialog blocks until the form
                   // closes, and the form is disposed right after. For that reason TB1ch is read
                   // only inside the dialog's handlers, before disposal.
                   L1ch.Text = "Укажите количество каналов";
                   L1ch.Location = new System.Drawing.Point(10, 10);
                   L1ch.AutoSize = true;
                   L1ch.Parent = F1ch;

                   TB1ch.Location = new System.Drawing.Point(10, L1ch.Location.Y + L1ch.Height + 5);
                   TB1ch.Parent = F1ch;

                   B1ch.Text = "ОК";
                   B1ch.AutoSize = true;
                   B1ch.Location = new System.Drawing.Point(10, TB1ch.Location.Y + TB1ch.Height + 5);
                   B1ch.Parent = F1ch;
                   B1ch.Click += new EventHandler(B1ch_Click);

                   F1ch.Text = "";
                   F1ch.StartPosition = FormStartPosition.CenterScreen;
                   F1ch.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
                   F1ch.Size = new Size(L1ch.Width + 30, B1ch.Location.Y + B1ch.Height + 5);
                   F1ch.FormClosing += new FormClosingEventHandler(F1ch_FormClosing);

                   F1ch.ShowDialog();
                   F1ch.Dispose();

               }
               else
               {
                   this.options = options;
                   // The first character is the count, so "4 Boiler" gives four entries. A first
                   // character that is not a digit makes int.Parse throw out of the constructor.
                   outdata_ = new outdata[int.Parse( this.options[0].ToString())];
                   
               }
               

               // Read requests 0 to 3 share paramtr "000" plus the count, so with two channels
               // each asks for "0002". The conversion tick takes one four-character value per
               // channel from each reply. The FF00 request always asks for "0004".
               inREQ = new ConstructREQ[5];
               inREQ[0].reqreg = "0000";
               inREQ[0].paramtr = "000" + this.options[0].ToString();
               inREQ[0].indata = "none";
               inREQ[0].comand = "03";

               inREQ[1].reqreg = "0010";
               inREQ[1].paramtr = "000" + this.options[0].ToString();
               inREQ[1].indata = "none";
               inREQ[1].comand = "03";

               inREQ[2].reqreg = "0040";
               inREQ[2].paramtr = "000" + this.options[0].ToString();
               inREQ[2].indata = "none";
               inREQ[2].comand = "03";

               inREQ[3].reqreg = "0140";
               inREQ[3].paramtr = "000" + this.options[0].ToString();
               inREQ[3].indata = "none";
               inREQ[3].comand = "03";


               inREQ[4].reqreg = "FF00";
               inREQ[4].paramtr = "0004";
               inREQ[4].indata = "none";
               inREQ[4].comand = "03";

               // The first poll holds all five requests, so values, setpoints and device info are
               // all requested at the start.
               REQ = new ConstructREQ[5];
               REQ[0] = inREQ[0];
               REQ[1] = inREQ[1];
               REQ[2] = inREQ[2];
               REQ[3] = inREQ[3];
               REQ[4] = inREQ[4];



               // Pads the address to three digits for the caption: "7" gives "007" and "42" gives
               // "042". An empty address shows "XXX". An address longer than three characters
               // leaves adrD empty, so the caption starts with ": ".
               string adrD = "";

               if (adr.Length == 0)
                   adrD = "XXX";

               if (adr.Length == 1)
                   adrD = "00" + adr;
               if(adr.Length ==2)
                   adrD = "0" + adr;
               if (adr.Length == 3)
                   adrD = adr;
               

               // A saved options string carries the title after the count and a space, so the loop
               // starts at index 2: "2 Line A" gives "Line A". This holds only for a one-digit
               // count.
               if (options != "new")
               {
                   Title = "";
                   for (int i = 2; i < options.Length; i++)
                   {
                       Title = Title + options[i];
                   }
               }

               // With address "7" and that title, the caption reads "007: Line A".
               adrD = adrD + ": " + Title;

               // When the panel moves, P_Move moves the option panels with it.
               P = new NORTENO_V(adrD);
               P.Move += new EventHandler(P_Move);


               // Four channel indicators. The click handlers find them in the control tree by the
               // names I1 to I4.
               ind NORTENO_I1 = new ind("1:");
               NORTENO_I1.Name = "I1";

               ind NORTENO_I2 = new ind("2:");
               NORTENO_I2.Name = "I2";

               ind NORTENO_I3 = new ind("3:");
               NORTENO_I3.Name = "I3";

               ind NORTENO_I4 = new ind("4:");
               NORTENO_I4.Name = "I4";




               // The length comes from the device table. The code below fills indexes 0 to 4, so
               // the table must give at least five. Each entry first gets an empty control, so
               // later loops over every entry, such as the BringToFront loop, always have a
               // control to call.
               info_opt = new Iwin[SD.ioN[ND]];

               for (int i = 0; i < info_opt.Length; i++)
               {
                   info_opt[i].C = new Control();
               }



               ChOpt NORTENO_ch1 = new ChOpt();
               ChOpt NORTENO_ch2 = new ChOpt();
               ChOpt NORTENO_ch3 = new ChOpt();
               ChOpt NORTENO_ch4 = new ChOpt();

               // Twelve arrows, three for each channel panel, each opening an edit box for one
               // register.
               ArrowR[] Ar = new ArrowR[12];

               for (int i = 0; i < Ar.Length; i++)
               {
                   Ar[i] = new ArrowR();
               }


               for (int i = 0; i < outdata_.Length; i++)
               {
                   outdata_[0].ActiveCH = true;
               }

               // Clicking a knob flips that channel's ActiveCH. All four indicators sit in panel1
               // of the base, where the click handlers look for them.
               NORTENO_I1.knob1.MouseClick += new MouseEventHandler(NORTENO_I1_MouseClick);
               NORTENO_I1.knob1.state1();
               NORTENO_I1.Parent = P.B.panel1;

               NORTENO_I2.knob1.MouseClick += new MouseEventHandler(NORTENO_I2_MouseClick);
               NORTENO_I2.knob1.state1();
               NORTENO_I2.Parent = P.B.panel1;


               NORTENO_I3.knob1.MouseClick += new MouseEventHandler(NORTENO_I3_MouseClick);
               NORTENO_I3.knob1.state1();
               NORTENO_I3.Parent = P.B.panel1;

               NORTENO_I4.knob1.MouseClick += new MouseEventHandler(NORTENO_I4_MouseClick);
               NORTENO_I4.knob1.state1();
               NORTENO_I4.Parent = P.B.panel1;





               // Layout for four channels: panel1 is split into quarters and each indicator is
               // centred in one. With a panel1 width of 400, the centres are at 50, 150, 250 and
               // 350. Each X is the centre minus half the indicator width, minus 1.
               P.Width = NORTENO_I2.Width * 4 + 20;
               P.B.Width = NORTENO_I2.Width * 4 + 20;
               NORTENO_I1.Location = new Point(P.B.panel1.Width / 8  - NORTENO_I1.Width / 2 - 1, 6 );
               NORTENO_I2.Location = new Point(P.B.panel1.Width / 4 + P.B.panel1.Width / 8  - NORTENO_I1.Width / 2 - 1, 6 );
               NORTENO_I3.Location = new Point(2 * P.B.panel1.Width / 4 + P.B.panel1.Width / 8  - NORTENO_I1.Width / 2 - 1, 6 );
               NORTENO_I4.Location = new Point(3 * P.B.panel1.Width / 4 + P.B.panel1.Width / 8  - NORTENO_I1.Width / 2 - 1, 6 );


               // Sets each channel's state from cha and its four values to "none" until replies
               // arrive. The names mean measured value, setpoint, alarm setpoint and hysteresis,
               // in the order of read requests 0 to 3.
               for (int i = 0; i < outdata_.Length; i++)                   
               {
                   outdata_[i].ActiveCH = cha[i];
                   outdata_[i].data = new string[] { "none", "none", "none", "none" };
                   outdata_[i].name_data = new string[] { "Параметр", "Уставка", "Уставка аврийной сигнализации", "Гистерезис" };
               }
               




               // Channel panel 1 starts visible when io[1] is set, and the opt1 button on
               // indicator 1 shows the same state. The panel's parent is IOParent, not the device
               // panel, so it does not move with the device panel by itself; P_Move and the click
               // handlers place it.
               info_opt[1].C = NORTENO_ch1;
               info_opt[1].C.Visible = io[1];
               NORTENO_I1.opt1.on = io[1];
               NORTENO_I1.opt1.state1();
               NORTENO_I1.opt1.state1();
               info_opt[1].C.Parent = IOParent;
               NORTENO_I1.opt1.MouseClick += new MouseEventHandler(NORTENO_ch1_MouseClick);

               // Every 300 ms this timer copies info_opt[1].data into the labels named in
               // namedata, so data[0] goes to label4 and data[3] goes to label9.
               info_opt[1].T = new Timer();
               info_opt[1].T.Tick += new EventHandler(NORTENO_info_ch1_T_Tick);
               info_opt[1].T.Interval = 300;
               info_opt[1].namedata = new string[] { "label4", "label5", "label6", "label9" };
               info_opt[1].data = new string[] { "none", "none", "none", "none" };
               info_opt[1].T.Enabled = true;

               // The three arrows sit at X 109 on rows 27, 47 and 67, inside C.Controls[0]. That
               // control also holds the labels and the edit boxes, which open at X 46 on the same
               // row.
               Ar[0].Location = new Point(109, 27);
               Ar[0].Parent = info_opt[1].C.Controls[0];
               Ar[0].MouseClick += new MouseEventHandler(Ar0_MouseClick);

               Ar[1].Location = new Point(109, 47);
               Ar[1].Parent = info_opt[1].C.Controls[0];
               Ar[1].MouseClick += new MouseEventHandler(Ar1_MouseClick);

               Ar[2].Location = new Point(109, 67);
               Ar[2].Parent = info_opt[1].C.Controls[0];
               Ar[2].MouseClick += new MouseEventHandler(Ar2_MouseClick);


               // Channels 2 to 4 repeat the setup of channel 1, each with its own panel, indicator
               // button, timer and three arrows.
               info_opt[2].C = NORTENO_ch2;
               info_opt[2].C.Visible = io[2];
               NORTENO_I2.opt1.on = io[2];
               NORTENO_I2.opt1.state1();
               info_opt[2].C.Parent = IOParent;
               NORTENO_I2.opt1.MouseClick += new MouseEventHandler(NORTENO_ch2_MouseClick);

               info_opt[2].T = new Timer();
               info_opt[2].T.Tick += new EventHandler(NORTENO_info_ch2_T_Tick);
               info_opt[2].T.Interval = 300;
               info_opt[2].namedata = new string[] { "label4", "label5", "label6", "label9" };
               info_opt[2].data = new string[] { "none", "none", "none", "none" };
               info_opt[2].T.Enabled = true;

               Ar[3].Location = new Point(109, 27);
               Ar[3].Parent = info_opt[2].C.Controls[0];
               Ar[3].MouseClick += new MouseEventHandler(Ar3_MouseClick);

               Ar[4].Location = new Point(109, 47);
               Ar[4].Parent = info_opt[2].C.Controls[0];
               Ar[4].MouseClick += new MouseEventHandler(Ar4_MouseClick);

               Ar[5].Location = new Point(109, 67);
               Ar[5].Parent = info_opt[2].C.Controls[0];
               Ar[5].MouseClick += new MouseEventHandler(Ar5_MouseClick);


               info_opt[3].C = NORTENO_ch3;
               info_opt[3].C.Visible = io[3];
               NORTENO_I3.opt1.on = io[3];
               NORTENO_I3.opt1.state1();
               info_opt[3].C.Parent = IOParent;
               NORTENO_I3.opt1.MouseClick += new MouseEventHandler(NORTENO_ch3_MouseClick);

               info_opt[3].T = new Timer();
               info_opt[3].T.Tick += new EventHandler(NORTENO_info_ch3_T_Tick);
               info_opt[3].T.Interval = 300;
               info_opt[3].namedata = new string[] { "label4", "label5", "label6", "label9" };
               info_opt[3].data = new string[] { "none", "none", "none", "none" };
               info_opt[3].T.Enabled = true;

               Ar[6].Location = new Point(109, 27);
               Ar[6].Parent = info_opt[3].C.Controls[0];
               Ar[6].MouseClick += new MouseEventHandler(Ar6_MouseClick);

               Ar[7].Location = new Point(109, 47);
               Ar[7].Parent = info_opt[3].C.Controls[0];
               Ar[7].MouseClick += new MouseEventHandler(Ar7_MouseClick);

               Ar[8].Location = new Point(109, 67);
               Ar[8].Parent = info_opt[3].C.Controls[0];
               Ar[8].MouseClick += new MouseEventHandler(Ar8_MouseClick);


               info_opt[4].C = NORTENO_ch4;
               info_opt[4].C.Visible = io[4];
               NORTENO_I4.opt1.on = io[4];
               NORTENO_I4.opt1.state1();
               info_opt[4].C.Parent = IOParent;
               NORTENO_I4.opt1.MouseClick += new MouseEventHandler(NORTENO_ch4_MouseClick);

               info_opt[4].T = new Timer();
               info_opt[4].T.Tick += new EventHandler(NORTENO_info_ch4_T_Tick);
               info_opt[4].T.Interval = 300;
               info_opt[4].namedata = new string[] { "label4", "label5", "label6", "label9" };
               info_opt[4].data = new string[] { "none", "none", "none", "none" };
               info_opt[4].T.Enabled = true;

               Ar[9].Location = new Point(109, 27);
               Ar[9].Parent = info_opt[4].C.Controls[0];
               Ar[9].MouseClick += new MouseEventHandler(Ar9_MouseClick);

               Ar[10].Location = new Point(109, 47);
               Ar[10].Parent = info_opt[4].C.Controls[0];
               Ar[10].MouseClick += new MouseEventHandler(Ar10_MouseClick);

               Ar[11].Location = new Point(109, 67);
               Ar[11].Parent = info_opt[4].C.Controls[0];
               Ar[11].MouseClick += new MouseEventHandler(Ar11_MouseClick);


               // Device-info panel. Its labels are in C.Controls[1], which is where
               // NORTENO_info_T_Tick looks, and it shows three values from the FF00 reply. Its
               // button is opt1 on the base, not on an indicator.
               NortenoOpt TRIDinfo = new NortenoOpt();
               info_opt[0].C = TRIDinfo;
               info_opt[0].C.Visible = io[0];
               P.B.opt1.on = io[0];
               P.B.opt1.state1();
               info_opt[0].C.Parent = IOParent;
               info_opt[0].namedata = new string[] { "label4", "label5", "label6" };
               info_opt[0].data = new string[] { "none", "none", "none"};



               info_opt[0].data[1] = "none";
               info_opt[0].data[0] = "none";

               info_opt[0].T = new Timer();
               info_opt[0].T.Tick += new EventHandler(NORTENO_info_T_Tick);
               info_opt[0].T.Interval = 300;
               info_opt[0].T.Enabled = true;



               // From here on the device panel is exposed as plugin. The option-panel handlers
               // position panels from its Location.
               P.B.opt1.MouseClick += new MouseEventHandler(NORTENO_opt1_MouseClick);
               plugin = P;
               // Narrows the panel for fewer channels and sets each channel's dP to the bottom
               // edge under its indicator's centre. The dP points are computed before P.B.Width is
               // reduced, with the same quarter formula as the indicators. With a panel1 width of
               // 400, channel 2's dP.X is 100 + 50 - 1 = 149.
               if (this.options[0].ToString() == "1")
               {
                   outdata_[0].dP = new Point(P.B.panel1.Width / 8 - 1, P.B.Height - 3);
                   
                   NORTENO_I2.Visible = false;
                   NORTENO_I3.Visible = false;
                   NORTENO_I4.Visible = false;

                   P.B.Width = NORTENO_I2.Width + 40;
                   P.Width = P.B.Width;
               }


               if (this.options[0].ToString() == "2")
               {


                   outdata_[0].dP = new Point(P.B.panel1.Width / 8 - 1, P.B.Height - 3);
                   outdata_[1].dP = new Point(P.B.panel1.Width / 4 + P.B.panel1.Width / 8 - 1, P.B.Height - 3);
                   NORTENO_I3.Visible = false;
                   NORTENO_I4.Visible = false;
                   P.B.Width = NORTENO_I2.Width + 60;
                   P.Width = P.B.Width;
               }

               if (this.options[0].ToString() == "4")
               {
                   outdata_[0].dP = new Point(P.B.panel1.Width / 8 - 1, P.B.Height - 3);
                   outdata_[1].dP = new Point(P.B.panel1.Width / 4 + P.B.panel1.Width / 8 - 1, P.B.Height - 3);
                   outdata_[2].dP = new Point(2 * P.B.panel1.Width / 4 + P.B.panel1.Width / 8 - 1, P.B.Height - 3);
                   outdata_[3].dP = new Point(3 * P.B.panel1.Width / 4 + P.B.panel1.Width / 8 - 1, P.B.Height - 3);
                   P.Width = P.B.Width;
               }


               // Every option panel opens P.Width to the right of the device panel, level with its
               // top. The click handlers and P_Move add this offset to plugin.Location.
               info_opt[0].P = new Point(P.Width, 0);
               info_opt[1].P = new Point(P.Width, 0);
               info_opt[2].P = new Point(P.Width, 0);
               info_opt[3].P = new Point(P.Width, 0);
               info_opt[4].P = new Point(P.Width, 0);

               // Starts the reply conversion, which runs every 300 ms while the timer exists.
               ConvertD = new Timer();
               ConvertD.Interval = 300;
               ConvertD.Tick += new EventHandler(NorteNo_ConvertD_Tick);
               ConvertD.Enabled = true;
           }

            // These lines use plugin and info_opt, which are set only in the ТРИД branch above.
            // Bringing the panels to the front keeps them above the device panel.
            for(int i = 0; i<info_opt.Length;i++)
            {
                info_opt[i].C.BringToFront();
            }

            plugin.MouseDown += new MouseEventHandler(plugin_MouseDown);
            plugin.Disposed += new EventHandler(plugin_Disposed);
            plugin.Name = "device";


           


            
       }


       /// <summary>
       /// Releases the conversion timer, then each option panel's refresh timer and control. The
       /// panels belong to IOParent, not to plugin, so disposing plugin does not dispose them.
       /// </summary>
       void plugin_Disposed(object sender, EventArgs e)
       {
           
           ConvertD.Dispose();

           for (int i = 0; i < info_opt.Length; i++)
           {
                info_opt[i].T.Dispose ();
                info_opt[i].C.Dispose();
           }
       }

       #region OnClick

       #region I_C
       //==========================================================
       void NORTENO_I1_MouseClick(object sender, MouseEventArgs e)
       {
           // Flips channel 1's ActiveCH. Indicators I2 to I4 are hidden when the count is lower,
           // so their knobs cannot be clicked in that case.
           outdata_[0].ActiveCH = !outdata_[0].ActiveCH;
       }
       
       void NORTENO_I2_MouseClick(object sender, MouseEventArgs e)
       {
           outdata_[1].ActiveCH = !outdata_[1].ActiveCH;
       }

       void NORTENO_I3_MouseClick(object sender, MouseEventArgs e)
       {
           outdata_[2].ActiveCH = !outdata_[2].ActiveCH;
       }

       private void NORTENO_I4_MouseClick(object sender, MouseEventArgs e)
       {
           outdata_[3].ActiveCH = !outdata_[3].ActiveCH;
       }
       
       //=============================================================
       #endregion

       #region Opt_C

//--------------------------------------------
       void NORTENO_opt1_MouseClick(object sender, MouseEventArgs e)
       {
           // Removes any open edit box first, so an unfinished entry is dropped when another panel
           // opens.
           Info_enter_clear();

           // Hides every channel panel, so only the info panel can show.
           for (int i = 0; i < info_opt.Length; i++)
           {
               if (i != 0)
                   info_opt[i].C.Visible = false;
           }

           // Walks the panel's control tree by name ("Base", "panel1", "panel2", "I1" to "I4",
           // "opt1"); renaming any of these controls breaks the lookup. The other panels are
           // hidden above, so their buttons are switched off.
           for (int i = 0; i < plugin.Controls.Count; i++)
           {
               if (plugin.Controls[i].Name == "Base")
               {
                   for (int j = 0; j < plugin.Controls[i].Controls.Count; j++)
                   {
                       if (plugin.Controls[i].Controls[j].Name == "panel2")
                       {

                           for (int k = 0; k < plugin.Controls[i].Controls[j].Controls.Count; k++)
                           {
                               if (plugin.Controls[i].Controls[j].Controls[k].Name == "opt1")
                                   optA[0] = !optA[0];
                           }
                       }//panel2

                       if (plugin.Controls[i].Controls[j].Name == "panel1")
                       {
                           for (int k = 0; k < plugin.Controls[i].Controls[j].Controls.Count; k++)
                           {
                               if (plugin.Controls[i].Controls[j].Controls[k].Name == "I1")
                               {
                                   for (int h = 0; h < plugin.Controls[i].Controls[j].Controls[k].Controls.Count; h++)
                                   {
                                       if (plugin.Controls[i].Controls[j].Controls[k].Controls[h].Name == "opt1")
                                           ((opt)plugin.Controls[i].Controls[j].Controls[k].Controls[h]).on = false;
                                   }
                               }
                               if (plugin.Controls[i].Controls[j].Controls[k].Name == "I2")
                               {
                                   for (int h = 0; h < plugin.Controls[i].Controls[j].Controls[k].Controls.Count; h++)
                                   {
                                       if (plugin.Controls[i].Controls[j].Controls[k].Controls[h].Name == "opt1")
                                           ((opt)plugin.Controls[i].Controls[j].Controls[k].Controls[h]).on = false;
                                   }
                               }
                               if (plugin.Controls[i].Controls[j].Controls[k].Name == "I3")
                               {
                                   for (int h = 0; h < plugin.Controls[i].Controls[j].Controls[k].Controls.Count; h++)
                                   {
                                       if (plugin.Controls[i].Controls[j].Controls[k].Controls[h].Name == "opt1")
                                           ((opt)plugin.Controls[i].Controls[j].Controls[k].Controls[h]).on = false;
                                   }
                               }
                               if (plugin.Controls[i].Controls[j].Controls[k].Name == "I4")
                               {
                                   for (int h = 0; h < plugin.Controls[i].Controls[j].Controls[k].Controls.Count; h++)
                                   {
                                       if (plugin.Controls[i].Controls[j].Controls[k].Controls[h].Name == "opt1")
                                           ((opt)plugin.Controls[i].Controls[j].Controls[k].Controls[h]).on = false;
                                   }
                               }
                           }
                       }//pane1
                   }
               }
           }


           // Once device info has been read (data[0] is no longer "none"), this click polls
           // register 0000 and FF00 again, so the info is refreshed. Before that, REQ is left as
           // it is.
           if (info_opt[0].data[0] != "none" )
           {
               REQ = new ConstructREQ[2];
               REQ[0] = inREQ[0];
               REQ[1] = inREQ[4];
           }

               // Places the panel next to the device panel, then flips its visibility, so a second
               // click on the button closes it.
               info_opt[0].C.Location = new Point(plugin.Location.X + info_opt[0].P.X, plugin.Location.Y);
               info_opt[0].C.Visible = !info_opt[0].C.Visible;
               info_opt[0].C.BringToFront();
       }
//-----------------------------------



       //--------------------------------------------------------------------
       private void NORTENO_ch1_MouseClick(object sender, MouseEventArgs e)
       {
           // Same steps as the info button, but for channel panel 1: edit boxes are removed, the
           // other panels are hidden, and this one is toggled at the shared offset.
           Info_enter_clear();

           for (int i = 0; i < info_opt.Length; i++)
           {
               if (i != 1)
                   info_opt[i].C.Visible = false;
           }


           info_opt[1].C.Location = new Point(plugin.Location.X + info_opt[0].P.X, plugin.Location.Y);
           info_opt[1].C.Visible = !info_opt[1].C.Visible;
           info_opt[1].C.BringToFront();

           // After device info is known, polling switches to the four reads, so this channel's
           // values and setpoints are read again.
           if (info_opt[0].data[0] != "none")
           {
               REQ = new ConstructREQ[4];
               REQ[0] = inREQ[0];
               REQ[1] = inREQ[1];
               REQ[2] = inREQ[2];
               REQ[3] = inREQ[3];
           }




           // Switches the base's opt1 off, records indicator 1's toggle in optA[1], and switches
           // off the other indicators' buttons.
           for (int i = 0; i < plugin.Controls.Count; i++)
           {
               if (plugin.Controls[i].Name == "Base")
               {
                   for (int j = 0; j < plugin.Controls[i].Controls.Count; j++)
                   {
                       if (plugin.Controls[i].Controls[j].Name == "panel2")
                       {

                           for (int k = 0; k < plugin.Controls[i].Controls[j].Controls.Count; k++)
                           {
                               if (plugin.Controls[i].Controls[j].Controls[k].Name == "opt1")
                                   ((opt)plugin.Controls[i].Controls[j].Controls[k]).on = false;
                           }
                       }//panel2

                       if (plugin.Controls[i].Controls[j].Name == "panel1")
                       {
                           for (int k = 0; k < plugin.Controls[i].Controls[j].Controls.Count; k++)
                           {
                               if (plugin.Controls[i].Controls[j].Controls[k].Name == "I1")
                               {
                                   for (int h = 0; h < plugin.Controls[i].Controls[j].Controls[k].Controls.Count; h++)
                                   {
                                       if (plugin.Controls[i].Controls[j].Controls[k].Controls[h].Name == "opt1")
                                           optA[1] = !optA[1];
                                   }
                               }
                               if (plugin.Controls[i].Controls[j].Controls[k].Name == "I2")
                               {
                                   for (int h = 0; h < plugin.Controls[i].Controls[j].Controls[k].Controls.Count; h++)
                                   {
                                       if (plugin.Controls[i].Controls[j].Controls[k].Controls[h].Name == "opt1")
                                           ((opt)plugin.Controls[i].Controls[j].Controls[k].Controls[h]).on = false;
                                   }
                               }
                               if (plugin.Controls[i].Controls[j].Controls[k].Name == "I3")
                               {
                                   for (int h = 0; h < plugin.Controls[i].Controls[j].Controls[k].Controls.Count; h++)
                                   {
                                       if (plugin.Controls[i].Controls[j].Controls[k].Controls[h].Name == "opt1")
                                           ((opt)plugin.Controls[i].Controls[j].Controls[k].Controls[h]).on = false;
                                   }
                               }
                               if (plugin.Controls[i].Controls[j].Controls[k].Name == "I4")
                               {
                                   for (int h = 0; h < plugin.Controls[i].Controls[j].Controls[k].Controls.Count; h++)
                                   {
                                       if (plugin.Controls[i].Controls[j].Controls[k].Controls[h].Name == "opt1")
                                           ((opt)plugin.Controls[i].Controls[j].Controls[k].Controls[h]).on = false;
                                   }
                               }
                           }
                       }//pane1
                   }
               }
           }
       }
       //----------------------------------------------------------------
       private void NORTENO_ch2_MouseClick(object sender, MouseEventArgs e)
       {
           Info_enter_clear();

           for (int i = 0; i < info_opt.Length; i++)
           {
               if (i != 2)
                   info_opt[i].C.Visible = false;
           }

           info_opt[2].C.Location = new Point(plugin.Location.X + info_opt[0].P.X, plugin.Location.Y);
           info_opt[2].C.Visible = !info_opt[2].C.Visible;
           info_opt[2].C.BringToFront();


           if (info_opt[0].data[0] != "none")
           {
               REQ = new ConstructREQ[4];
               REQ[0] = inREQ[0];
               REQ[1] = inREQ[1];
               REQ[2] = inREQ[2];
               REQ[3] = inREQ[3];
           }



           for (int i = 0; i < plugin.Controls.Count; i++)
           {
               if (plugin.Controls[i].Name == "Base")
               {
                   for (int j = 0; j < plugin.Controls[i].Controls.Count; j++)
                   {
                       if (plugin.Controls[i].Controls[j].Name == "panel2")
                       {

                           for (int k = 0; k < plugin.Controls[i].Controls[j].Controls.Count; k++)
                           {
                               if (plugin.Controls[i].Controls[j].Controls[k].Name == "opt1")
                                   ((opt)plugin.Controls[i].Controls[j].Controls[k]).on = false;
                           }
                       }//panel2

                       if (plugin.Controls[i].Controls[j].Name == "panel1")
                       {
                           for (int k = 0; k < plugin.Controls[i].Controls[j].Controls.Count; k++)
                           {
                               if (plugin.Controls[i].Controls[j].Controls[k].Name == "I1")
                               {
                                   for (int h = 0; h < plugin.Controls[i].Controls[j].Controls[k].Controls.Count; h++)
                                   {
                                       if (plugin.Controls[i].Controls[j].Controls[k].Controls[h].Name == "opt1")
                                           ((opt)plugin.Controls[i].Controls[j].Controls[k].Controls[h]).on = false;
                                   }
                               }
                               if (plugin.Controls[i].Controls[j].Controls[k].Name == "I2")
                               {
                                   for (int h = 0; h < plugin.Controls[i].Controls[j].Controls[k].Controls.Count; h++)
                                   {
                                       if (plugin.Controls[i].Controls[j].Controls[k].Controls[h].Name == "opt1")
                                           optA[2] = !optA[2];
                                   }
                               }
                               if (plugin.Controls[i].Controls[j].Controls[k].Name == "I3")
                               {
                                   for (int h = 0; h < plugin.Controls[i].Controls[j].Controls[k].Controls.Count; h++)
                                   {
                                       if (plugin.Controls[i].Controls[j].Controls[k].Controls[h].Name == "opt1")
                                           ((opt)plugin.Controls[i].Controls[j].Controls[k].Controls[h]).on = false;
                                   }
                               }
                               if (plugin.Controls[i].Controls[j].Controls[k].Name == "I4")
                               {
                                   for (int h = 0; h < plugin.Controls[i].Controls[j].Controls[k].Controls.Count; h++)
                                   {
                                       if (plugin.Controls[i].Controls[j].Controls[k].Controls[h].Name == "opt1")
                                           ((opt)plugin.Controls[i].Controls[j].Controls[k].Controls[h]).on = false;
                                   }
                               }
                           }
                       }//pane1
                   }
               }
           }
       }
       //------------------------------------------------------------------
       private void NORTENO_ch3_MouseClick(object sender, MouseEventArgs e)
       {
           Info_enter_clear();

           for (int i = 0; i < info_opt.Length; i++)
           {
               if (i != 3)
                   info_opt[i].C.Visible = false;
           }

           info_opt[3].C.Location = new Point(plugin.Location.X + info_opt[0].P.X, plugin.Location.Y);
           info_opt[3].C.Visible = !info_opt[3].C.Visible;
           info_opt[3].C.BringToFront();

           if (info_opt[0].data[0] != "none")
           {
               REQ = new ConstructREQ[4];
               REQ[0] = inREQ[0];
               REQ[1] = inREQ[1];
               REQ[2] = inREQ[2];
               REQ[3] = inREQ[3];
           }



           for (int i = 0; i < plugin.Controls.Count; i++)
           {
               if (plugin.Controls[i].Name == "Base")
               {
                   for (int j = 0; j < plugin.Controls[i].Controls.Count; j++)
                   {
                       if (plugin.Controls[i].Controls[j].Name == "panel2")
                       {

                           for (int k = 0; k < plugin.Controls[i].Controls[j].Controls.Count; k++)
                           {
                               if (plugin.Controls[i].Controls[j].Controls[k].Name == "opt1")
                                   ((opt)plugin.Controls[i].Controls[j].Controls[k]).on = false;
                           }
                       }//panel2

                       if (plugin.Controls[i].Controls[j].Name == "panel1")
                       {
                           for (int k = 0; k < plugin.Controls[i].Controls[j].Controls.Count; k++)
                           {
                               if (plugin.Controls[i].Controls[j].Controls[k].Name == "I1")
                               {
                                   for (int h = 0; h < plugin.Controls[i].Controls[j].Controls[k].Controls.Count; h++)
                                   {
                                       if (plugin.Controls[i].Controls[j].Controls[k].Controls[h].Name == "opt1")
                                           ((opt)plugin.Controls[i].Controls[j].Controls[k].Controls[h]).on = false;
                                   }
                               }
                               if (plugin.Controls[i].Controls[j].Controls[k].Name == "I2")
                               {
                                   for (int h = 0; h < plugin.Controls[i].Controls[j].Controls[k].Controls.Count; h++)
                                   {
                                       if (plugin.Controls[i].Controls[j].Controls[k].Controls[h].Name == "opt1")
                                           ((opt)plugin.Controls[i].Controls[j].Controls[k].Controls[h]).on = false;
                                   }
                               }
                               if (plugin.Controls[i].Controls[j].Controls[k].Name == "I3")
                               {
                                   for (int h = 0; h < plugin.Controls[i].Controls[j].Controls[k].Controls.Count; h++)
                                   {
                                       if (plugin.Controls[i].Controls[j].Controls[k].Controls[h].Name == "opt1")
                                           optA[3] = !optA[3];
                                   }
                               }
                               if (plugin.Controls[i].Controls[j].Controls[k].Name == "I4")
                               {
                                   for (int h = 0; h < plugin.Controls[i].Controls[j].Controls[k].Controls.Count; h++)
                                   {
                                       if (plugin.Controls[i].Controls[j].Controls[k].Controls[h].Name == "opt1")
                                           ((opt)plugin.Controls[i].Controls[j].Controls[k].Controls[h]).on = false;
                                   }
                               }
                           }
                       }//pane1
                   }
               }
           }
       }
       //----------------------------------------------------------------
       private void NORTENO_ch4_MouseClick(object sender, MouseEventArgs e)
       {
           Info_enter_clear();

           for (int i = 0; i < info_opt.Length; i++)
           {
               if (i != 4)
                   info_opt[i].C.Visible = false;
           }

           info_opt[4].C.Location = new Point(plugin.Location.X + info_opt[0].P.X, plugin.Location.Y);
           info_opt[4].C.Visible = !info_opt[4].C.Visible;
           info_opt[4].C.BringToFront();

           if (info_opt[0].data[0] != "none")
           {
               REQ = new ConstructREQ[4];
               REQ[0] = inREQ[0];
               REQ[1] = inREQ[1];
               REQ[2] = inREQ[2];
               REQ[3] = inREQ[3];
           }


           for (int i = 0; i < plugin.Controls.Count; i++)
           {
               if (plugin.Controls[i].Name == "Base")
               {
                   for (int j = 0; j < plugin.Controls[i].Controls.Count; j++)
                   {
                       if (plugin.Controls[i].Controls[j].Name == "panel2")
                       {

                           for (int k = 0; k < plugin.Controls[i].Controls[j].Controls.Count; k++)
                           {
                               if (plugin.Controls[i].Controls[j].Controls[k].Name == "opt1")
                                   ((opt)plugin.Controls[i].Controls[j].Controls[k]).on = false;
                           }
                       }//panel2

                       if (plugin.Controls[i].Controls[j].Name == "panel1")
                       {
                           for (int k = 0; k < plugin.Controls[i].Controls[j].Controls.Count; k++)
                           {
                               if (plugin.Controls[i].Controls[j].Controls[k].Name == "I1")
                               {
                                   for (int h = 0; h < plugin.Controls[i].Controls[j].Controls[k].Controls.Count; h++)
                                   {
                                       if (plugin.Controls[i].Controls[j].Controls[k].Controls[h].Name == "opt1")
                                           ((opt)plugin.Controls[i].Controls[j].Controls[k].Controls[h]).on = false;
                                   }
                               }
                               if (plugin.Controls[i].Controls[j].Controls[k].Name == "I2")
                               {
                                   for (int h = 0; h < plugin.Controls[i].Controls[j].Controls[k].Controls.Count; h++)
                                   {
                                       if (plugin.Controls[i].Controls[j].Controls[k].Controls[h].Name == "opt1")
                                           ((opt)plugin.Controls[i].Controls[j].Controls[k].Controls[h]).on = false;
                                   }
                               }
                               if (plugin.Controls[i].Controls[j].Controls[k].Name == "I3")
                               {
                                   for (int h = 0; h < plugin.Controls[i].Controls[j].Controls[k].Controls.Count; h++)
                                   {
                                       if (plugin.Controls[i].Controls[j].Controls[k].Controls[h].Name == "opt1")
                                           ((opt)plugin.Controls[i].Controls[j].Controls[k].Controls[h]).on = false;
                                   }
                               }
                               if (plugin.Controls[i].Controls[j].Controls[k].Name == "I4")
                               {
                                   for (int h = 0; h < plugin.Controls[i].Controls[j].Controls[k].Controls.Count; h++)
                                   {
                                       if (plugin.Controls[i].Controls[j].Controls[k].Controls[h].Name == "opt1")
                                           optA[4] = !optA[4];
                                   }
                               }
                           }
                       }//pane1
                   }
               }
           }
       }
       //-------------------------------------------------------
       private void NORTENO_info_T_Tick(object sender, EventArgs e)
       {
           // For each value, finds the label in C.Controls[1] named namedata[i] and copies data[i]
           // into its Text. A value reaches the screen only if its label's name sits at the same
           // index in namedata; a missing label is skipped.
           for (int i = 0; i < info_opt[0].data.Length; i++)
           {
               
               for (int j = 0; j < info_opt[0].C.Controls[1].Controls.Count ; j++)
               {
                   if (info_opt[0].C.Controls[1].Controls[j].Name == info_opt[0].namedata[i])
                   {
                       info_opt[0].C.Controls[1].Controls[j].Text = info_opt[0].data[i];
                   }
               }
           }
       }

       //-------------------------------------------------------

       private void NORTENO_info_ch1_T_Tick(object sender, EventArgs e)
       {
           // Same copy for channel panel 1, but searching C.Controls[0].
           for (int i = 0; i < info_opt[1].data.Length; i++)
           {

               for (int j = 0; j < info_opt[1].C.Controls[0].Controls.Count; j++)
               {
                   if (info_opt[1].C.Controls[0].Controls[j].Name == info_opt[1].namedata[i])
                   {
                       info_opt[1].C.Controls[0].Controls[j].Text = info_opt[1].data[i];
                   }
               }
           }
       }

       private void NORTENO_info_ch2_T_Tick(object sender, EventArgs e)
       {
           for (int i = 0; i < info_opt[2].data.Length; i++)
           {

               for (int j = 0; j < info_opt[2].C.Controls[0].Controls.Count; j++)
               {
                   if (info_opt[2].C.Controls[0].Controls[j].Name == info_opt[2].namedata[i])
                   {
                       info_opt[2].C.Controls[0].Controls[j].Text = info_opt[2].data[i];
                   }
               }
           }
       }
       private void NORTENO_info_ch3_T_Tick(object sender, EventArgs e)
       {
           for (int i = 0; i < info_opt[3].data.Length; i++)
           {

               for (int j = 0; j < info_opt[3].C.Controls[0].Controls.Count; j++)
               {
                   if (info_opt[3].C.Controls[0].Controls[j].Name == info_opt[3].namedata[i])
                   {
                       info_opt[3].C.Controls[0].Controls[j].Text = info_opt[3].data[i];
                   }
               }
           }
       }

       private void NORTENO_info_ch4_T_Tick(object sender, EventArgs e)
       {
           for (int i = 0; i < info_opt[4].data.Length; i++)
           {

               for (int j = 0; j < info_opt[4].C.Controls[0].Controls.Count; j++)
               {
                   if (info_opt[4].C.Controls[0].Controls[j].Name == info_opt[4].namedata[i])
                   {
                       info_opt[4].C.Controls[0].Controls[j].Text = info_opt[4].data[i];
                   }
               }
           }
       }



       #region ConvertD

       /// <summary>
       /// Turns replies into display strings, then picks the next request list. The order is fixed:
       /// parse the replies, apply the channel count from device info, shrink the list once all
       /// replies are in, and last restore the full list after a confirmed write. Because of that
       /// order, a write's confirmation overrides the shrink. Any exception leaves only the
       /// register 0000 read.
       /// </summary>
       void NorteNo_ConvertD_Tick(object sender, EventArgs e)
       {
           // Set when an FF00 reply is parsed in this tick; bufOld then holds the channel count to
           // apply.
           bool FORINFO = false;
           string bufOld ="";
           try
           {
               // Loop count comes from inREQ[0].paramtr, such as "0004", up to the channels
               // outdata_ holds; info_opt has one entry more.
               for (int u = 0; u < int.Parse(inREQ[0].paramtr) & u < outdata_.Length; u++)
               {


                   // k is the position in REQ, and it also picks the value slot, so REQ[k]'s value
                   // goes to data[k]. This matches the register order only while REQ is built from
                   // inREQ in order. When REQ holds a single read, only data[0] is updated.
                   for (int k = 0; k < REQ.Length; k++)
                   {

                       // Skips the FF00 request and write requests; only the first four positions
                       // are treated as value reads.
                       if ((k < 4) & (REQ[k].reqreg != "FF00") & (REQ[k].comand != "06"))
                       {
                           string check = "";

                           // check holds indata[3] to [6], and a reply with "8301" there is not
                           // converted. A reply shorter than seven characters leaves check empty.
                           if (REQ[k].indata.Length > 6)
                               check = REQ[k].indata[3].ToString() + REQ[k].indata[4].ToString() + REQ[k].indata[5].ToString() + REQ[k].indata[6].ToString();

                           // The length test makes sure the four characters for channel u exist.
                           // For u = 1 the value sits at 11..14, so indata must be at least 15
                           // characters long.
                           if ((REQ[k].indata != "none") & (REQ[k].indata != "nodata") & (REQ[k].indata != "errorCRC") & (REQ[k].comand != "06") & (REQ[k].indata.Length > (10 + u * 4)) & (check != "8301"))
                            {
                               // Channel 3 reads indices 19 to 22, so it needs a reply of at least
                               // 23 characters.
                               string str = REQ[k].indata[7 + u * 4].ToString() + REQ[k].indata[8 + u * 4].ToString() + REQ[k].indata[9 + u * 4].ToString() + REQ[k].indata[10 + u * 4].ToString();

                               // The four hex characters are read as a signed 16-bit number:
                               // "00FA" is 250 and "FFF6" is -10. Characters that are not hex make
                               // Convert throw, and the catch below drops REQ to the single read.
                               str = Convert.ToInt16(str, 16).ToString();
                               string bufD = "";
                               // The last digit becomes one decimal place: 250 shows as "25.0", 25
                               // as "2.5", 5 as "0.5", 4660 as "466.0" and 12345 as "1234.5". A
                               // minus sign counts as a digit here, so -10 shows as "-1.0".
                               if (str.Length > 3)
                                   bufD = str.Substring(0, str.Length - 1) + "." + str[str.Length - 1];
                               if (str.Length == 1)
                               {
                                   bufD = "0." + str;
                               }
                               if (str.Length == 2)
                               {
                                   bufD = (str[0].ToString()) + "." + str[1].ToString();
                               }
                               if (str.Length == 3)
                               {
                                   bufD = (str[0].ToString()) + str[1].ToString() + "." + str[2].ToString();
                               }
                               str = bufD;
                               // The same string goes to the channel record and to its panel. The
                               // panel index is one higher because panel 0 is device info.
                               outdata_[u].data[k] = str;
                               info_opt[u + 1].data[k] = str;
                           }
                       }


                      // The FF00 reply carries device info: a model number at 7..10, a type code
                      // at 11..14, the channel count digit at 18 and a four-character field at
                      // 19..22. It needs more than 22 characters, as the reads reach index 22.
                      if (REQ[k].reqreg == "FF00")
                       {
                           if ((REQ[k].indata != "none") & (REQ[k].indata != "nodata") & (REQ[k].indata != "errorCRC") & (REQ[k].indata.Length > 22))
                           {
                               // This block runs once for each pass of u, writing the same values
                               // each time.
                               string str = "";
                               str = REQ[k].indata[7].ToString() + REQ[k].indata[8].ToString() + REQ[k].indata[9].ToString() + REQ[k].indata[10].ToString();


                               // These four characters are read as a decimal number, not hex, so
                               // "0120" shows as "120". A non-digit throws, and the catch resets
                               // REQ.
                               info_opt[0].data[0] = Convert.ToInt16(str).ToString();

                               str = REQ[k].indata[11].ToString() + REQ[k].indata[12].ToString() + REQ[k].indata[13].ToString() + REQ[k].indata[14].ToString();
                               int P;
                               P = Convert.ToInt16(str, 16);


                               // Type codes 0 to 3 map to the names shown; any other code leaves
                               // data[1] as it was.
                               switch (P)
                               {

                                   case 0:
                                       info_opt[0].data[1] = "ИСУ";
                                       break;
                                   case 1:
                                       info_opt[0].data[1] = "РТ";
                                       break;
                                   case 2:
                                       info_opt[0].data[1] = "РТП";
                                       break;
                                   case 3:
                                       info_opt[0].data[1] = "РТМ";
                                       break;
                                   default:
                                       break;

                               }

                               // Copied as raw characters, with no number conversion.
                               info_opt[0].data[2] = REQ[k].indata[19].ToString() + REQ[k].indata[20].ToString() + REQ[k].indata[21].ToString() + REQ[k].indata[22].ToString();




                               // The single character at index 18 becomes a four-character count,
                               // such as "0002", which the FORINFO block checks.
                               bufOld = "000" + REQ[k].indata[18];

                               FORINFO = true;
                           }
                       }

                       // A write request whose indata reads "send" counts as confirmed.
                       if (REQ[k].comand == "06")
                       {
                           if (REQ[k].indata == "send")
                           {
                               NewZ = true;
                           }
                       }


                   }


               }

               // Applies the count from the FF00 reply to read requests 0 to 3; the loop stops
               // before the FF00 template. "0001", "0002" and "0004" are kept, and anything else,
               // such as "0003", becomes "0001". The u loop's bound comes from inREQ[0].paramtr,
               // so this also changes how many channels the next tick converts.
               if (FORINFO)
               {

                   for (int i = 0; i < inREQ.Length - 1; i++)
                   {
                       if (bufOld != "")
                       {
                           inREQ[i].paramtr = bufOld;

                       }

                       if ((bufOld != "0001") & (bufOld != "0002") & (bufOld != "0004"))
                           inREQ[i].paramtr = "0001";

                      
                   }


                   bufOld = "";


                   // Then polls the four reads. FF00 is dropped, so device info is not read again
                   // until a later step restores it.
                   REQ = new ConstructREQ[4];
                   REQ[0] = inREQ[0];
                   REQ[1] = inREQ[1];
                   REQ[2] = inREQ[2];
                   REQ[3] = inREQ[3];

                   FORINFO = false;

               }

               // If every request after the first holds a real reply, polling falls back to the
               // register 0000 read alone. REQ[0] itself is not checked. Example: once all four
               // reads have answered, REQ becomes just the 0000 read.
               if (REQ.Length > 1)
               {
                   bool Z = true;

                   for (int i = 1; i < REQ.Length; i++)
                   {
                       if ((REQ[i].indata == "none") || (REQ[i].indata == "nodata") || (REQ[i].indata == "errorCRC"))
                       {
                           Z = false;
                       }
                   }


                   if (Z)
                   {
                       REQ = new ConstructREQ[1];
                       REQ[0] = inREQ[0];
                   }



               }

               // Runs last, so a confirmed write brings back all five requests even if the step
               // above just shrank the list. The next ticks then read the new setpoints and the
               // device info again.
               if (NewZ)
                   {
                       REQ = new ConstructREQ[5];
                       REQ[0] = inREQ[0];
                       REQ[1] = inREQ[1];
                       REQ[2] = inREQ[2];
                       REQ[3] = inREQ[3];
                       REQ[4] = inREQ[4];
                        NewZ = false;
                   }
           }
           catch
           {
               // Any failure while parsing, such as a short or non-hex reply, leaves polling on
               // the first read only.
               REQ = new ConstructREQ[1];
               REQ[0] = inREQ[0];
           }

       }
       #endregion

       #endregion

       /// <summary>
       /// Opens an edit box on row 27 of channel panel 1. Info_enter_clear runs before the new box
       /// gets its parent, so it removes older boxes but not this one. TTbuffer keeps only the
       /// newest box.
       /// </summary>
       void Ar0_MouseClick(object sender, EventArgs e)
       {
           TTbuffer = new TextBox();
           TTbuffer.Location = new Point(46, 27);
           TTbuffer.Size = new System.Drawing.Size(57, 20);

           Info_enter_clear();

           TTbuffer.Parent = info_opt[1].C.Controls[0];
           TTbuffer.Focus();
           TTbuffer.KeyDown += new KeyEventHandler(TB0_KeyDown);
           TTbuffer.BringToFront();


       }

       /// <summary>
       /// On Enter, a valid number replaces REQ with one write (command "06") to register 0010,
       /// with the four hex digits as paramtr, and the box is removed. When that request's indata
       /// reads "send", the tick sets NewZ and reading resumes. An invalid entry is cleared on the
       /// first Enter, and an Enter on empty text removes the box.
       /// </summary>
       void TB0_KeyDown(object sender, KeyEventArgs e)
       {

           if (e.KeyCode == Keys.Enter)
           {
               bool Z;
               string S;

               make_parametr_send(out Z, out S);

               if (Z)
               {
                   REQ = new ConstructREQ[1];

                   ConstructREQ bufREQ = new ConstructREQ();


                   bufREQ.reqreg = "0010";
                   bufREQ.indata = "none";
                   bufREQ.comand = "06";
                   bufREQ.paramtr = S;

                   REQ[0] = bufREQ;

                   Info_enter_clear();

               }
               else
               {
                   if (TTbuffer.Text != "")
                       TTbuffer.Text = "";
                   else
                       Info_enter_clear();
               }

           }
       }
       
       
       
       /// <summary>
       /// Same as Ar0_MouseClick, but for row 47 and register 0040.
       /// </summary>
       void Ar1_MouseClick(object sender, EventArgs e)
       {
           TTbuffer = new TextBox();
           TTbuffer.Location = new Point(46, 47);
           TTbuffer.Size = new System.Drawing.Size(57, 20);

           Info_enter_clear();

           TTbuffer.Parent = info_opt[1].C.Controls[0];
           TTbuffer.Focus();
           TTbuffer.KeyDown += new KeyEventHandler(TB1_KeyDown);
           TTbuffer.BringToFront();


       }

       void TB1_KeyDown(object sender, KeyEventArgs e)
       {
           if (e.KeyCode == Keys.Enter)
           {
               bool Z;
               string S;

               make_parametr_send(out Z, out S);

               if (Z)
               {
                   REQ = new ConstructREQ[1];

                   ConstructREQ bufREQ = new ConstructREQ();


                   // Channel 1 writes 0010, 0040 and 0140, the registers whose reads fill data[1]
                   // to data[3].
                   bufREQ.reqreg = "0040";
                   bufREQ.indata = "none";
                   bufREQ.comand = "06";
                   bufREQ.paramtr = S;

                   REQ[0] = bufREQ;
                   Info_enter_clear();
               }
               else
               {
                   if (TTbuffer.Text != "")
                       TTbuffer.Text = "";
                   else
                       Info_enter_clear();
               }

           }
       }


       /// <summary>
       /// Same as Ar0_MouseClick, but for row 67 and register 0140.
       /// </summary>
       void Ar2_MouseClick(object sender, EventArgs e)
       {
           TTbuffer = new TextBox();
           TTbuffer.Location = new Point(46, 67);
           TTbuffer.Size = new System.Drawing.Size(57, 20);

           Info_enter_clear();

           TTbuffer.Parent = info_opt[1].C.Controls[0];
           TTbuffer.Focus();
           TTbuffer.KeyDown += new KeyEventHandler(TB2_KeyDown);
           TTbuffer.BringToFront();


       }

       void TB2_KeyDown(object sender, KeyEventArgs e)
       {
           if (e.KeyCode == Keys.Enter)
           {
               bool Z;
               string S;

               make_parametr_send(out Z, out S);

               if (Z)
               {
                   REQ = new ConstructREQ[1];

                   ConstructREQ bufREQ = new ConstructREQ();


                   // Hysteresis row of channel 1.
                   bufREQ.reqreg = "0140";
                   bufREQ.indata = "none";
                   bufREQ.comand = "06";
                   bufREQ.paramtr = S;

                   REQ[0] = bufREQ;
                   Info_enter_clear();
               }
               else
               {
                   if (TTbuffer.Text != "")
                       TTbuffer.Text = "";
                   else
                       Info_enter_clear();
               }

           }
       }
       //____________________________________________________________



       void Ar3_MouseClick(object sender, EventArgs e)
       {
           TTbuffer = new TextBox();
           TTbuffer.Location = new Point(46, 27);
           TTbuffer.Size = new System.Drawing.Size(57, 20);

           Info_enter_clear();

           TTbuffer.Parent = info_opt[2].C.Controls[0];
           TTbuffer.Focus();
           TTbuffer.KeyDown += new KeyEventHandler(TB3_KeyDown);
           TTbuffer.BringToFront();


       }

       /// <summary>
       /// Channel 2 writes the registers one above channel 1's: 0011, 0041 and 0141.
       /// </summary>
       void TB3_KeyDown(object sender, KeyEventArgs e)
       {
           if (e.KeyCode == Keys.Enter)
           {
               bool Z;
               string S;

               make_parametr_send(out Z, out S);

               if (Z)
               {
                   REQ = new ConstructREQ[1];

                   ConstructREQ bufREQ = new ConstructREQ();


                   // Setpoint row of channel 2.
                   bufREQ.reqreg = "0011";
                   bufREQ.indata = "none";
                   bufREQ.comand = "06";
                   bufREQ.paramtr = S;

                   REQ[0] = bufREQ;
                   Info_enter_clear();
               }
               else
               {
                   if (TTbuffer.Text != "")
                       TTbuffer.Text = "";
                   else
                       Info_enter_clear();
               }
           }
       }



       void Ar4_MouseClick(object sender, EventArgs e)
       {
           TTbuffer = new TextBox();
           TTbuffer.Location = new Point(46, 47);
           TTbuffer.Size = new System.Drawing.Size(57, 20);

           Info_enter_clear();

           TTbuffer.Parent = info_opt[2].C.Controls[0];
           TTbuffer.Focus();
           TTbuffer.KeyDown += new KeyEventHandler(TB4_KeyDown);
           TTbuffer.BringToFront();


       }

       void TB4_KeyDown(object sender, KeyEventArgs e)
       {
           if (e.KeyCode == Keys.Enter)
           {
               bool Z;
               string S;

               make_parametr_send(out Z, out S);

               if (Z)
               {
                   REQ = new ConstructREQ[1];

                   ConstructREQ bufREQ = new ConstructREQ();


                   bufREQ.reqreg = "0041";
                   bufREQ.indata = "none";
                   bufREQ.comand = "06";
                   bufREQ.paramtr = S;

                   REQ[0] = bufREQ;
                   Info_enter_clear();
               }
               else
               {
                   if (TTbuffer.Text != "")
                       TTbuffer.Text = "";
                   else
                       Info_enter_clear();
               }
           }
       }



       void Ar5_MouseClick(object sender, EventArgs e)
       {
           TTbuffer = new TextBox();
           TTbuffer.Location = new Point(46, 67);
           TTbuffer.Size = new System.Drawing.Size(57, 20);

           Info_enter_clear();

           TTbuffer.Parent = info_opt[2].C.Controls[0];
           TTbuffer.Focus();
           TTbuffer.KeyDown += new KeyEventHandler(TB5_KeyDown);
           TTbuffer.BringToFront();


       }

       void TB5_KeyDown(object sender, KeyEventArgs e)
       {
           if (e.KeyCode == Keys.Enter)
           {
               bool Z;
               string S;

               make_parametr_send(out Z, out S);

               if (Z)
               {
                   REQ = new ConstructREQ[1];

                   ConstructREQ bufREQ = new ConstructREQ();


                   bufREQ.reqreg = "0141";
                   bufREQ.indata = "none";
                   bufREQ.comand = "06";
                   bufREQ.paramtr = S;

                   REQ[0] = bufREQ;
                   Info_enter_clear();
               }
               else
               {
                   if (TTbuffer.Text != "")
                       TTbuffer.Text = "";
                   else
                       Info_enter_clear();
               }

           }
       }
       //--------------------------------------------------------------


       void Ar6_MouseClick(object sender, EventArgs e)
       {
           TTbuffer = new TextBox();
           TTbuffer.Location = new Point(46, 27);
           TTbuffer.Size = new System.Drawing.Size(57, 20);

           Info_enter_clear();

           TTbuffer.Parent = info_opt[3].C.Controls[0];
           TTbuffer.Focus();
           TTbuffer.KeyDown += new KeyEventHandler(TB6_KeyDown);
           TTbuffer.BringToFront();


       }

       void TB6_KeyDown(object sender, KeyEventArgs e)
       {
           if (e.KeyCode == Keys.Enter)
           {
               bool Z;
               string S;

               make_parametr_send(out Z, out S);

               if (Z)
               {
                   REQ = new ConstructREQ[1];

                   ConstructREQ bufREQ = new ConstructREQ();


                   // Channel 3 writes 0012, 0042 and 0142, two above channel 1's registers.
                   bufREQ.reqreg = "0012";
                   bufREQ.indata = "none";
                   bufREQ.comand = "06";
                   bufREQ.paramtr = S;

                   REQ[0] = bufREQ;
                   Info_enter_clear();
               }
               else
               {
                   if (TTbuffer.Text != "")
                       TTbuffer.Text = "";
                   else
                       Info_enter_clear();
               }
           }
       }



       void Ar7_MouseClick(object sender, EventArgs e)
       {
           TTbuffer = new TextBox();
           TTbuffer.Location = new Point(46, 47);
           TTbuffer.Size = new System.Drawing.Size(57, 20);

           Info_enter_clear();

           TTbuffer.Parent = info_opt[3].C.Controls[0];
           TTbuffer.Focus();
           TTbuffer.KeyDown += new KeyEventHandler(TB7_KeyDown);
           TTbuffer.BringToFront();


       }

       void TB7_KeyDown(object sender, KeyEventArgs e)
       {
           if (e.KeyCode == Keys.Enter)
           {
               bool Z;
               string S;

               make_parametr_send(out Z, out S);

               if (Z)
               {
                   REQ = new ConstructREQ[1];

                   ConstructREQ bufREQ = new ConstructREQ();


                   bufREQ.reqreg = "0042";
                   bufREQ.indata = "none";
                   bufREQ.comand = "06";
                   bufREQ.paramtr = S;

                   REQ[0] = bufREQ;
                   Info_enter_clear();
               }
               else
               {
                   if (TTbuffer.Text != "")
                       TTbuffer.Text = "";
                   else
                       Info_enter_clear();
               }

           }
       }



       void Ar8_MouseClick(object sender, EventArgs e)
       {
           TTbuffer = new TextBox();
           TTbuffer.Location = new Point(46, 67);
           TTbuffer.Size = new System.Drawing.Size(57, 20);

           Info_enter_clear();

           TTbuffer.Parent = info_opt[3].C.Controls[0];
           TTbuffer.Focus();
           TTbuffer.KeyDown += new KeyEventHandler(TB8_KeyDown);
           TTbuffer.BringToFront();


       }

       void TB8_KeyDown(object sender, KeyEventArgs e)
       {
           if (e.KeyCode == Keys.Enter)
           {
               bool Z;
               string S;

               make_parametr_send(out Z, out S);

               if (Z)
               {
                   REQ = new ConstructREQ[1];

                   ConstructREQ bufREQ = new ConstructREQ();


                   bufREQ.reqreg = "0142";
                   bufREQ.indata = "none";
                   bufREQ.comand = "06";
                   bufREQ.paramtr = S;

                   REQ[0] = bufREQ;
                   Info_enter_clear();
               }
               else
               {
                   if (TTbuffer.Text != "")
                       TTbuffer.Text = "";
                   else
                       Info_enter_clear();
               }


           }
       }
       //-----------------------------------------------------------

       void Ar9_MouseClick(object sender, EventArgs e)
       {
           TTbuffer = new TextBox();
           TTbuffer.Location = new Point(46, 27);
           TTbuffer.Size = new System.Drawing.Size(57, 20);

           Info_enter_clear();

           TTbuffer.Parent = info_opt[4].C.Controls[0];
           TTbuffer.Focus();
           TTbuffer.KeyDown += new KeyEventHandler(TB9_KeyDown);
           TTbuffer.BringToFront();


       }

       void TB9_KeyDown(object sender, KeyEventArgs e)
       {
           if (e.KeyCode == Keys.Enter)
           {
               bool Z;
               string S;

               make_parametr_send(out Z, out S);

               if (Z)
               {
                   REQ = new ConstructREQ[1];

                   ConstructREQ bufREQ = new ConstructREQ();


                   // Channel 4 writes 0013, 0043 and 0143, three above channel 1's registers.
                   bufREQ.reqreg = "0013";
                   bufREQ.indata = "none";
                   bufREQ.comand = "06";
                   bufREQ.paramtr = S;

                   REQ[0] = bufREQ;

                   Info_enter_clear();
               }
               else
               {
                   if (TTbuffer.Text != "")
                       TTbuffer.Text = "";
                   else
                       Info_enter_clear();
               }

           }
       }



       void Ar10_MouseClick(object sender, EventArgs e)
       {
           TTbuffer = new TextBox();
           TTbuffer.Location = new Point(46, 47);
           TTbuffer.Size = new System.Drawing.Size(57, 20);

           Info_enter_clear();

           TTbuffer.Parent = info_opt[4].C.Controls[0];
           TTbuffer.Focus();
           TTbuffer.KeyDown += new KeyEventHandler(TB10_KeyDown);
           TTbuffer.BringToFront();


       }

       void TB10_KeyDown(object sender, KeyEventArgs e)
       {
           if (e.KeyCode == Keys.Enter)
           {
               bool Z;
               string S;

               make_parametr_send(out Z, out S);

               if (Z)
               {
                   REQ = new ConstructREQ[1];

                   ConstructREQ bufREQ = new ConstructREQ();


                   bufREQ.reqreg = "0043";
                   bufREQ.indata = "none";
                   bufREQ.comand = "06";
                   bufREQ.paramtr = S;

                   REQ[0] = bufREQ;
                   Info_enter_clear();
               }
               else
               {
                   if (TTbuffer.Text != "")
                       TTbuffer.Text = "";
                   else
                       Info_enter_clear();
               }


           }
       }



       void Ar11_MouseClick(object sender, EventArgs e)
       {
           TTbuffer = new TextBox();
           TTbuffer.Location = new Point(46, 67);
           TTbuffer.Size = new System.Drawing.Size(57, 20);

           Info_enter_clear();

           TTbuffer.Parent = info_opt[4].C.Controls[0];
           TTbuffer.Focus();
           TTbuffer.KeyDown += new KeyEventHandler(TB11_KeyDown);
           TTbuffer.BringToFront();


       }

       void TB11_KeyDown(object sender, KeyEventArgs e)
       {
           if (e.KeyCode == Keys.Enter)
           {
               bool Z;
               string S;

               make_parametr_send(out Z, out S);

               if (Z)
               {
                   REQ = new ConstructREQ[1];

                   ConstructREQ bufREQ = new ConstructREQ();


                   bufREQ.reqreg = "0143";
                   bufREQ.indata = "none";
                   bufREQ.comand = "06";
                   bufREQ.paramtr = S;

                   REQ[0] = bufREQ;

                   Info_enter_clear();
               }
               else
               {
                   if (TTbuffer.Text != "")
                       TTbuffer.Text = "";
                   else
                       Info_enter_clear();
               }


           }
       }

        //--------------------------------------------------------------------------------


       void B1ch_Click(object sender, EventArgs e)
       {
           try
           {
               // A count that does not parse falls back to one channel. The FormClosing handler
               // then decides the final value.
               outdata_ = new outdata[int.Parse(TB1ch.Text)];
               options = TB1ch.Text+ " " + Title;
           }
           catch
           {
               outdata_ = new outdata[1];
               options = "1 " + Title;
           }

           // Closing fires F1ch_FormClosing, which sets options and outdata_ again. Its result,
           // only "1", "2" or "4" plus the title, is what the constructor uses.
           F1ch.Close();
       }

       void F1ch_FormClosing(object sender, FormClosingEventArgs e)
       {
           // Only "2" and "4" are kept; any other text, including "3" or an empty box, becomes one
           // channel. Example: "4" with title "Line A" leaves options as "4 Line A".
           options = TB1ch.Text;
           if ((options != "2") & (options != "4"))
           {
               options = "1";
           }
           // The channels follow the count kept here.
           outdata_ = new outdata[int.Parse(options)];

           options = options + " " + Title;
       }

        #endregion    
    

       /// <summary>
       /// Disposes each TextBox found directly inside C.Controls[0] of each option panel, where the
       /// arrow handlers place their edit boxes. Only controls whose type name is exactly
       /// System.Windows.Forms.TextBox match.
       /// </summary>
       private void Info_enter_clear()
       {
           for (int i = 0; i < info_opt.Length; i++)
           {
               for (int j = 0; j < info_opt[i].C.Controls[0].Controls.Count; j++)
               {
                   if (info_opt[i].C.Controls[0].Controls[j].GetType().ToString() == "System.Windows.Forms.TextBox")
                   {
                       info_opt[i].C.Controls[0].Controls[j].Dispose();
                   }
               }
           }
       }

       /// <summary>
       /// Turns TTbuffer.Text into the four hex digits of a signed 16-bit value in tenths. b
       /// reports whether the text is valid and in range, and s1 is the paramtr for the write.
       /// Callers use s1 only when b is true.
       /// </summary>
       private void make_parametr_send(out bool b, out string s1)
       {

           string s = TTbuffer.Text; s1 = ""; b = true;

           bool ot = false;
           int dec = -1; // characters of s1 before the separator, -1 without one

           for (int i = 0; i < s.Length; i++)
           {
               // Keeps digits, plus a minus only as the first character. Dots and commas are
               // dropped without setting the flag, the first one marking where the decimals
               // begin, and any other character makes the input invalid.
               if (s[i].ToString() == "-" & i == 0 || s[i].ToString() == "0" || s[i].ToString() == "1" || s[i].ToString() == "2" || s[i].ToString() == "3" || s[i].ToString() == "4" || s[i].ToString() == "5" || s[i].ToString() == "6" || s[i].ToString() == "7" || s[i].ToString() == "8" || s[i].ToString() == "9")
               {
                   s1 = s1 + s[i].ToString();
               }
               else
               {
                   if (s[i].ToString() != "," && s[i].ToString() != ".")
                   {
                       b = false; ot = true;
                   }
                   else if (dec == -1) dec = s1.Length;
               }
           }

           // An empty box is invalid.
           if (s == "")
               b = false;

           // Decimals are counted in this check too, so "1.2345" gives 12345 and is rejected.
           if (b)
           {
               int v;
               // The limit applies to the digits before the tenths are taken, so up to ±9999 is
               // accepted here; the register's range is checked below.
               if (!int.TryParse(s1, out v) || v > 9999 || v < -9999)
                   b = false;
           }


           // Text made only of separators, such as ".", leaves s1 empty and is rejected.
           if (s1 == "")
               b = false;



           // Example: "3276" becomes 32760 and is sent as "7ff8". "3277" becomes 32770, over the
           // signed 16-bit limit, and is rejected.
           if (b && s1 != "")
           {
               // The device takes tenths: one digit after the separator is kept, and a zero is
               // appended when none was typed. "25" becomes 250 and "00fa", and "25.5" becomes
               // 255 and "00ff".
               s1 = dec == -1 || dec == s1.Length ? s1 + "0" : s1.Substring(0, dec + 1);
               // A value that does not fit the signed 16-bit register is not sent.
               if (int.Parse(s1) > short.MaxValue || int.Parse(s1) < short.MinValue)
                   b = false;
               // With base 16, Convert.ToString gives lowercase digits, and for a negative int it
               // gives all eight digits of the 32-bit two's complement.
               s1 = Convert.ToString(int.Parse(s1), 16);
           }

           if (ot && s1.Length > 1)
           {
               string s2 = "";
               int w = 0;

               for (int i = 0; i < s1.Length; i++)
               {

                   if (s1[i].ToString() != "." && s1[i].ToString() != ",")
                   {
                       s2 = s2 + s1[i].ToString();
                   }
                   else
                       w = i;

               }


               s2 = s2 + s1[w + 1].ToString();

               s1 = s2;
           }

           // Left-pads to four digits, so "ff" becomes "00ff".
           if (s1.Length == 1)
               s1 = "000" + s1;
           if (s1.Length == 2)
               s1 = "00" + s1;
           if (s1.Length == 3)
               s1 = "0" + s1;

           // A negative value arrives as eight digits, and the last four are its 16-bit form.
           // Example: "-12.3" gives s1 "-123", then "ffffff85", and the result is "ff85".
           if (s1.Length == 8)
           {
               s1 = s1[4].ToString() + s1[5].ToString() + s1[6].ToString() + s1[7].ToString();
           }
       }

       //--------------------------------------------------------------------------------

       void P_Move(object sender, EventArgs e)
       {
           // Whenever the device panel moves, every option panel is moved to the panel's position
           // plus the stored offset. Hidden panels move too, so they open in the right place.
           for (int i = 0; i < info_opt.Length; i++)
           {
               info_opt[i].C.Location = new Point(plugin.Location.X + info_opt[0].P.X, plugin.Location.Y);
           }
       }

       /// <summary>
       /// Raises the device panel first and then its option panels, so the option panels stay above
       /// it.
       /// </summary>
       void plugin_MouseDown(object sender, EventArgs e)
       {
           plugin.BringToFront();
           for (int i = 0; i < info_opt.Length; i++)
               info_opt[i].C.BringToFront();
       }

        /// <summary>
        /// Passes YES to the base's locked flag for type ТРИД; for any other type it does nothing.
        /// </summary>
        public void SET_BEHOLD(bool YES)
        {
            if (type == "ТРИД")
            {
                P.B.locked = YES;
            }
        }
    }
}
