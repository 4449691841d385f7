using System.Drawing;
using System.Windows.Forms;

namespace ObriVo
{
    /// <summary>
    /// One poll request of a device: register, count or value, reply, Modbus function.
    /// </summary>
    public struct ConstructREQ
    {
        public string reqreg, paramtr, indata, comand;
    }

    /// <summary>
    /// One channel's output: on/off, its named values and the point of its link marker.
    /// </summary>
    public struct outdata
    {
        public bool ActiveCH;
        public string[] data, name_data;
        public Point dP;
    }

    /// <summary>
    /// One pop-up panel: the control, its refresh timer, label names with their texts, and its
    /// offset from the device tile.
    /// </summary>
    public struct Iwin
    {
        public Control C;
        public Timer T;
        public string[] namedata, data;
        public Point P;
    }
}
