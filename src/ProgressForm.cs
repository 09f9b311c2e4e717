using System.Windows.Forms;

namespace MiriLia
{
    /// <summary>
    /// Progress window for a record transfer. The caller fills label1, progressBar1
    /// and PercentLbl and shows and hides the form itself.
    /// </summary>
    public partial class ProgressForm : Form
    {
        public ProgressForm()
        {
            InitializeComponent();
        }
    }
}
