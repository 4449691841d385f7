namespace ObriVo {
    partial class Test {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.plugin_TRIDRTM1 = new ObriVo.NORTENO_RTM.plugin_TRIDRTM();
            this.SuspendLayout();
            // 
            // plugin_TRIDRTM1
            // 
            this.plugin_TRIDRTM1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.plugin_TRIDRTM1.Location = new System.Drawing.Point(38, 32);
            this.plugin_TRIDRTM1.Name = "plugin_TRIDRTM1";
            this.plugin_TRIDRTM1.Size = new System.Drawing.Size(500, 230);
            this.plugin_TRIDRTM1.TabIndex = 0;
            // 
            // Test
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.plugin_TRIDRTM1);
            this.Name = "Test";
            this.Size = new System.Drawing.Size(577, 366);
            this.ResumeLayout(false);

        }

        #endregion

        private ObriVo.NORTENO_RTM.plugin_TRIDRTM plugin_TRIDRTM1;

    }
}
