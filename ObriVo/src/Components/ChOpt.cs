using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace ObriVo
{
    /// <summary>
    /// A pop-up panel of the device tile. DeviceSTR disposes it when the tile goes, also while the
    /// main window is being disposed; if the focus was inside the panel, Mono's WinForms then
    /// searches forever for a control to take it (no control can be selected any more). The
    /// containers let go of the focus first: Mono's ActiveControl setter ignores null, so its
    /// field is cleared (where there is no such field, nothing is done).
    /// </summary>
    public class PopUp : UserControl
    {
        static FieldInfo active = typeof(ContainerControl).GetField("active_control", BindingFlags.NonPublic | BindingFlags.Instance);

        protected override void Dispose(bool disposing)
        {
            for (Control c = Parent; disposing && active != null && c != null; c = c.Parent)
            {
                Control focused = c is ContainerControl ? (Control)active.GetValue(c) : null;
                if (focused != null && (focused == this || Contains(focused))) active.SetValue(c, null);
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Channel panel: Controls[0] holds the value labels label4 (Параметр), label5 (Уставка),
    /// label6 (Уставка аварийной сигнализации) and label9 (Гистерезис) with their captions.
    /// </summary>
    public class ChOpt : PopUp
    {
        public ChOpt()
        {
            this.Size = new Size(135, 92);
            Panel box = new Panel();
            box.Dock = DockStyle.Fill;
            box.BackColor = Color.DimGray;
            box.BorderStyle = BorderStyle.FixedSingle;
            box.Parent = this;
            NortenoOpt.Row(box, "Парам.", "label4", 7);
            NortenoOpt.Row(box, "Уставка", "label5", 27);
            NortenoOpt.Row(box, "Авария", "label6", 47);
            NortenoOpt.Row(box, "Гистер.", "label9", 67);
        }
    }

    /// <summary>
    /// Device info panel: Controls[1] holds label4 (model), label5 (type) and label6 (the fourth
    /// field of the info block) with their captions.
    /// </summary>
    public class NortenoOpt : PopUp
    {
        public NortenoOpt()
        {
            this.Size = new Size(135, 92);
            this.BackColor = Color.DimGray;
            Label title = new Label();
            title.Text = "ТРИД";
            title.ForeColor = Color.White;
            title.Location = new Point(3, 3);
            title.Parent = this;
            Panel box = new Panel();
            box.Location = new Point(0, 22);
            box.Size = new Size(135, 70);
            box.Parent = this;
            Row(box, "Модель", "label4", 7);
            Row(box, "Тип", "label5", 27);
            Row(box, "Поле 4", "label6", 47);
        }

        /// <summary>
        /// A caption at the left and a value label named name at x 46.
        /// </summary>
        internal static void Row(Control box, string caption, string name, int y)
        {
            Label c = new Label();
            c.Text = caption;
            c.Font = new Font("Microsoft Sans Serif", 7);
            c.ForeColor = Color.White;
            c.Location = new Point(1, y);
            c.Size = new Size(45, 20);
            c.TextAlign = ContentAlignment.MiddleLeft;
            c.Parent = box;
            Label v = new Label();
            v.Name = name;
            v.Text = "none";
            v.ForeColor = Color.White;
            v.Location = new Point(46, y);
            v.Size = new Size(60, 20);
            v.TextAlign = ContentAlignment.MiddleLeft;
            v.Parent = box;
        }
    }
}
