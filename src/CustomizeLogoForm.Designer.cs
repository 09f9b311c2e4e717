namespace MiriLia
{
    partial class CustomizeLogoForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomizeLogoForm));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.LoadImageButton = new System.Windows.Forms.Button();
            this.WriteImageButton = new System.Windows.Forms.Button();
            this.DisableCustomImageButton = new System.Windows.Forms.Button();
            this.IndroductionTextBox = new System.Windows.Forms.TextBox();
            this.DownloadProgressBar = new System.Windows.Forms.ProgressBar();
            this.StartupTimeTextBox = new System.Windows.Forms.TextBox();
            this.StartupTimeLabelLabel = new System.Windows.Forms.Label();
            this.StartupTimeLabel = new System.Windows.Forms.Label();
            this.PaleteeNumLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // LoadImageButton
            // 
            resources.ApplyResources(this.LoadImageButton, "LoadImageButton");
            this.LoadImageButton.Name = "LoadImageButton";
            this.LoadImageButton.UseVisualStyleBackColor = true;
            this.LoadImageButton.Click += new System.EventHandler(this.LoadImageButton_Click);
            // 
            // WriteImageButton
            // 
            resources.ApplyResources(this.WriteImageButton, "WriteImageButton");
            this.WriteImageButton.Name = "WriteImageButton";
            this.WriteImageButton.UseVisualStyleBackColor = true;
            this.WriteImageButton.Click += new System.EventHandler(this.WriteImageButton_Click);
            // 
            // DisableCustomImageButton
            // 
            resources.ApplyResources(this.DisableCustomImageButton, "DisableCustomImageButton");
            this.DisableCustomImageButton.Name = "DisableCustomImageButton";
            this.DisableCustomImageButton.UseVisualStyleBackColor = true;
            this.DisableCustomImageButton.Click += new System.EventHandler(this.DisableCustomImageButton_Click);
            // 
            // IndroductionTextBox
            // 
            resources.ApplyResources(this.IndroductionTextBox, "IndroductionTextBox");
            this.IndroductionTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.IndroductionTextBox.Name = "IndroductionTextBox";
            // 
            // DownloadProgressBar
            // 
            resources.ApplyResources(this.DownloadProgressBar, "DownloadProgressBar");
            this.DownloadProgressBar.Name = "DownloadProgressBar";
            // 
            // StartupTimeTextBox
            // 
            resources.ApplyResources(this.StartupTimeTextBox, "StartupTimeTextBox");
            this.StartupTimeTextBox.Name = "StartupTimeTextBox";
            // 
            // StartupTimeLabelLabel
            // 
            resources.ApplyResources(this.StartupTimeLabelLabel, "StartupTimeLabelLabel");
            this.StartupTimeLabelLabel.ForeColor = System.Drawing.Color.DimGray;
            this.StartupTimeLabelLabel.Name = "StartupTimeLabelLabel";
            // 
            // StartupTimeLabel
            // 
            resources.ApplyResources(this.StartupTimeLabel, "StartupTimeLabel");
            this.StartupTimeLabel.ForeColor = System.Drawing.Color.DimGray;
            this.StartupTimeLabel.Name = "StartupTimeLabel";
            // 
            // PaleteeNumLabel
            // 
            resources.ApplyResources(this.PaleteeNumLabel, "PaleteeNumLabel");
            this.PaleteeNumLabel.ForeColor = System.Drawing.Color.DimGray;
            this.PaleteeNumLabel.Name = "PaleteeNumLabel";
            // 
            // CustomizeLogoForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.PaleteeNumLabel);
            this.Controls.Add(this.StartupTimeLabel);
            this.Controls.Add(this.StartupTimeLabelLabel);
            this.Controls.Add(this.StartupTimeTextBox);
            this.Controls.Add(this.DownloadProgressBar);
            this.Controls.Add(this.IndroductionTextBox);
            this.Controls.Add(this.DisableCustomImageButton);
            this.Controls.Add(this.WriteImageButton);
            this.Controls.Add(this.LoadImageButton);
            this.Controls.Add(this.pictureBox1);
            this.Name = "CustomizeLogoForm";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Button LoadImageButton;
        private System.Windows.Forms.Button WriteImageButton;
        private System.Windows.Forms.Button DisableCustomImageButton;
        private System.Windows.Forms.TextBox IndroductionTextBox;
        private System.Windows.Forms.ProgressBar DownloadProgressBar;
        private System.Windows.Forms.TextBox StartupTimeTextBox;
        private System.Windows.Forms.Label StartupTimeLabelLabel;
        private System.Windows.Forms.Label StartupTimeLabel;
        private System.Windows.Forms.Label PaleteeNumLabel;
    }
}
