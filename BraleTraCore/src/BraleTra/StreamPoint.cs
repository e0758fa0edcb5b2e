/*
 * Exposes stream download and upload as a service. Each call gets a fresh instance, and the upload
 * and download calls go straight to the shared StreamManager instance. The report download returns
 * null without doing any work.
 */
namespace BraleTra
{
    using System.ServiceModel;

    using BraleTra.Core.Stream;
    using BraleTra.ServiceTypes;

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    public class StreamPoint : IStreamPoint
    {
        public StreamInfo DownloadStream(StreamRequest request)
        {
            return StreamManager.Instance.DownloadStream(request);
        }

        public ReportStreamInfo DownloadReportStream(StreamRequest request)
        {
            return null;
        }

        public UploadRequest UploadStream(UploadStreamInfo stream)
        {
            return StreamManager.Instance.UploadStream(stream);
        }
    }
}
