using System.Drawing;

namespace Tools.Monitor
{
    /// <summary>
    /// Toolbox tile of the journal: a framed sheet with lines of text.
    /// </summary>
    public class Icon : Tools.Indicator_M.Icon
    {
        public Icon()
        {
            Bitmap tmp = new Bitmap(this.Width, this.Height);
            Graphics g = Graphics.FromImage(tmp);
            g.DrawRectangle(Pens.Black, 8, 6, 33, 38);
            for (int y = 14; y < 40; y += 6) g.DrawLine(Pens.DimGray, 12, y, 37, y);
            this.BackgroundImage = tmp;
        }
    }
}
