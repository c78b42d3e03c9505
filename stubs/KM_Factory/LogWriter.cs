// Stand-in for the maker's KM_Factory library (no registry serves it): writes lines to a log
// file, appending or replacing it.
using System;
using System.IO;
using System.Text;
using KM_Factory.Exception;

namespace KM_Factory.Util
{
    public class LogWriter : IDisposable
    {
        private readonly StreamWriter writer;

        public LogWriter(string logFile, bool append)
        {
            try
            {
                this.writer = new StreamWriter(logFile, append, Encoding.UTF8);
            }
            catch (System.Exception e)
            {
                throw new ExceptionInformation(5, "LogWriter_001", "ログファイルを開けません => " + logFile, e);
            }
        }

        public void Write(string line)
        {
            try
            {
                this.writer.WriteLine(line);
            }
            catch (System.Exception e)
            {
                throw new ExceptionInformation(5, "LogWriter_002", "ログファイルに書き込めません", e);
            }
        }

        public void Dispose()
        {
            this.writer.Dispose();
        }
    }
}
