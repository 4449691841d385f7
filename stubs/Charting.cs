// Stand-in for System.Windows.Forms.DataVisualization.Charting, whose Mono build throws in
// Chart.BeginInit. Only the members that Archive/WorkArchive.cs calls; the chart draws its
// points as a plain line.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum SeriesChartType { Line }
    public enum ChartValueType { Double, DateTime }

    public class Axis
    {
        /// <summary>
        /// Both limits start at 0 and the stub never derives them from the points, unlike the
        /// library's chart, which scales an axis by itself until they are set.
        /// </summary>
        public double Maximum, Minimum;
    }

    public class ChartArea
    {
        public string Name = "";
        public Axis AxisY = new Axis();
    }

    /// <summary>
    /// Points as { x, y }; a DateTime x is kept as an OLE date (days, in double precision).
    /// </summary>
    public class DataPointCollection : List<double[]>
    {
        internal Control Owner;
        public void AddXY(object x, object y)
        {
            double xv = x is DateTime ? ((DateTime)x).ToOADate() : Convert.ToDouble(x);
            Add(new[] { xv, Convert.ToDouble(y) });
            if (Owner != null) Owner.Invalidate();
        }
    }

    public class Series
    {
        public string Name = "", ChartArea = "";
        public SeriesChartType ChartType;
        public ChartValueType XValueType, YValueType;
        public DataPointCollection Points = new DataPointCollection();
    }

    public class Chart : Control, ISupportInitialize
    {
        public List<ChartArea> ChartAreas = new List<ChartArea>();
        public List<Series> Series = new List<Series>();

        public Chart()
        {
            BackColor = Color.White;
            DoubleBuffered = true;
        }

        public void BeginInit() { }
        public void EndInit()
        {
            // Points get their repaint link only here, so a series added after EndInit does not
            // redraw the stub.
            foreach (Series s in Series) s.Points.Owner = this;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (ChartAreas.Count == 0) return;
            Axis y = ChartAreas[0].AxisY;
            Rectangle r = new Rectangle(30, 10, Width - 40, Height - 30);
            e.Graphics.DrawRectangle(Pens.Gray, r);
            foreach (Series s in Series)
            {
                if (s.Points.Count < 2) continue;
                double x0 = s.Points[0][0], x1 = s.Points[s.Points.Count - 1][0];
                double dx = x1 > x0 ? x1 - x0 : 1, dy = y.Maximum - y.Minimum;
                PointF[] p = new PointF[s.Points.Count];
                for (int i = 0; i < p.Length; i++)
                    p[i] = new PointF(r.Left + (float)((s.Points[i][0] - x0) / dx * r.Width),
                                      r.Bottom - (float)((s.Points[i][1] - y.Minimum) / dy * r.Height));
                e.Graphics.DrawLines(Pens.Blue, p);
            }
        }
    }
}
