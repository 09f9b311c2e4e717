/*
 * Loads the main form's chart settings into the controls, then writes each edit straight back to
 * parent.AppSettings or parent.DiagramTitle and has the main form redraw. The constructor fills
 * every control before setting Loaded. The checkbox, width and title handlers check Loaded so that
 * this filling is not treated as an edit. The colour buttons fire only on clicks, so they skip
 * that check. Colour edits go through Pick_Color, and every curve change ends in
 * Apply_Curve_Settings.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MiriLia
{
    /// <summary>
    /// Edits the chart's curve visibility, colours, line width and title. Every change is stored
    /// in the settings at once and applied to the chart through the main form.
    /// </summary>
    public partial class DiagramSettings : Form
    {
        private MainForm parent;
        /// <summary>
        /// Set once the controls show the stored values, so filling them does not write the
        /// settings back.
        /// </summary>
        private bool Loaded;

        public DiagramSettings(MainForm parentForm)
        {
            InitializeComponent();
            parent = parentForm;

            VoltageCheckBox.Checked = parent.AppSettings.IsVoltageCurveEnabled;
            CurrentCheckBox.Checked = parent.AppSettings.IsCurrentCurveEnabled;
            EnergyProportionCheckBox.Checked = parent.AppSettings.IsEnergyProportionCurveEnabled;
            // This only reads the stored colours into the three swatch panels, so it is safe to
            // call before Loaded is set.
            Show_Curve_Colors();

            // CurveWidth is kept as a string, so "2" parses to 2. int.Parse throws on text that is
            // not an integer, and the Value setter throws outside the designer's 1 to 10 range.
            CurveWidthNumericUpDown.Value = int.Parse(parent.AppSettings.CurveWidth);

            TitleTextBox.Text = parent.DiagramTitle;
            // This is set last, after every control holds its stored value. Set earlier, the
            // Checked, Value and Text assignments above would write the same values back and
            // redraw the chart during construction.
            Loaded = true;
        }

        private void Show_Curve_Colors()
        {
            VoltageColorPanel.BackColor = parent.AppSettings.VoltageCurveColor;
            CurrentColorPanel.BackColor = parent.AppSettings.CurrentCurveColor;
            EnergyProportionColorPanel.BackColor = parent.AppSettings.EnergyProportionColor;
        }

        private void Apply_Curve_Settings()
        {
            // The panels are refreshed from the settings rather than from the dialog, which also
            // covers the Default buttons, whose new colour exists only in the settings object.
            Show_Curve_Colors();
            parent.Chart_Apply_Settings();
        }

        /// <summary>
        /// Returns Color.Empty when the dialog is cancelled.
        /// </summary>
        private Color Pick_Color(Color current)
        {
            using (ColorDialog dialog = new ColorDialog())
            {
                dialog.Color = current;
                dialog.FullOpen = true;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    return dialog.Color;
                }
            }
            // This is reached whenever the dialog result is not OK. Every caller checks IsEmpty
            // and then leaves the stored colour and the chart untouched.
            return Color.Empty;
        }

        private void VoltageCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (!Loaded)
                return;
            parent.AppSettings.IsVoltageCurveEnabled = VoltageCheckBox.Checked;
            Apply_Curve_Settings();
        }

        private void CurrentCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (!Loaded)
                return;
            parent.AppSettings.IsCurrentCurveEnabled = CurrentCheckBox.Checked;
            Apply_Curve_Settings();
        }

        private void EnergyProportionCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (!Loaded)
                return;
            parent.AppSettings.IsEnergyProportionCurveEnabled = EnergyProportionCheckBox.Checked;
            Apply_Curve_Settings();
        }

        private void VoltageColorButton_Click(object sender, EventArgs e)
        {
            Color color = Pick_Color(parent.AppSettings.VoltageCurveColor);
            if (color.IsEmpty)
                return;
            parent.AppSettings.VoltageCurveColor = color;
            Apply_Curve_Settings();
        }

        private void CurrentColorButton_Click(object sender, EventArgs e)
        {
            Color color = Pick_Color(parent.AppSettings.CurrentCurveColor);
            if (color.IsEmpty)
                return;
            parent.AppSettings.CurrentCurveColor = color;
            Apply_Curve_Settings();
        }

        private void EnergyProportionColorButton_Click(object sender, EventArgs e)
        {
            Color color = Pick_Color(parent.AppSettings.EnergyProportionColor);
            if (color.IsEmpty)
                return;
            parent.AppSettings.EnergyProportionColor = color;
            Apply_Curve_Settings();
        }

        private void VoltageDefaultButton_Click(object sender, EventArgs e)
        {
            // The restore method changes the colour inside the settings object, and
            // Apply_Curve_Settings then copies it to the panel and the chart.
            parent.AppSettings.VoltageCurveColorRestoreDefault();
            Apply_Curve_Settings();
        }

        private void CurrentDefaultButton_Click(object sender, EventArgs e)
        {
            parent.AppSettings.CurrentCurveColorRestoreDefault();
            Apply_Curve_Settings();
        }

        private void EnergyProportionDefaultButton_Click(object sender, EventArgs e)
        {
            parent.AppSettings.EnergyProportionColorRestoreDefault();
            Apply_Curve_Settings();
        }

        /// <summary>
        /// The box only holds whole numbers from 1 to 10, so CurveWidth always parses as an int.
        /// </summary>
        private void CurveWidthNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (!Loaded)
                return;
            // Value is a decimal holding a whole number, so a box showing 3 is stored as "3". This
            // is the same form the constructor parses with int.Parse.
            parent.AppSettings.CurveWidth = ((int)CurveWidthNumericUpDown.Value).ToString();
            Apply_Curve_Settings();
        }

        private void TitleTextBox_TextChanged(object sender, EventArgs e)
        {
            if (!Loaded)
                return;
            parent.DiagramTitle = TitleTextBox.Text;
            // A title edit redraws only the title through Chart_Apply_Title, not the whole curve
            // setup.
            parent.Chart_Apply_Title();
        }

        private void DiagramSettings_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Closing sets the main form's DiagramSettingsButton Enabled again.
            parent.DiagramSettingsButton.Enabled = true;
        }
    }
}
