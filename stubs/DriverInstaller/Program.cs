// DriverInstaller: a plain stand-in for the meter's driver installer, started by the program's
// Driver > Install menu as driver/amd64.exe or driver/x86.exe. It is a test helper and NOT part
// of the program. It installs nothing: it says that no driver is needed here and exits.
using System.Windows.Forms;

namespace DriverInstaller
{
    static class Program
    {
        static void Main()
        {
            MessageBox.Show(
                "This system needs no driver.\nThe meter shows up as a CDC serial port (/dev/ttyACM*).",
                "Driver", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
