namespace MiriLia
{
    partial class AppLogForm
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
            this.AppLogTextBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // AppLogTextBox
            // 
            this.AppLogTextBox.BackColor = System.Drawing.Color.White;
            this.AppLogTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AppLogTextBox.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AppLogTextBox.Location = new System.Drawing.Point(0, 0);
            this.AppLogTextBox.MaxLength = 0;
            this.AppLogTextBox.Multiline = true;
            this.AppLogTextBox.Name = "AppLogTextBox";
            this.AppLogTextBox.ReadOnly = true;
            this.AppLogTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.AppLogTextBox.Size = new System.Drawing.Size(700, 450);
            this.AppLogTextBox.TabIndex = 0;
            this.AppLogTextBox.WordWrap = false;
            // 
            // AppLogForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(700, 450);
            this.Controls.Add(this.AppLogTextBox);
            this.Name = "AppLogForm";
            this.ShowIcon = false;
            this.Text = "Log";
            this.Shown += new System.EventHandler(this.AppLogForm_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public System.Windows.Forms.TextBox AppLogTextBox;
    }
}
