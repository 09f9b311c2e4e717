namespace MiriLia
{
    partial class PDListenerForm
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
            this.StatusBarPanel = new System.Windows.Forms.Panel();
            this.CCStatusTitleLabel = new System.Windows.Forms.Label();
            this.CCStatusLabel = new System.Windows.Forms.Label();
            this.DrabetorRogerStatusTitleLabel = new System.Windows.Forms.Label();
            this.DrabetorRogerStatusLabel = new System.Windows.Forms.Label();
            this.BusTitleLabel = new System.Windows.Forms.Label();
            this.VoltageLabel = new System.Windows.Forms.Label();
            this.CurrentLabel = new System.Windows.Forms.Label();
            this.PowerLabel = new System.Windows.Forms.Label();
            this.TotalPacketCountLabel = new System.Windows.Forms.Label();
            this.ShowGoodCRCMessageCheckBox = new System.Windows.Forms.CheckBox();
            this.SaveAsButton = new System.Windows.Forms.Button();
            this.ClearListButton = new System.Windows.Forms.Button();
            this.ListenerExitButton = new System.Windows.Forms.Button();
            this.PacketSplitContainer = new System.Windows.Forms.SplitContainer();
            this.PDPacketsListView = new System.Windows.Forms.ListView();
            this.RawDataTextBox = new System.Windows.Forms.TextBox();
            this.DetailSplitContainer = new System.Windows.Forms.SplitContainer();
            this.HeaderListView = new System.Windows.Forms.ListView();
            this.DataObjectsListView = new System.Windows.Forms.ListView();
            this.HeaderFieldColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.HeaderValueColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.HeaderMeaningColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.ObjectFieldColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.ObjectValueColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.ObjectMeaningColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.StatusBarPanel.SuspendLayout();
            this.PacketSplitContainer.Panel1.SuspendLayout();
            this.PacketSplitContainer.Panel2.SuspendLayout();
            this.PacketSplitContainer.SuspendLayout();
            this.DetailSplitContainer.Panel1.SuspendLayout();
            this.DetailSplitContainer.Panel2.SuspendLayout();
            this.DetailSplitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // StatusBarPanel
            // 
            this.StatusBarPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.StatusBarPanel.Location = new System.Drawing.Point(0, 0);
            this.StatusBarPanel.Size = new System.Drawing.Size(1000, 72);
            this.StatusBarPanel.Controls.Add(this.ListenerExitButton);
            this.StatusBarPanel.Controls.Add(this.ClearListButton);
            this.StatusBarPanel.Controls.Add(this.SaveAsButton);
            this.StatusBarPanel.Controls.Add(this.ShowGoodCRCMessageCheckBox);
            this.StatusBarPanel.Controls.Add(this.TotalPacketCountLabel);
            this.StatusBarPanel.Controls.Add(this.PowerLabel);
            this.StatusBarPanel.Controls.Add(this.CurrentLabel);
            this.StatusBarPanel.Controls.Add(this.VoltageLabel);
            this.StatusBarPanel.Controls.Add(this.BusTitleLabel);
            this.StatusBarPanel.Controls.Add(this.DrabetorRogerStatusLabel);
            this.StatusBarPanel.Controls.Add(this.DrabetorRogerStatusTitleLabel);
            this.StatusBarPanel.Controls.Add(this.CCStatusLabel);
            this.StatusBarPanel.Controls.Add(this.CCStatusTitleLabel);
            this.StatusBarPanel.Name = "StatusBarPanel";
            this.StatusBarPanel.TabIndex = 0;
            // 
            // CCStatusTitleLabel
            // 
            this.CCStatusTitleLabel.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.CCStatusTitleLabel.Location = new System.Drawing.Point(8, 10);
            this.CCStatusTitleLabel.Size = new System.Drawing.Size(80, 22);
            this.CCStatusTitleLabel.Text = "CC Status:";
            this.CCStatusTitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.CCStatusTitleLabel.Name = "CCStatusTitleLabel";
            this.CCStatusTitleLabel.TabIndex = 1;
            // 
            // CCStatusLabel
            // 
            this.CCStatusLabel.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.CCStatusLabel.ForeColor = System.Drawing.Color.Gray;
            this.CCStatusLabel.Location = new System.Drawing.Point(90, 10);
            this.CCStatusLabel.Size = new System.Drawing.Size(170, 22);
            this.CCStatusLabel.Text = "N/A";
            this.CCStatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.CCStatusLabel.Name = "CCStatusLabel";
            this.CCStatusLabel.TabIndex = 2;
            // 
            // DrabetorRogerStatusTitleLabel
            // 
            this.DrabetorRogerStatusTitleLabel.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.DrabetorRogerStatusTitleLabel.Location = new System.Drawing.Point(270, 10);
            this.DrabetorRogerStatusTitleLabel.Size = new System.Drawing.Size(60, 22);
            this.DrabetorRogerStatusTitleLabel.Text = "Meter:";
            this.DrabetorRogerStatusTitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.DrabetorRogerStatusTitleLabel.Name = "DrabetorRogerStatusTitleLabel";
            this.DrabetorRogerStatusTitleLabel.TabIndex = 3;
            // 
            // DrabetorRogerStatusLabel
            // 
            this.DrabetorRogerStatusLabel.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.DrabetorRogerStatusLabel.ForeColor = System.Drawing.Color.Gray;
            this.DrabetorRogerStatusLabel.Location = new System.Drawing.Point(332, 10);
            this.DrabetorRogerStatusLabel.Size = new System.Drawing.Size(220, 22);
            this.DrabetorRogerStatusLabel.Text = "N/A";
            this.DrabetorRogerStatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.DrabetorRogerStatusLabel.Name = "DrabetorRogerStatusLabel";
            this.DrabetorRogerStatusLabel.TabIndex = 4;
            // 
            // BusTitleLabel
            // 
            this.BusTitleLabel.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.BusTitleLabel.Location = new System.Drawing.Point(8, 40);
            this.BusTitleLabel.Size = new System.Drawing.Size(80, 22);
            this.BusTitleLabel.Text = "Bus:";
            this.BusTitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BusTitleLabel.Name = "BusTitleLabel";
            this.BusTitleLabel.TabIndex = 5;
            // 
            // VoltageLabel
            // 
            this.VoltageLabel.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.VoltageLabel.ForeColor = System.Drawing.Color.DarkCyan;
            this.VoltageLabel.Location = new System.Drawing.Point(90, 40);
            this.VoltageLabel.Size = new System.Drawing.Size(85, 22);
            this.VoltageLabel.Text = "N/A";
            this.VoltageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.VoltageLabel.Name = "VoltageLabel";
            this.VoltageLabel.TabIndex = 6;
            // 
            // CurrentLabel
            // 
            this.CurrentLabel.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.CurrentLabel.ForeColor = System.Drawing.Color.DarkCyan;
            this.CurrentLabel.Location = new System.Drawing.Point(180, 40);
            this.CurrentLabel.Size = new System.Drawing.Size(85, 22);
            this.CurrentLabel.Text = "N/A";
            this.CurrentLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.CurrentLabel.Name = "CurrentLabel";
            this.CurrentLabel.TabIndex = 7;
            // 
            // PowerLabel
            // 
            this.PowerLabel.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.PowerLabel.ForeColor = System.Drawing.Color.DarkCyan;
            this.PowerLabel.Location = new System.Drawing.Point(270, 40);
            this.PowerLabel.Size = new System.Drawing.Size(85, 22);
            this.PowerLabel.Text = "N/A";
            this.PowerLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.PowerLabel.Name = "PowerLabel";
            this.PowerLabel.TabIndex = 8;
            // 
            // TotalPacketCountLabel
            // 
            this.TotalPacketCountLabel.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.TotalPacketCountLabel.Location = new System.Drawing.Point(380, 40);
            this.TotalPacketCountLabel.Size = new System.Drawing.Size(190, 22);
            this.TotalPacketCountLabel.Text = "Total: 0";
            this.TotalPacketCountLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.TotalPacketCountLabel.Name = "TotalPacketCountLabel";
            this.TotalPacketCountLabel.TabIndex = 9;
            // 
            // ShowGoodCRCMessageCheckBox
            // 
            this.ShowGoodCRCMessageCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ShowGoodCRCMessageCheckBox.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ShowGoodCRCMessageCheckBox.Location = new System.Drawing.Point(576, 24);
            this.ShowGoodCRCMessageCheckBox.Size = new System.Drawing.Size(120, 24);
            this.ShowGoodCRCMessageCheckBox.Text = "Show GoodCRC";
            this.ShowGoodCRCMessageCheckBox.UseVisualStyleBackColor = true;
            this.ShowGoodCRCMessageCheckBox.Name = "ShowGoodCRCMessageCheckBox";
            this.ShowGoodCRCMessageCheckBox.TabIndex = 10;
            this.ShowGoodCRCMessageCheckBox.CheckedChanged += new System.EventHandler(this.ShowGoodCRCMessageCheckBox_CheckedChanged);
            // 
            // SaveAsButton
            // 
            this.SaveAsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.SaveAsButton.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.SaveAsButton.Location = new System.Drawing.Point(700, 20);
            this.SaveAsButton.Size = new System.Drawing.Size(92, 30);
            this.SaveAsButton.Text = "Save As...";
            this.SaveAsButton.UseVisualStyleBackColor = true;
            this.SaveAsButton.Name = "SaveAsButton";
            this.SaveAsButton.TabIndex = 11;
            this.SaveAsButton.Click += new System.EventHandler(this.SaveAsButton_Click);
            // 
            // ClearListButton
            // 
            this.ClearListButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ClearListButton.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ClearListButton.Location = new System.Drawing.Point(798, 20);
            this.ClearListButton.Size = new System.Drawing.Size(92, 30);
            this.ClearListButton.Text = "Clear";
            this.ClearListButton.UseVisualStyleBackColor = true;
            this.ClearListButton.Name = "ClearListButton";
            this.ClearListButton.TabIndex = 12;
            this.ClearListButton.Click += new System.EventHandler(this.ClearListButton_Click);
            // 
            // ListenerExitButton
            // 
            this.ListenerExitButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ListenerExitButton.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ListenerExitButton.Location = new System.Drawing.Point(896, 20);
            this.ListenerExitButton.Size = new System.Drawing.Size(92, 30);
            this.ListenerExitButton.Text = "Exit";
            this.ListenerExitButton.UseVisualStyleBackColor = true;
            this.ListenerExitButton.Name = "ListenerExitButton";
            this.ListenerExitButton.TabIndex = 13;
            this.ListenerExitButton.Click += new System.EventHandler(this.ListenerExitButton_Click);
            // 
            // PacketSplitContainer
            // 
            this.PacketSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PacketSplitContainer.Location = new System.Drawing.Point(0, 72);
            this.PacketSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.PacketSplitContainer.Size = new System.Drawing.Size(1000, 578);
            this.PacketSplitContainer.SplitterDistance = 300;
            this.PacketSplitContainer.Panel1.Controls.Add(this.PDPacketsListView);
            this.PacketSplitContainer.Panel2.Controls.Add(this.DetailSplitContainer);
            this.PacketSplitContainer.Panel2.Controls.Add(this.RawDataTextBox);
            this.PacketSplitContainer.Name = "PacketSplitContainer";
            this.PacketSplitContainer.TabIndex = 14;
            // 
            // PDPacketsListView
            // 
            this.PDPacketsListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PDPacketsListView.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.PDPacketsListView.FullRowSelect = true;
            this.PDPacketsListView.HideSelection = false;
            this.PDPacketsListView.MultiSelect = false;
            this.PDPacketsListView.Location = new System.Drawing.Point(0, 0);
            this.PDPacketsListView.Size = new System.Drawing.Size(1000, 300);
            this.PDPacketsListView.UseCompatibleStateImageBehavior = false;
            this.PDPacketsListView.View = System.Windows.Forms.View.Details;
            this.PDPacketsListView.Name = "PDPacketsListView";
            this.PDPacketsListView.TabIndex = 15;
            this.PDPacketsListView.SelectedIndexChanged += new System.EventHandler(this.PDPacketsListView_SelectedIndexChanged);
            // 
            // RawDataTextBox
            // 
            this.RawDataTextBox.BackColor = System.Drawing.Color.White;
            this.RawDataTextBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.RawDataTextBox.Font = new System.Drawing.Font("Consolas", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RawDataTextBox.Location = new System.Drawing.Point(0, 0);
            this.RawDataTextBox.Multiline = true;
            this.RawDataTextBox.ReadOnly = true;
            this.RawDataTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.RawDataTextBox.Size = new System.Drawing.Size(1000, 44);
            this.RawDataTextBox.Name = "RawDataTextBox";
            this.RawDataTextBox.TabIndex = 16;
            // 
            // DetailSplitContainer
            // 
            this.DetailSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DetailSplitContainer.Location = new System.Drawing.Point(0, 44);
            this.DetailSplitContainer.Size = new System.Drawing.Size(1000, 230);
            this.DetailSplitContainer.SplitterDistance = 370;
            this.DetailSplitContainer.Panel1.Controls.Add(this.HeaderListView);
            this.DetailSplitContainer.Panel2.Controls.Add(this.DataObjectsListView);
            this.DetailSplitContainer.Name = "DetailSplitContainer";
            this.DetailSplitContainer.TabIndex = 17;
            // 
            // HeaderListView
            // 
            this.HeaderListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.HeaderFieldColumnHeader,
            this.HeaderValueColumnHeader,
            this.HeaderMeaningColumnHeader});
            this.HeaderListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.HeaderListView.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.HeaderListView.FullRowSelect = true;
            this.HeaderListView.HideSelection = false;
            this.HeaderListView.Location = new System.Drawing.Point(0, 0);
            this.HeaderListView.Size = new System.Drawing.Size(400, 230);
            this.HeaderListView.UseCompatibleStateImageBehavior = false;
            this.HeaderListView.View = System.Windows.Forms.View.Details;
            this.HeaderListView.Name = "HeaderListView";
            this.HeaderListView.TabIndex = 18;
            // 
            // DataObjectsListView
            // 
            this.DataObjectsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ObjectFieldColumnHeader,
            this.ObjectValueColumnHeader,
            this.ObjectMeaningColumnHeader});
            this.DataObjectsListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DataObjectsListView.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.DataObjectsListView.FullRowSelect = true;
            this.DataObjectsListView.HideSelection = false;
            this.DataObjectsListView.ShowItemToolTips = true;
            this.DataObjectsListView.Location = new System.Drawing.Point(0, 0);
            this.DataObjectsListView.Size = new System.Drawing.Size(400, 230);
            this.DataObjectsListView.UseCompatibleStateImageBehavior = false;
            this.DataObjectsListView.View = System.Windows.Forms.View.Details;
            this.DataObjectsListView.Name = "DataObjectsListView";
            this.DataObjectsListView.TabIndex = 19;
            // 
            // HeaderFieldColumnHeader
            // 
            this.HeaderFieldColumnHeader.Text = "Field";
            this.HeaderFieldColumnHeader.Width = 130;
            // 
            // HeaderValueColumnHeader
            // 
            this.HeaderValueColumnHeader.Text = "Value";
            this.HeaderValueColumnHeader.Width = 60;
            // 
            // HeaderMeaningColumnHeader
            // 
            this.HeaderMeaningColumnHeader.Text = "Meaning";
            this.HeaderMeaningColumnHeader.Width = 170;
            // 
            // ObjectFieldColumnHeader
            // 
            this.ObjectFieldColumnHeader.Text = "Field";
            this.ObjectFieldColumnHeader.Width = 400;
            // 
            // ObjectValueColumnHeader
            // 
            this.ObjectValueColumnHeader.Text = "Value";
            this.ObjectValueColumnHeader.Width = 90;
            // 
            // ObjectMeaningColumnHeader
            // 
            this.ObjectMeaningColumnHeader.Text = "Meaning";
            this.ObjectMeaningColumnHeader.Width = 150;
            // 
            // PDListenerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1000, 650);
            this.ControlBox = false;
            this.Controls.Add(this.PacketSplitContainer);
            this.Controls.Add(this.StatusBarPanel);
            this.MinimumSize = new System.Drawing.Size(800, 500);
            this.Name = "PDListenerForm";
            this.ShowIcon = false;
            this.Text = "PD Listener";
            this.StatusBarPanel.ResumeLayout(false);
            this.PacketSplitContainer.Panel1.ResumeLayout(false);
            this.PacketSplitContainer.Panel2.ResumeLayout(false);
            this.PacketSplitContainer.Panel2.PerformLayout();
            this.PacketSplitContainer.ResumeLayout(false);
            this.DetailSplitContainer.Panel1.ResumeLayout(false);
            this.DetailSplitContainer.Panel2.ResumeLayout(false);
            this.DetailSplitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel StatusBarPanel;
        private System.Windows.Forms.Label CCStatusTitleLabel;
        public System.Windows.Forms.Label CCStatusLabel;
        private System.Windows.Forms.Label DrabetorRogerStatusTitleLabel;
        public System.Windows.Forms.Label DrabetorRogerStatusLabel;
        private System.Windows.Forms.Label BusTitleLabel;
        public System.Windows.Forms.Label VoltageLabel;
        public System.Windows.Forms.Label CurrentLabel;
        public System.Windows.Forms.Label PowerLabel;
        public System.Windows.Forms.Label TotalPacketCountLabel;
        public System.Windows.Forms.CheckBox ShowGoodCRCMessageCheckBox;
        public System.Windows.Forms.Button SaveAsButton;
        public System.Windows.Forms.Button ClearListButton;
        public System.Windows.Forms.Button ListenerExitButton;
        private System.Windows.Forms.SplitContainer PacketSplitContainer;
        public System.Windows.Forms.ListView PDPacketsListView;
        private System.Windows.Forms.TextBox RawDataTextBox;
        private System.Windows.Forms.SplitContainer DetailSplitContainer;
        private System.Windows.Forms.ListView HeaderListView;
        private System.Windows.Forms.ListView DataObjectsListView;
        private System.Windows.Forms.ColumnHeader HeaderFieldColumnHeader;
        private System.Windows.Forms.ColumnHeader HeaderValueColumnHeader;
        private System.Windows.Forms.ColumnHeader HeaderMeaningColumnHeader;
        private System.Windows.Forms.ColumnHeader ObjectFieldColumnHeader;
        private System.Windows.Forms.ColumnHeader ObjectValueColumnHeader;
        private System.Windows.Forms.ColumnHeader ObjectMeaningColumnHeader;
    }
}
