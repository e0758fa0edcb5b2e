/*
 * Declares WCF message contracts for moving streams. They cover a stream body with its length in a
 * header, an upload body whose headers identify stream and trace by UUID, and a request naming
 * stream, trace and offset. They also cover a one-flag upload result and a report that holds a
 * MemoryStream.
 */
using System.IO;
using System.ServiceModel;

namespace BraleTra.ServiceTypes
{
  [MessageContract]
  public class StreamInfo
  {
    [MessageHeader(MustUnderstand = true)] public long Length;
    [MessageBodyMember(Order = 1)] public Stream Stream;
  }

  [MessageContract]
  public class UploadStreamInfo
  {
    [MessageHeader(MustUnderstand = true)] public FileMetaData fileInfo;
    /// <summary>
    /// Everything else about the upload travels in headers, because a streamed WCF body can hold
    /// only the stream.
    /// </summary>
    [MessageBodyMember(Order = 1)] public System.IO.Stream Stream;
  }

  [MessageContract]
  public class FileMetaData
  {
    [MessageHeader(MustUnderstand = true)] public UUID streamUUID;
    [MessageHeader(MustUnderstand = true)] public UUID traceUUID;        
    [MessageHeader] public long Length;
  }

  [MessageContract]
  public class UploadRequest
  {
    [MessageHeader(MustUnderstand = true)] public bool result;
  }

  [MessageContract]
  public class StreamRequest
  {
    [MessageBodyMember] public UUID streamUUID;
    [MessageBodyMember] public UUID traceUUID;
    [MessageBodyMember] public long offset;
  }

  [MessageContract]
  public class ReportStreamInfo
  {
    [MessageHeader(MustUnderstand = true)] public long Length;
    [MessageBodyMember(Order = 1)] public System.IO.MemoryStream Stream;
  }
}
