/*
 * Shows an archive of timestamped readings as a line chart and a list box, with views for all
 * records or for one chosen day, and can export the archive file. The constructor parses each
 * input line into the parallel arrays DT and FT, fills both views and shows the form itself. The
 * day-view and full-view handlers rebuild the chart and the list from those arrays. The export
 * handler copies the file from the application's Archive folder to a path the user picks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;


namespace Tools.Archive
{
    public class WorkArchive : System.Windows.Forms.Form
    {
        #region  Field

        /// <summary>
        /// Parallel arrays with one slot per input line: DT holds each line's timestamp and FT its
        /// value, so index i in one matches index i in the other.
        /// </summary>
        private DateTime[] DT;
        private double[] FT;
        /// <summary>
        /// Archive file name, shown in the title, used as the export source under the Archive
        /// folder and as the default save name.
        /// </summary>
        private string File;
        #endregion 

        #region  Form_US Controls

        private System.Windows.Forms.DataVisualization.Charting.Chart chart1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DateTimePicker dateTimePicker1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.ListBox listBox1;
        private System.Windows.Forms.Button button3;
        private System.ComponentModel.IContainer components = null;
        #endregion  

        #region Constructor
        /// <summary>
        /// Needs at least two lines, because the views start at index 1 and the date picker range
        /// is read from DT[1]. With fewer lines it reports an empty archive and closes.
        /// </summary>
        public WorkArchive(string[] data, string FileName)
        {

            InitializeComponent();//Конструктор формы

            if (data.Length > 1)
            {
                File=FileName;
                this.Text = this.Text + " - " + File;
                // Subscribed after InitializeComponent, so on a click this full redraw runs after
                // the handler wired there.
                button3.Click += new EventHandler(button3_Click);

                DT = new DateTime[data.Length];
                FT = new double[data.Length];

                // Spaces split each line into tokens. The first space is kept, so the first two
                // tokens form the date text, which is parsed when the third token starts. Later
                // spaces are dropped and the rest becomes the value text. For "<date> <time>
                // 12.5", DT gets "<date> <time>" and s ends as "12.5".
                for (int i = 0; i < data.Length; i++)//преобразование 
                {
                    string s = "";
                    int k = 0, k1 = 0;
                    while (k1 < data[i].Length)
                    {
                        if (data[i][k1].ToString() == " ")
                        {
                            k++;
                            if (k == 1)
                                s += " ";
                        }
                        else
                        {
                            if (k == 2)
                            {
                                DT[i] = Convert.ToDateTime(s);
                                k++;
                                s = "";
                            }
                            s += data[i][k1].ToString();
                        }
                        k1++;
                    }
                    // A "BEGIN" value leaves FT[i] at 0, while DT[i] is still parsed. The value is
                    // read with a comma as its decimal separator, whatever the culture.
                    if (s != "BEGIN")
                    {
                        s = s.Replace(".", ",");
                        FT[i] = Convert.ToDouble(s, System.Globalization.CultureInfo.GetCultureInfo("ru-RU"));
                    }
                    s = "";
                }

                // Index 0 is left out of the list and the chart; each record adds two list rows,
                // its time and then its value.
                for (int i = 1; i < FT.Length; i++)
                {
                    listBox1.Items.Add(DT[i]);
                    listBox1.Items.Add(FT[i]);
                    chart1.Series[0].Points.AddXY(DT[i], FT[i]);
                }
                // MinDate must not exceed MaxDate, so the records are expected in time order from
                // index 1 to the end.
                dateTimePicker1.MinDate = DT[1].Date;

                dateTimePicker1.MaxDate = DT[DT.Length-1].Date;
                Activate();

                // Shows itself, so the caller only has to construct it.
                Show();
            }
            else {
                MessageBox.Show("Файл архива пуст");
                Close();
                    }
        }
        #endregion 
        #region Обработчики

        private void chart1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Rebuilds both views with only the records whose calendar day equals the picker's,
        /// parsing the picker text with the current culture for each record checked. This scan
        /// starts at index 0, so it can include the first line's record.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            List<DateTime> lDT = new List<DateTime>();
            List<double> lFT = new List<double>();
            chart1.Series[0].Points.Clear();
            for (int i = 0; i < DT.Length; i++)
            {
                if (DT[i].Date == Convert.ToDateTime(dateTimePicker1.Text).Date)
                {
                    lDT.Add(DT[i]);
                    lFT.Add(FT[i]);
                }
            }
            for (int i = 0; i < lFT.Count; i++)
                chart1.Series[0].Points.AddXY(lDT[i], lFT[i]);

            listBox1.Items.Clear();
            for(int i=0;i<lDT.Count;i++)
            {
                listBox1.Items.Add(lDT[i].ToString());
                listBox1.Items.Add(lFT[i].ToString());
            }
        }

        /// <summary>
        /// Restores the full view from index 1 and resets the picker range, as the constructor
        /// does.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            chart1.Series[0].Points.Clear();
            for (int i = 1; i < FT.Length; i++)
                chart1.Series[0].Points.AddXY(DT[i], FT[i]);

            listBox1.Items.Clear();
            for (int i = 1; i < DT.Length; i++)
            {
                listBox1.Items.Add(DT[i].ToString());
                listBox1.Items.Add(FT[i].ToString());
            }
            dateTimePicker1.MinDate = DT[1].Date;

            dateTimePicker1.MaxDate = DT[DT.Length - 1].Date;

        }

        /// <summary>
        /// Copies the archive file, overwriting any file at the chosen path; cancelling the dialog
        /// copies nothing. The dialog is disposed on both paths.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            SaveFileDialog SF = new SaveFileDialog();
            SF.Filter = "Текстовый файл|*.txt";
            SF.Title = "Сохранение проекта";
            SF.FileName = File;
            SF.InitialDirectory = Application.StartupPath + "\\ExportData";
            if (SF.ShowDialog() != DialogResult.OK)
            {
                SF.Dispose();
                return;
            }
            string S=Application.StartupPath + "\\Archive\\" + File;
            System.IO.File.Copy(S, SF.FileName, true);
            SF.Dispose();
        }
        #endregion 

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// The Y axis is fixed from 0 to 1000, and the single line series takes DateTime X and
        /// double Y values. button3 is wired here to button1_Click.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            this.chart1 = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.label1 = new System.Windows.Forms.Label();
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.button3 = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).BeginInit();
            this.SuspendLayout();
            // 
            // chart1
            // 
            chartArea1.AxisY.Maximum = 1000D;
            chartArea1.AxisY.Minimum = 0D;
            chartArea1.Name = "ChartArea1";
            this.chart1.ChartAreas.Add(chartArea1);
            this.chart1.Location = new System.Drawing.Point(209, 12);
            this.chart1.Name = "chart1";
            series1.ChartArea = "ChartArea1";
            series1.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
            series1.Name = "Series1";
            series1.XValueType = System.Windows.Forms.DataVisualization.Charting.ChartValueType.DateTime;
            series1.YValueType = System.Windows.Forms.DataVisualization.Charting.ChartValueType.Double;
            this.chart1.Series.Add(series1);
            this.chart1.Size = new System.Drawing.Size(463, 438);
            this.chart1.TabIndex = 0;
            this.chart1.Text = "chart1";
            this.chart1.Click += new System.EventHandler(this.chart1_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 51);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "За один день:";
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.Location = new System.Drawing.Point(13, 67);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new System.Drawing.Size(188, 20);
            this.dateTimePicker1.TabIndex = 4;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(15, 93);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 5;
            this.button1.Text = "Показать";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(15, 122);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 5;
            this.button2.Text = "Экспорт";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // listBox1
            // 
            this.listBox1.FormattingEnabled = true;
            this.listBox1.Location = new System.Drawing.Point(17, 151);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(186, 303);
            this.listBox1.TabIndex = 6;
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(15, 12);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(93, 23);
            this.button3.TabIndex = 5;
            this.button3.Text = "Показать все";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button1_Click);
            // 
            // WorkArchive
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(684, 462);
            this.Controls.Add(this.listBox1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.dateTimePicker1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.chart1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "WorkArchive";
            this.Text = "Архив";
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        } 

        #endregion
    }

}
