using System.Drawing;
using System.Windows.Forms;

namespace MiriLia
{
    /// <summary>
    /// Borderless progress window for a record transfer. The caller fills label1, progressBar1
    /// and PercentLbl and shows and hides the form itself.
    /// </summary>
    public partial class ProgressForm : Form
    {
        public ProgressForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The form has no border of its own, so a thin frame keeps it apart from the white
        /// window behind it.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.DrawRectangle(Pens.Gray, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
        }
    }
}
