/*
 * Writes raw byte blocks to a log file. StartLog creates or truncates the file and stores its
 * directory in Config.Instance.LastPathLogFile. WriteFile needs StartLog first and flushes after
 * every block, so each block reaches the file at once.
 */
using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;

namespace NetControlLibrary
{
  internal class RawLogger: IDisposable
  {

    FileStream _logFile;
    private bool _disposed;

    public void StartLog(string fileName)
    {
      if (string.IsNullOrEmpty(fileName))
      {
        throw new ArgumentException("fileName");
      }
      Config.Instance.LastPathLogFile = Path.GetDirectoryName(fileName);
      _logFile = new FileStream(fileName, FileMode.Create, FileAccess.Write);
    }

    public void StopLog()
    {
      _logFile.Close();
    }

    public void WriteFile(byte[] data)
    {
      _logFile.Write(data, 0, data.Length);
      _logFile.Flush();
    }

    ~RawLogger()
    {
      Dispose(false);
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    private void Dispose(bool disposing)
    {
      if (_disposed)
      {
        return;
      }
      // Only an explicit Dispose releases the stream; the finalizer path leaves it alone.
      if (disposing)
      {
        if (_logFile != null)
        {
          _logFile.Dispose();
        }
      }
      _disposed = true;
    }
  }
}
