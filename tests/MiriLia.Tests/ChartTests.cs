using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static MiriLia.Tests.AppFixture;

namespace MiriLia.Tests
{
    [Collection("App")]
    public class ChartTests
    {
        /// <summary>
        /// The chart pixel of a point, one pixel inside the plot at the ends (the stand-in's
        /// ValueToPixelPosition is internal; PixelPositionToValue is linear).
        /// </summary>
        private static Point PixelOf(int index)
        {
            var area = Main.chart.ChartAreas[0];
            var points = Main.chart.Series["电压"].Points;
            double x0 = area.AxisX.PixelPositionToValue(0), x1 = area.AxisX.PixelPositionToValue(1000);
            double x = (points[index].XValue - x0) / (x1 - x0) * 1000 + (index == 0 ? 1 : index == points.Count - 1 ? -1 : 0);
            double y0 = area.AxisY.PixelPositionToValue(0), y1 = area.AxisY.PixelPositionToValue(1000);
            double y = ((area.AxisY.Minimum + area.AxisY.Maximum) / 2 - y0) / (y1 - y0) * 1000;
            return new Point((int)Math.Round(x), (int)Math.Round(y));
        }

        /// <summary>
        /// Moves to p and reads the readout in one step: the X pointer may rest over the chart too.
        /// </summary>
        private static string[] MoveTo(Point p)
        {
            return Ui(() =>
            {
                Invoke(Main, "chart_MouseMove", Main.chart, new MouseEventArgs(MouseButtons.None, 0, p.X, p.Y, 0));
                return new[] { "ThisPointDataLabel", "ThisPointVoltageLabel", "ThisPontCurrentLabel", "ThisPointPowerLabel",
                    "ThisPointOfCapacityLabel", "ThisPointOfEnergyLabel", "ThisPointTimeLabel" }.Select(n => Get<Control>(n).Text).ToArray();
            });
        }

        [Fact]
        public void CursorReadoutAndWheelZoom()
        {
            // 5.0/5.1/5.2/5.3 V at 1/2/3/4 A, 2 s apart.
            Records.Open(Records.Ramp());

            // Wheel up at point 1 halves the view around the cursor; wheel down resets it.
            var scale = Main.chart.ChartAreas[0].AxisX.ScaleView;
            Point at = Ui(() => PixelOf(1));
            double min = Ui(() => scale.ViewMinimum), max = Ui(() => scale.ViewMaximum);
            double cursor = Ui(() => Main.chart.ChartAreas[0].AxisX.PixelPositionToValue(at.X));
            Call("chData_MouseWheel", Main.chart, new MouseEventArgs(MouseButtons.None, 0, at.X, at.Y, 120));
            Assert.Equal(cursor - (max - min) / 4, Ui(() => scale.ViewMinimum), 9);
            Assert.Equal(cursor + (max - min) / 4, Ui(() => scale.ViewMaximum), 9);
            Call("chData_MouseWheel", Main.chart, new MouseEventArgs(MouseButtons.None, 0, at.X, at.Y, -120));
            Assert.Equal(min, Ui(() => scale.ViewMinimum), 9);
            Assert.Equal(max, Ui(() => scale.ViewMaximum), 9);

            // Outside the plot: no point.
            Assert.Equal(new[] { "Cursor not on a point", "N/A", "N/A", "N/A", "N/A", "N/A", "N/A" }, MoveTo(new Point(1, 1)));

            // The first point reads its own values at time 0, before anything was used.
            Assert.Equal(new[] { "Cursor at point 0", "5.0000V", "1.0000A", "5.0000W", "Capacity: 0.00%", "Energy: 0.00%", "0 d 00:00:00" },
                MoveTo(Ui(() => PixelOf(0))));
            // The last point is where the totals are reached.
            Assert.Equal(new[] { "Cursor at point 3", "5.3000V", "4.0000A", "21.200W", "Capacity: 100.00%", "Energy: 100.00%", "0 d 00:00:06" },
                MoveTo(Ui(() => PixelOf(3))));
        }
    }
}
