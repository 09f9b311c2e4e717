/*
 * Renders the parent form's chart to a BMP file at a chosen resolution. It resizes the chart
 * temporarily, saves it to a path picked through a save dialog, and then restores the chart's old
 * size. The preset buttons only fill in the width and height boxes. GenerateButton_Click does the
 * work and closes the form before each return.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing;


namespace MiriLia
{
    public partial class ExportAsImageForm : Form
    {
        /// <summary>
        /// Owner form providing the chart, the save dialog and localized strings.
        /// </summary>
        private MainForm Parent;

        public ExportAsImageForm(MainForm parent)
        {
            InitializeComponent();
            Parent = parent;
        }
        private void GenerateButton_Click(object sender, EventArgs e)
        {
            int width = 0; 
            int height = 0;
            try
            {
                width = Int32.Parse(WidthTextBox.Text);
                height = Int32.Parse(HeightTextBox.Text);
                // Both sides must be at least 1000, and the boxes hold at most four characters, so
                // accepted sizes run from 1000 to 9999; the throw routes this case into the same
                // message as unparsable text.
                if (width < 1000 || height < 1000)
                {
                    throw new Exception();
                }
            }
            catch (Exception ignored)
            {
                MessageBox.Show(
                    Parent.resourceManager.GetString("HintInvalidOnlineRecordSettings"),
                    Parent.resourceManager.GetString("Hint"));
                // Invalid input closes the form instead of letting the user correct the values.
                Close();
                return;
            }
            // The chart is resized before the dialog so that SaveImage renders at the requested
            // pixel size; oldSize is restored on every path.
            Size oldSize = Parent.chart.Size;
            Parent.chart.Size = new Size(width, height);
            string path = Parent.ShowSaveFileDialog("Bitmap(*.bmp)|*.bmp");
            // A null path is a cancelled save.
            if (path == null)
            {
                Parent.chart.Size = oldSize;
                Close();
                return;
            }
            try
            {
                Parent.chart.SaveImage(path, ImageFormat.Bmp);
            }
            catch (Exception ignored)
            {
                MessageBox.Show(Parent.resourceManager.GetString("ErrorIoccerredDuringWritingTheFile"));
            }
            Parent.chart.Size = oldSize;
            Close();
        }

        /// <summary>
        /// Each preset meets the 1000 minimum in both dimensions, so it passes the check in
        /// GenerateButton_Click.
        /// </summary>
        private void R1080PButton_Click(object sender, EventArgs e)
        {
            WidthTextBox.Text = "1920";
            HeightTextBox.Text = "1080";
        }

        private void R2KButton_Click(object sender, EventArgs e)
        {
            WidthTextBox.Text = "2560";
            HeightTextBox.Text = "1440";
        }

        private void R4KButton_Click(object sender, EventArgs e)
        {
            WidthTextBox.Text = "4096";
            HeightTextBox.Text = "2160";
        }

        private void R8KButton_Click(object sender, EventArgs e)
        {
            WidthTextBox.Text = "7680";
            HeightTextBox.Text = "4320";
        }
    }
}
