using System.Windows.Forms;

namespace MiriLia
{
    /// <summary>
    /// Status window of a firmware update. The caller fills the three labels while the update
    /// runs and hides the form at the end, so it has no close box.
    /// </summary>
    public partial class FirmwareUpdateForm : Form
    {
        public FirmwareUpdateForm()
        {
            InitializeComponent();
        }
    }
}
