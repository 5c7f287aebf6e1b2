/*
 * Appends text lines to the end of a file through one write stream and writer held for the
 * object's lifetime. Appends and disposal lock on the instance, and appending after disposal
 * throws.
 */
using System;
using System.IO;

namespace GaldaZa
{
    public class Log : IDisposable
    {
        private readonly FileStream _stream;
        private readonly StreamWriter _writer;
        private bool _disposed;

        public Log(string fileName)
        {
            lock (this)
            {
                _stream = new FileStream(fileName, FileMode.OpenOrCreate, FileAccess.Write);
                _writer = new StreamWriter(_stream);
                // OpenOrCreate starts at position 0, so seeking to the end makes new lines follow
                // the existing content instead of overwriting it.
                _writer.BaseStream.Seek(0, SeekOrigin.End);
            }
        }

        public void Append(string text)
        {
            lock (this)
            {
                if (_disposed)
                    throw new ObjectDisposedException("Log", "Log has been disposed.");
                _writer.WriteLine(text);
            }
        }

        public void Dispose()
        {
            lock (this)
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            lock (this)
            {
                if (!_disposed)
                {
                    // Buffered lines are flushed only while the stream still accepts writes.
                    if (_stream.CanWrite)
                    {
                        _writer.Flush();
                        _writer.Close();
                    }
                    _stream.Close();
                }
                // Once set, later Dispose calls skip closing.
                _disposed = true;
            }
        }
    }
}
