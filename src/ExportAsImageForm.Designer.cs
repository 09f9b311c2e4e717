namespace MiriLia
{
    partial class ExportAsImageForm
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
            this.ResolutionLabel = new System.Windows.Forms.Label();
            this.WidthTextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.HeightTextBox = new System.Windows.Forms.TextBox();
            this.GenerateButton = new System.Windows.Forms.Button();
            this.R1080PButton = new System.Windows.Forms.Button();
            this.R2KButton = new System.Windows.Forms.Button();
            this.R4KButton = new System.Windows.Forms.Button();
            this.R8KButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // ResolutionLabel
            // 
            this.ResolutionLabel.AutoSize = true;
            this.ResolutionLabel.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ResolutionLabel.Location = new System.Drawing.Point(12, 9);
            this.ResolutionLabel.Name = "ResolutionLabel";
            this.ResolutionLabel.Size = new System.Drawing.Size(51, 19);
            this.ResolutionLabel.TabIndex = 0;
            this.ResolutionLabel.Text = "分辨率";
            // 
            // WidthTextBox
            // 
            this.WidthTextBox.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.WidthTextBox.Location = new System.Drawing.Point(69, 6);
            this.WidthTextBox.MaxLength = 4;
            this.WidthTextBox.Name = "WidthTextBox";
            this.WidthTextBox.Size = new System.Drawing.Size(60, 26);
            this.WidthTextBox.TabIndex = 1;
            this.WidthTextBox.Text = "1920";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(135, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(19, 19);
            this.label1.TabIndex = 2;
            this.label1.Text = "X";
            // 
            // HeightTextBox
            // 
            this.HeightTextBox.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.HeightTextBox.Location = new System.Drawing.Point(160, 6);
            this.HeightTextBox.MaxLength = 4;
            this.HeightTextBox.Name = "HeightTextBox";
            this.HeightTextBox.Size = new System.Drawing.Size(60, 26);
            this.HeightTextBox.TabIndex = 3;
            this.HeightTextBox.Text = "1080";
            // 
            // GenerateButton
            // 
            this.GenerateButton.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.GenerateButton.Location = new System.Drawing.Point(255, 6);
            this.GenerateButton.Name = "GenerateButton";
            this.GenerateButton.Size = new System.Drawing.Size(75, 26);
            this.GenerateButton.TabIndex = 4;
            this.GenerateButton.Text = "生成";
            this.GenerateButton.UseVisualStyleBackColor = true;
            this.GenerateButton.Click += new System.EventHandler(this.GenerateButton_Click);
            // 
            // R1080PButton
            // 
            this.R1080PButton.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.R1080PButton.Location = new System.Drawing.Point(12, 38);
            this.R1080PButton.Name = "R1080PButton";
            this.R1080PButton.Size = new System.Drawing.Size(75, 26);
            this.R1080PButton.TabIndex = 5;
            this.R1080PButton.Text = "1080P";
            this.R1080PButton.UseVisualStyleBackColor = true;
            this.R1080PButton.Click += new System.EventHandler(this.R1080PButton_Click);
            // 
            // R2KButton
            // 
            this.R2KButton.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.R2KButton.Location = new System.Drawing.Point(93, 38);
            this.R2KButton.Name = "R2KButton";
            this.R2KButton.Size = new System.Drawing.Size(75, 26);
            this.R2KButton.TabIndex = 6;
            this.R2KButton.Text = "2K";
            this.R2KButton.UseVisualStyleBackColor = true;
            this.R2KButton.Click += new System.EventHandler(this.R2KButton_Click);
            // 
            // R4KButton
            // 
            this.R4KButton.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.R4KButton.Location = new System.Drawing.Point(174, 38);
            this.R4KButton.Name = "R4KButton";
            this.R4KButton.Size = new System.Drawing.Size(75, 26);
            this.R4KButton.TabIndex = 7;
            this.R4KButton.Text = "4K";
            this.R4KButton.UseVisualStyleBackColor = true;
            this.R4KButton.Click += new System.EventHandler(this.R4KButton_Click);
            // 
            // R8KButton
            // 
            this.R8KButton.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.R8KButton.Location = new System.Drawing.Point(255, 38);
            this.R8KButton.Name = "R8KButton";
            this.R8KButton.Size = new System.Drawing.Size(75, 26);
            this.R8KButton.TabIndex = 8;
            this.R8KButton.Text = "8K";
            this.R8KButton.UseVisualStyleBackColor = true;
            this.R8KButton.Click += new System.EventHandler(this.R8KButton_Click);
            // 
            // ExportAsImageForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(337, 71);
            this.Controls.Add(this.R8KButton);
            this.Controls.Add(this.R4KButton);
            this.Controls.Add(this.R2KButton);
            this.Controls.Add(this.R1080PButton);
            this.Controls.Add(this.GenerateButton);
            this.Controls.Add(this.HeightTextBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.WidthTextBox);
            this.Controls.Add(this.ResolutionLabel);
            this.Name = "ExportAsImageForm";
            this.ShowIcon = false;
            this.Text = "导出为图像";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label ResolutionLabel;
        private System.Windows.Forms.TextBox WidthTextBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox HeightTextBox;
        private System.Windows.Forms.Button GenerateButton;
        private System.Windows.Forms.Button R1080PButton;
        private System.Windows.Forms.Button R2KButton;
        private System.Windows.Forms.Button R4KButton;
        private System.Windows.Forms.Button R8KButton;
    }
}
