using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Windows.Forms;

namespace NorteNo
{
    /// <summary>
    /// Runs the network poll window, then the main window when "Далее" was pressed; holds what
    /// the two windows share.
    /// </summary>
    public static class Program
    {
        public static bool startFORM = false;
        public static string ActiveUser = "none";
        public static SerialPort ActiveP;
        public static string ActivePort = "";
        public static List<string[]> Dev = new List<string[]>();
        /// <summary>
        /// Pause between poll cycles in ms (the Delay timer's interval, so positive).
        /// </summary>
        public static int speedZ = 500;
        public static string ProjectPath = "";
        public static string ProjectNAME = "NewProject.cnd";

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new Init_Form());
            if (startFORM) Application.Run(new Global_Monitor());
        }
    }
}
