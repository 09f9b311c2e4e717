namespace MiriLia
{
    partial class FirmwareUpdateForm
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
            this.TargetOringinalVersionLabel = new System.Windows.Forms.Label();
            this.VersionToBeFlashedLabel = new System.Windows.Forms.Label();
            this.StatusLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // TargetOringinalVersionLabel
            // 
            this.TargetOringinalVersionLabel.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.TargetOringinalVersionLabel.Location = new System.Drawing.Point(12, 12);
            this.TargetOringinalVersionLabel.Name = "TargetOringinalVersionLabel";
            this.TargetOringinalVersionLabel.Size = new System.Drawing.Size(376, 22);
            this.TargetOringinalVersionLabel.TabIndex = 0;
            this.TargetOringinalVersionLabel.Text = "Original version:";
            // 
            // VersionToBeFlashedLabel
            // 
            this.VersionToBeFlashedLabel.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.VersionToBeFlashedLabel.Location = new System.Drawing.Point(12, 40);
            this.VersionToBeFlashedLabel.Name = "VersionToBeFlashedLabel";
            this.VersionToBeFlashedLabel.Size = new System.Drawing.Size(376, 22);
            this.VersionToBeFlashedLabel.TabIndex = 1;
            this.VersionToBeFlashedLabel.Text = "Update to:";
            // 
            // StatusLabel
            // 
            this.StatusLabel.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.StatusLabel.ForeColor = System.Drawing.Color.DarkCyan;
            this.StatusLabel.Location = new System.Drawing.Point(12, 76);
            this.StatusLabel.Name = "StatusLabel";
            this.StatusLabel.Size = new System.Drawing.Size(376, 22);
            this.StatusLabel.TabIndex = 2;
            this.StatusLabel.Text = "Status:";
            // 
            // FirmwareUpdateForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(400, 110);
            this.ControlBox = false;
            this.Controls.Add(this.StatusLabel);
            this.Controls.Add(this.VersionToBeFlashedLabel);
            this.Controls.Add(this.TargetOringinalVersionLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FirmwareUpdateForm";
            this.ShowIcon = false;
            this.Text = "Firmware Update";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public System.Windows.Forms.Label TargetOringinalVersionLabel;
        public System.Windows.Forms.Label VersionToBeFlashedLabel;
        public System.Windows.Forms.Label StatusLabel;
    }
}
