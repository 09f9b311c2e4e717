using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static MiriLia.Tests.AppFixture;

namespace MiriLia.Tests
{
    /// <summary>
    /// Runs last: after "Enter Boot" the program waits for the meter's boot drive for good.
    /// </summary>
    [Collection("Firmware")]
    public class FirmwareTests
    {
        [Fact]
        public void FirmwareUpdateAsksThenSendsEnterBootAndWaitsForTheDrive()
        {
            const string confirm = "The device firmware is about to be updated:\r\n1.79.0-->1.79.0\r\nContinue?";
            Begin("固件升级ToolStripMenuItem_Click");
            Assert.Equal(confirm, AnswerMessageBox("No"));
            Thread.Sleep(300);
            Ui(() => { });
            Assert.DoesNotContain(Ui(() => Application.OpenForms.Cast<Form>().ToArray()), f => f is FirmwareUpdateForm);
            Assert.DoesNotContain("Enter Boot", MeterCommands());
            Assert.True(Get<bool>("DeviceConnected"));

            Begin("固件升级ToolStripMenuItem_Click");
            Assert.Equal(confirm, AnswerMessageBox("Yes"));
            var form = WaitForForm<FirmwareUpdateForm>();
            WaitUntil(() => MeterCommands().Contains("Enter Boot"), 10000, "Enter Boot");
            WaitUntil(() => Ui(() => form.StatusLabel.Text) == "Waiting for the device to enter boot mode...", 10000, "the waiting status");
            Assert.Equal("Current firmware version: 1.79.0", Ui(() => form.TargetOringinalVersionLabel.Text));
            Assert.Equal("Firmware update", Ui(() => form.Text));
            // The program would wait for the boot drive for good, and then the test run could not
            // end: a timer tick that throws inside that wait loop ends it.
            Ui(() =>
            {
                var timer = new System.Windows.Forms.Timer { Interval = 10 };
                timer.Tick += (s, e) => { timer.Stop(); throw new System.OperationCanceledException("end of the boot-drive wait"); };
                timer.Start();
            });
        }
    }
}
