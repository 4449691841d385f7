// Example: a window showing the step editor of ObriVo (ObriVo.Test).
using System;
using System.Drawing;
using System.Windows.Forms;

static class Program
{
    [STAThread]
    static void Main()
    {
        Form f = new Form();
        f.Text = "ObriVo.Test";
        f.ClientSize = new Size(577, 366);
        new ObriVo.Test().Parent = f;
        Application.Run(f);
    }
}
