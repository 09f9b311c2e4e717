using System;
using System.Windows.Forms;

namespace MiriLia
{
    /// <summary>
    /// Shows the application log. The caller puts the text into AppLogTextBox.
    /// </summary>
    public partial class AppLogForm : Form
    {
        public AppLogForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The text box takes the focus when the form opens, which would select the whole log.
        /// </summary>
        private void AppLogForm_Shown(object sender, EventArgs e)
        {
            AppLogTextBox.Select(0, 0);
        }
    }
}
