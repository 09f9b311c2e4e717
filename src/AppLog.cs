using System;
using System.Text;

namespace MiriLia
{
    /// <summary>
    /// Timestamped log lines kept in memory; written from the auto-detect thread and read by the
    /// log window.
    /// </summary>
    public class AppLog
    {
        private StringBuilder Log = new StringBuilder();

        public void WriteLog(string text)
        {
            lock (Log)
            {
                Log.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff")).Append(' ').Append(text).Append("\r\n");
            }
        }

        public string GetLogString()
        {
            lock (Log)
            {
                return Log.ToString();
            }
        }
    }
}
