// Stand-in for the maker's KM_Factory library (no registry serves it): writes an
// ExceptionInformation to the log as one line.
using System;
using KM_Factory.Util;

namespace KM_Factory.Exception
{
    public class ExceptionLogWriter : IDisposable
    {
        private readonly ExceptionInformation information;
        private readonly LogWriter writer;

        public ExceptionLogWriter(ExceptionInformation information, string logFile, bool append)
        {
            this.information = information;
            this.writer = new LogWriter(logFile, append);
        }

        /// <summary>
        /// time, level, id, message and the inner exception's message, separated by tabs
        /// </summary>
        public void Write()
        {
            string inner = this.information.InnerException == null ? string.Empty : this.information.InnerException.Message;
            this.writer.Write(string.Join("\t", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"),
                this.information.Level, this.information.Id, this.information.Message, inner));
        }

        public void WriteNewLine(int count)
        {
            for (int i = 0; i < count; i++)
            {
                this.writer.Write(string.Empty);
            }
        }

        public void Dispose()
        {
            this.writer.Dispose();
        }
    }
}
