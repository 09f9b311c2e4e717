namespace MiriLia
{
    partial class DiagramSettings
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
            this.TitleLabel = new System.Windows.Forms.Label();
            this.TitleTextBox = new System.Windows.Forms.TextBox();
            this.CurveWidthLabel = new System.Windows.Forms.Label();
            this.CurveWidthNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.VoltageCheckBox = new System.Windows.Forms.CheckBox();
            this.VoltageColorPanel = new System.Windows.Forms.Panel();
            this.VoltageColorButton = new System.Windows.Forms.Button();
            this.VoltageDefaultButton = new System.Windows.Forms.Button();
            this.CurrentCheckBox = new System.Windows.Forms.CheckBox();
            this.CurrentColorPanel = new System.Windows.Forms.Panel();
            this.CurrentColorButton = new System.Windows.Forms.Button();
            this.CurrentDefaultButton = new System.Windows.Forms.Button();
            this.EnergyProportionCheckBox = new System.Windows.Forms.CheckBox();
            this.EnergyProportionColorPanel = new System.Windows.Forms.Panel();
            this.EnergyProportionColorButton = new System.Windows.Forms.Button();
            this.EnergyProportionDefaultButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.CurveWidthNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // TitleLabel
            // 
            this.TitleLabel.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.TitleLabel.Location = new System.Drawing.Point(12, 12);
            this.TitleLabel.Size = new System.Drawing.Size(85, 20);
            this.TitleLabel.Text = "Title";
            this.TitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.TitleLabel.Name = "TitleLabel";
            this.TitleLabel.TabIndex = 0;
            // 
            // TitleTextBox
            // 
            this.TitleTextBox.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.TitleTextBox.Location = new System.Drawing.Point(100, 11);
            this.TitleTextBox.Size = new System.Drawing.Size(274, 23);
            this.TitleTextBox.Name = "TitleTextBox";
            this.TitleTextBox.TabIndex = 1;
            this.TitleTextBox.TextChanged += new System.EventHandler(this.TitleTextBox_TextChanged);
            // 
            // CurveWidthLabel
            // 
            this.CurveWidthLabel.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.CurveWidthLabel.Location = new System.Drawing.Point(12, 44);
            this.CurveWidthLabel.Size = new System.Drawing.Size(85, 20);
            this.CurveWidthLabel.Text = "Curve width";
            this.CurveWidthLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.CurveWidthLabel.Name = "CurveWidthLabel";
            this.CurveWidthLabel.TabIndex = 2;
            // 
            // CurveWidthNumericUpDown
            // 
            this.CurveWidthNumericUpDown.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.CurveWidthNumericUpDown.Location = new System.Drawing.Point(100, 43);
            this.CurveWidthNumericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.CurveWidthNumericUpDown.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.CurveWidthNumericUpDown.Size = new System.Drawing.Size(60, 23);
            this.CurveWidthNumericUpDown.Value = new decimal(new int[] { 2, 0, 0, 0 });
            this.CurveWidthNumericUpDown.Name = "CurveWidthNumericUpDown";
            this.CurveWidthNumericUpDown.TabIndex = 3;
            this.CurveWidthNumericUpDown.ValueChanged += new System.EventHandler(this.CurveWidthNumericUpDown_ValueChanged);
            // 
            // VoltageCheckBox
            // 
            this.VoltageCheckBox.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.VoltageCheckBox.Location = new System.Drawing.Point(12, 80);
            this.VoltageCheckBox.Size = new System.Drawing.Size(150, 24);
            this.VoltageCheckBox.Text = "Voltage curve";
            this.VoltageCheckBox.UseVisualStyleBackColor = true;
            this.VoltageCheckBox.Name = "VoltageCheckBox";
            this.VoltageCheckBox.TabIndex = 4;
            this.VoltageCheckBox.CheckedChanged += new System.EventHandler(this.VoltageCheckBox_CheckedChanged);
            // 
            // VoltageColorPanel
            // 
            this.VoltageColorPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.VoltageColorPanel.Location = new System.Drawing.Point(166, 81);
            this.VoltageColorPanel.Size = new System.Drawing.Size(40, 22);
            this.VoltageColorPanel.Name = "VoltageColorPanel";
            this.VoltageColorPanel.TabIndex = 5;
            // 
            // VoltageColorButton
            // 
            this.VoltageColorButton.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.VoltageColorButton.Location = new System.Drawing.Point(214, 80);
            this.VoltageColorButton.Size = new System.Drawing.Size(78, 24);
            this.VoltageColorButton.Text = "Colour...";
            this.VoltageColorButton.UseVisualStyleBackColor = true;
            this.VoltageColorButton.Name = "VoltageColorButton";
            this.VoltageColorButton.TabIndex = 6;
            this.VoltageColorButton.Click += new System.EventHandler(this.VoltageColorButton_Click);
            // 
            // VoltageDefaultButton
            // 
            this.VoltageDefaultButton.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.VoltageDefaultButton.Location = new System.Drawing.Point(296, 80);
            this.VoltageDefaultButton.Size = new System.Drawing.Size(78, 24);
            this.VoltageDefaultButton.Text = "Default";
            this.VoltageDefaultButton.UseVisualStyleBackColor = true;
            this.VoltageDefaultButton.Name = "VoltageDefaultButton";
            this.VoltageDefaultButton.TabIndex = 7;
            this.VoltageDefaultButton.Click += new System.EventHandler(this.VoltageDefaultButton_Click);
            // 
            // CurrentCheckBox
            // 
            this.CurrentCheckBox.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.CurrentCheckBox.Location = new System.Drawing.Point(12, 112);
            this.CurrentCheckBox.Size = new System.Drawing.Size(150, 24);
            this.CurrentCheckBox.Text = "Current curve";
            this.CurrentCheckBox.UseVisualStyleBackColor = true;
            this.CurrentCheckBox.Name = "CurrentCheckBox";
            this.CurrentCheckBox.TabIndex = 8;
            this.CurrentCheckBox.CheckedChanged += new System.EventHandler(this.CurrentCheckBox_CheckedChanged);
            // 
            // CurrentColorPanel
            // 
            this.CurrentColorPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.CurrentColorPanel.Location = new System.Drawing.Point(166, 113);
            this.CurrentColorPanel.Size = new System.Drawing.Size(40, 22);
            this.CurrentColorPanel.Name = "CurrentColorPanel";
            this.CurrentColorPanel.TabIndex = 9;
            // 
            // CurrentColorButton
            // 
            this.CurrentColorButton.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.CurrentColorButton.Location = new System.Drawing.Point(214, 112);
            this.CurrentColorButton.Size = new System.Drawing.Size(78, 24);
            this.CurrentColorButton.Text = "Colour...";
            this.CurrentColorButton.UseVisualStyleBackColor = true;
            this.CurrentColorButton.Name = "CurrentColorButton";
            this.CurrentColorButton.TabIndex = 10;
            this.CurrentColorButton.Click += new System.EventHandler(this.CurrentColorButton_Click);
            // 
            // CurrentDefaultButton
            // 
            this.CurrentDefaultButton.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.CurrentDefaultButton.Location = new System.Drawing.Point(296, 112);
            this.CurrentDefaultButton.Size = new System.Drawing.Size(78, 24);
            this.CurrentDefaultButton.Text = "Default";
            this.CurrentDefaultButton.UseVisualStyleBackColor = true;
            this.CurrentDefaultButton.Name = "CurrentDefaultButton";
            this.CurrentDefaultButton.TabIndex = 11;
            this.CurrentDefaultButton.Click += new System.EventHandler(this.CurrentDefaultButton_Click);
            // 
            // EnergyProportionCheckBox
            // 
            this.EnergyProportionCheckBox.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.EnergyProportionCheckBox.Location = new System.Drawing.Point(12, 144);
            this.EnergyProportionCheckBox.Size = new System.Drawing.Size(150, 24);
            this.EnergyProportionCheckBox.Text = "Energy proportion";
            this.EnergyProportionCheckBox.UseVisualStyleBackColor = true;
            this.EnergyProportionCheckBox.Name = "EnergyProportionCheckBox";
            this.EnergyProportionCheckBox.TabIndex = 12;
            this.EnergyProportionCheckBox.CheckedChanged += new System.EventHandler(this.EnergyProportionCheckBox_CheckedChanged);
            // 
            // EnergyProportionColorPanel
            // 
            this.EnergyProportionColorPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.EnergyProportionColorPanel.Location = new System.Drawing.Point(166, 145);
            this.EnergyProportionColorPanel.Size = new System.Drawing.Size(40, 22);
            this.EnergyProportionColorPanel.Name = "EnergyProportionColorPanel";
            this.EnergyProportionColorPanel.TabIndex = 13;
            // 
            // EnergyProportionColorButton
            // 
            this.EnergyProportionColorButton.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.EnergyProportionColorButton.Location = new System.Drawing.Point(214, 144);
            this.EnergyProportionColorButton.Size = new System.Drawing.Size(78, 24);
            this.EnergyProportionColorButton.Text = "Colour...";
            this.EnergyProportionColorButton.UseVisualStyleBackColor = true;
            this.EnergyProportionColorButton.Name = "EnergyProportionColorButton";
            this.EnergyProportionColorButton.TabIndex = 14;
            this.EnergyProportionColorButton.Click += new System.EventHandler(this.EnergyProportionColorButton_Click);
            // 
            // EnergyProportionDefaultButton
            // 
            this.EnergyProportionDefaultButton.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.EnergyProportionDefaultButton.Location = new System.Drawing.Point(296, 144);
            this.EnergyProportionDefaultButton.Size = new System.Drawing.Size(78, 24);
            this.EnergyProportionDefaultButton.Text = "Default";
            this.EnergyProportionDefaultButton.UseVisualStyleBackColor = true;
            this.EnergyProportionDefaultButton.Name = "EnergyProportionDefaultButton";
            this.EnergyProportionDefaultButton.TabIndex = 15;
            this.EnergyProportionDefaultButton.Click += new System.EventHandler(this.EnergyProportionDefaultButton_Click);
            // 
            // DiagramSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(386, 180);
            this.Controls.Add(this.EnergyProportionDefaultButton);
            this.Controls.Add(this.EnergyProportionColorButton);
            this.Controls.Add(this.EnergyProportionColorPanel);
            this.Controls.Add(this.EnergyProportionCheckBox);
            this.Controls.Add(this.CurrentDefaultButton);
            this.Controls.Add(this.CurrentColorButton);
            this.Controls.Add(this.CurrentColorPanel);
            this.Controls.Add(this.CurrentCheckBox);
            this.Controls.Add(this.VoltageDefaultButton);
            this.Controls.Add(this.VoltageColorButton);
            this.Controls.Add(this.VoltageColorPanel);
            this.Controls.Add(this.VoltageCheckBox);
            this.Controls.Add(this.CurveWidthNumericUpDown);
            this.Controls.Add(this.CurveWidthLabel);
            this.Controls.Add(this.TitleTextBox);
            this.Controls.Add(this.TitleLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DiagramSettings";
            this.ShowIcon = false;
            this.Text = "Diagram Settings";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DiagramSettings_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.CurveWidthNumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label TitleLabel;
        private System.Windows.Forms.TextBox TitleTextBox;
        private System.Windows.Forms.Label CurveWidthLabel;
        private System.Windows.Forms.NumericUpDown CurveWidthNumericUpDown;
        private System.Windows.Forms.CheckBox VoltageCheckBox;
        private System.Windows.Forms.Panel VoltageColorPanel;
        private System.Windows.Forms.Button VoltageColorButton;
        private System.Windows.Forms.Button VoltageDefaultButton;
        private System.Windows.Forms.CheckBox CurrentCheckBox;
        private System.Windows.Forms.Panel CurrentColorPanel;
        private System.Windows.Forms.Button CurrentColorButton;
        private System.Windows.Forms.Button CurrentDefaultButton;
        private System.Windows.Forms.CheckBox EnergyProportionCheckBox;
        private System.Windows.Forms.Panel EnergyProportionColorPanel;
        private System.Windows.Forms.Button EnergyProportionColorButton;
        private System.Windows.Forms.Button EnergyProportionDefaultButton;
    }
}
