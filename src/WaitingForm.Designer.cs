namespace MiriLia
{
    partial class WaitingForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WaitingForm));
            this.WaitingLbl = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // WaitingLbl
            // 
            resources.ApplyResources(this.WaitingLbl, "WaitingLbl");
            this.WaitingLbl.ForeColor = System.Drawing.Color.DimGray;
            this.WaitingLbl.Name = "WaitingLbl";
            this.WaitingLbl.Click += new System.EventHandler(this.WaitingLbl_Click);
            this.WaitingLbl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.WaitingLbl_MouseDown);
            this.WaitingLbl.MouseMove += new System.Windows.Forms.MouseEventHandler(this.WaitingLbl_MouseMove);
            this.WaitingLbl.MouseUp += new System.Windows.Forms.MouseEventHandler(this.WaitingLbl_MouseUp);
            // 
            // WaitingForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightCyan;
            this.ControlBox = false;
            this.Controls.Add(this.WaitingLbl);
            this.ForeColor = System.Drawing.Color.CornflowerBlue;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "WaitingForm";
            this.Opacity = 0.5D;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.WaitingForm_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.WaitingForm_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.WaitingForm_MouseUp);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public System.Windows.Forms.Label WaitingLbl;
    }
}
