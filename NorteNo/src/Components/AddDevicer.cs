using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ObriVo;

namespace NorteNo.Components
{
    /// <summary>
    /// Asks the type and address of a device to add; the addresses found by the network poll
    /// are offered, another can be typed. OK with an address sets OK and closes the window.
    /// </summary>
    public class AddDevicer : UserControl
    {
        public string TYPE = "";
        public string adr = "";
        public bool OK = false;
        ComboBox type = new ComboBox(), address = new ComboBox();

        public AddDevicer()
        {
            this.Size = new Size(220, 100);
            Label L1 = new Label();
            L1.Text = "Тип:";
            L1.Location = new Point(5, 13);
            L1.Parent = this;
            type.DropDownStyle = ComboBoxStyle.DropDownList;
            type.Items.AddRange(new DeviceCollection().s);
            type.SelectedIndex = 0;
            type.Location = new Point(90, 10);
            type.Parent = this;
            Label L2 = new Label();
            L2.Text = "Адрес:";
            L2.Location = new Point(5, 43);
            L2.Parent = this;
            foreach (string[] d in Program.Dev) address.Items.Add(d[1]);
            address.Location = new Point(90, 40);
            address.Parent = this;
            Button ok = new Button();
            ok.Text = "OK";
            ok.Location = new Point(90, 70);
            ok.Parent = this;
            ok.Click += new EventHandler(ok_Click);
        }

        void ok_Click(object sender, EventArgs e)
        {
            // The address in digits, as the device list shows it (up to three).
            if (!Regex.IsMatch(address.Text, "^[0-9]{1,3}$")) return;
            TYPE = type.Text;
            adr = address.Text;
            OK = true;
            FindForm().Close();
        }
    }
}
