using System;
using System.IO.Ports;
using System.Threading;

namespace NorteNo.Components
{
    /// <summary>
    /// Modbus ASCII on an RS-485 line. The callers open and close the port; every read and write
    /// waits no longer than the port's timeouts. A request is ":" + address + function +
    /// register + count or value + LRC + CR LF in capital hex; a reply is kept without CR LF, so
    /// its data starts at index 7.
    /// </summary>
    public class PortWorkMODbus
    {
        SerialPort port;

        /// <summary>
        /// Network scan: device[a] is set when address a answered; countdev follows the address
        /// and passes 250 only when the scan is over; reqout is set at the end, also after abort.
        /// </summary>
        public bool[] device = new bool[256];
        public int countdev = 0;
        public bool reqout = false;
        public bool abort = false;

        /// <summary>
        /// Parameter requests: one reply per frame in regout, then parout.
        /// </summary>
        public string[] regout = new string[0];
        public bool parout = false;

        public PortWorkMODbus(SerialPort P)
        {
            port = P;
        }

        /// <summary>
        /// Asks each address 1…255 on a background thread to read 4 registers at reg. abort stops
        /// only this scan.
        /// </summary>
        public void RequestNetworkRS485(string reg)
        {
            device = new bool[256];
            countdev = 0;
            reqout = false;
            abort = false;
            Thread scan = new Thread(delegate ()
            {
                for (int a = 1; a < 256 && !abort; a++)
                {
                    countdev = Math.Min(a, 250);
                    string r = Exchange(Frame(a, "03", reg, "0004"));
                    if (Valid(r) && Convert.ToInt32(r.Substring(1, 2), 16) == a) device[a] = true;
                }
                // An aborted scan leaves countdev below 250: its wait window is already gone.
                if (!abort) countdev = 255;
                reqout = true;
            });
            scan.IsBackground = true;
            scan.Start();
        }

        /// <summary>
        /// Sends one frame per entry, Com "03" reading par registers at reg, "06" writing the
        /// value par to reg. Each reply goes to regout: the reply, "nodata" when none came in
        /// time, "errorCRC" when its LRC is wrong, "send" when a write is echoed.
        /// </summary>
        public void RequestDeviceParam(string[] reg, string[] par, int adres, string[] Com)
        {
            parout = false;
            string[] output = new string[reg.Length];
            for (int i = 0; i < reg.Length; i++)
            {
                string request = Frame(adres, Com[i], reg[i], par[i]);
                string r = Exchange(request);
                if (r == "") r = "nodata";
                else if (!Valid(r)) r = "errorCRC";
                else if (Com[i] == "06" && r + "\r\n" == request) r = "send";
                output[i] = r;
            }
            regout = output;
            parout = true;
        }

        static string Frame(int adres, string com, string reg, string par)
        {
            string body = (adres.ToString("X2") + com + reg + par).ToUpperInvariant();
            return ":" + body + Lrc(body).ToString("X2") + "\r\n";
        }

        /// <summary>
        /// Two's complement of the byte sum of the hex pairs.
        /// </summary>
        static int Lrc(string hex)
        {
            int sum = 0;
            for (int i = 0; i + 1 < hex.Length; i += 2) sum += Convert.ToInt32(hex.Substring(i, 2), 16);
            return -sum & 0xFF;
        }

        /// <summary>
        /// A reply is valid when it starts with ':', holds whole hex pairs and its LRC checks.
        /// </summary>
        static bool Valid(string r)
        {
            try
            {
                return r.Length >= 7 && r[0] == ':' && r.Length % 2 == 1
                    && Lrc(r.Substring(1, r.Length - 3)) == Convert.ToInt32(r.Substring(r.Length - 2), 16);
            }
            catch (FormatException)
            {
                return false;
            }
        }

        /// <summary>
        /// Writes the frame and reads the reply up to LF; "" when nothing whole came in time.
        /// </summary>
        string Exchange(string frame)
        {
            try
            {
                port.DiscardInBuffer();
                port.Write(frame);
                return port.ReadLine().TrimEnd('\r');
            }
            catch (TimeoutException)
            {
                return "";
            }
            catch (InvalidOperationException)
            {
                // The port was closed meanwhile.
                return "";
            }
        }
    }
}
