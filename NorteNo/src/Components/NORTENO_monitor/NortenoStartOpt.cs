using System.Drawing;
using System.Windows.Forms;

namespace NorteNo.Components.NORTENO_monitor
{
    /// <summary>
    /// Data of a found ТРИД: model (label5), type (label6), channel count (label7) and the fourth
    /// field of its info block (label8).
    /// </summary>
    public class NortenoStartOpt : UserControl
    {
        public Label label5 = new Label(), label6 = new Label(), label7 = new Label(), label8 = new Label();

        public NortenoStartOpt()
        {
            this.Size = new Size(300, 130);
            Label[] values = { label5, label6, label7, label8 };
            string[] captions = { "Модель:", "Тип:", "Каналов:", "Поле 4:" };
            for (int i = 0; i < values.Length; i++)
            {
                Label c = new Label();
                c.Text = captions[i];
                c.Location = new Point(10, 10 + 25 * i);
                c.Size = new Size(100, 20);
                c.Parent = this;
                values[i].Location = new Point(120, 10 + 25 * i);
                values[i].Size = new Size(150, 20);
                values[i].Font = new Font(this.Font, FontStyle.Bold);
                values[i].Parent = this;
            }
        }
    }
}
