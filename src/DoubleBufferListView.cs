using System.Reflection;
using System.Windows.Forms;

namespace MiriLia
{
    public static class DoubleBufferListView
    {
        /// <summary>
        /// Switches the protected DoubleBuffered property of a list view, so that rows added at a
        /// high rate do not flicker.
        /// </summary>
        public static void DoubleBufferedListView(ListView listView, bool flag)
        {
            typeof(Control).GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(listView, flag, null);
        }
    }
}
