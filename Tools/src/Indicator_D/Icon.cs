using System.Drawing;

namespace Tools.Indicator_D
{
    /// <summary>
    /// Toolbox tile of the digital indicator: the Indicator_M tile with a "0.0" sample.
    /// </summary>
    public class Icon : Tools.Indicator_M.Icon
    {
        public Icon()
        {
            Bitmap tmp = new Bitmap(this.Width, this.Height);
            Graphics g = Graphics.FromImage(tmp);
            g.FillRectangle(Brushes.Blue, 2, 16, 46, 18);
            g.FillRectangle(Brushes.White, 4, 18, 42, 14);
            g.DrawString("0.0", new Font("Microsoft Sans Serif", 8), Brushes.Black, 5, 19);
            this.BackgroundImage = tmp;
        }
    }
}
