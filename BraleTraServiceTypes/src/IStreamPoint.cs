using System.ServiceModel;

namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// File bytes between hub and client: a download continues from an offset of the stream that
    /// FileDownloadCache opened; an upload (firmware) goes to the stream ReceiverUpdateFwFromFile
    /// opened, named in the FileMetaData header.
    /// </summary>
    [ServiceContract]
    public interface IStreamPoint
    {
        [OperationContract]
        StreamInfo DownloadStream(StreamRequest request);

        [OperationContract]
        ReportStreamInfo DownloadReportStream(StreamRequest request);

        [OperationContract]
        UploadRequest UploadStream(UploadStreamInfo request);
    }
}
