using System;
using System.Windows.Forms;

namespace MiriLia
{
    static class Program
    {
        /// <summary>
        /// MainForm's constructor shows the window and starts its threads itself.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
