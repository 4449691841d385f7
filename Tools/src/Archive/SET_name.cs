using System.Drawing;
using System.Windows.Forms;

namespace Tools.Archive
{
    /// <summary>
    /// Asks for the archive file name. The archive hooks button1 and disables the control once a
    /// name is given; Tool_Item then reads textBox1 and disposes it.
    /// </summary>
    public class SET_name : UserControl
    {
        public TextBox textBox1 = new TextBox();
        public Button button1 = new Button();

        public SET_name()
        {
            this.Size = new Size(110, 50);
            this.BackColor = Color.LightGray;
            this.BorderStyle = BorderStyle.FixedSingle;
            textBox1.Location = new Point(3, 3);
            textBox1.Size = new Size(102, 20);
            textBox1.Parent = this;
            button1.Text = "OK";
            button1.Location = new Point(3, 24);
            button1.Size = new Size(50, 22);
            button1.Parent = this;
        }
    }
}
