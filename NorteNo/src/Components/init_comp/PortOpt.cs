/*
 * Builds a settings form of caption-and-box rows, preselects the current port and poll pause from
 * Program, and lets set show stored indexes. OK writes the chosen port's row in Comconfig for the
 * active user, inserting that row first if it is absent, then stores the five list positions, and
 * only afterwards copies the port and pause into Program. What is saved is each box's
 * SelectedIndex, so the order of the item lists is what ties the stored bytes to their meaning.
 */
using System;
using System.Data.OleDb;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;

namespace NorteNo.Components.init_comp
{
    /// <summary>
    /// Port settings of the active user: the stored indexes in the order and tables that
    /// refresh_port_ASCII decodes, the port and the poll pause. OK saves them, closes and disposes the
    /// window, whose callers then apply them.
    /// </summary>
    public class PortOpt : UserControl
    {
        ComboBox port = new ComboBox(), V = new ComboBox(), parity = new ComboBox(),
            bit_ = new ComboBox(), stopbit = new ComboBox(), protocol = new ComboBox();
        /// <summary>
        /// Holds the poll pause in milliseconds that becomes Program.speedZ; the baud rate is V.
        /// </summary>
        NumericUpDown speed = new NumericUpDown();

        public PortOpt()
        {
            this.Size = new Size(250, 240);
            // With no serial ports found the box stays empty and unselected, and OK then returns
            // without saving.
            Row("Порт", port, 10, SerialPort.GetPortNames());
            // Only positions are stored, so this order must not change: 9600 is index 3, the
            // fallback that set uses.
            Row("Скорость", V, 40, "1200", "2400", "4800", "9600", "19200", "38400", "57600", "115200", "230400");
            Row("Чётность", parity, 70, "None", "Space", "Mark", "Even", "Odd");
            Row("Биты данных", bit_, 100, "5", "6", "7", "8");
            Row("Стоп-биты", stopbit, 130, "One", "OnePointFive", "Two");
            Row("Протокол", protocol, 160, "Modbus ASCII");
            Row("Пауза опроса, мс", speed, 190);
            speed.Minimum = 1;
            speed.Maximum = 60000;
            if (port.Items.Contains(Program.ActivePort)) port.SelectedItem = Program.ActivePort;
            // Set after the limits: a speedZ outside 1–60000 makes this assignment throw.
            speed.Value = Program.speedZ;
            Button ok = new Button();
            ok.Text = "OK";
            ok.Location = new Point(160, 215);
            ok.Parent = this;
            ok.Click += new EventHandler(ok_Click);
        }

        void Row(string caption, Control c, int y, params string[] items)
        {
            Label L = new Label();
            L.Text = caption;
            L.Location = new Point(5, y + 3);
            L.Size = new Size(110, 20);
            L.Parent = this;
            c.Location = new Point(120, y);
            c.Size = new Size(120, 20);
            c.Parent = this;
            ComboBox cb = c as ComboBox;
            // The pause field gets only its caption and placement.
            if (cb == null) return;
            cb.DropDownStyle = ComboBoxStyle.DropDownList;
            cb.Items.AddRange(items);
            if (items.Length > 0) cb.SelectedIndex = 0;
        }

        /// <summary>
        /// Shows the stored indexes: baud, parity, data bits, stop bits, protocol. An index that
        /// matches no entry shows what refresh_port_ASCII falls back to (9600, None, 8, One).
        /// </summary>
        public void set(byte[] net)
        {
            ComboBox[] boxes = { V, parity, bit_, stopbit, protocol };
            // Example: a stored data-bits byte of 7 is beyond the four entries, so index 3 ("8")
            // is shown; net needs at least five bytes.
            int[] fallback = { 3, 0, 3, 0, 0 };
            for (int i = 0; i < boxes.Length; i++)
                boxes[i].SelectedIndex = net[i] < boxes[i].Items.Count ? net[i] : fallback[i];
        }

        void ok_Click(object sender, EventArgs e)
        {
            if (port.SelectedItem == null) return;
            string com = port.SelectedItem.ToString();
            OleDbConnection DB = new OleDbConnection("provider=Microsoft.Jet.OLEDB.4.0; data source=" + Application.StartupPath + "\\Scad_base.mdb;");
            DB.Open();
            OleDbCommand cm = new OleDbCommand("SELECT com FROM Comconfig WHERE name = ? AND com = ?", DB);
            cm.Parameters.AddWithValue("@name", Program.ActiveUser);
            cm.Parameters.AddWithValue("@com", com);
            OleDbDataReader r = cm.ExecuteReader();
            bool missing = !r.Read();
            r.Close();
            if (missing)
            {
                // Reuses the two parameters already bound, user then port, for the two
                // placeholders.
                cm.CommandText = "INSERT INTO Comconfig (name, com) VALUES (?, ?)";
                cm.ExecuteNonQuery();
            }
            cm.CommandText = "UPDATE Comconfig SET V = ?, parity = ?, bit_ = ?, stopbit = ?, protocol = ? WHERE name = ? AND com = ?";
            // Placeholders bind by position: the five indexes first, in the column order of the
            // statement, then user and port.
            cm.Parameters.Clear();
            foreach (ComboBox b in new[] { V, parity, bit_, stopbit, protocol })
                cm.Parameters.AddWithValue("@v", b.SelectedIndex);
            cm.Parameters.AddWithValue("@name", Program.ActiveUser);
            cm.Parameters.AddWithValue("@com", com);
            cm.ExecuteNonQuery();
            DB.Close();

            // Reached only if every database step succeeded, so a failure leaves the shared
            // settings unchanged.
            Program.ActivePort = com;
            Program.speedZ = (int)speed.Value;
            // Closed first: a modal window disposed unclosed leaves its owner disabled under Mono.
            Form w = FindForm();
            w.Close();
            w.Dispose();
        }
    }
}
