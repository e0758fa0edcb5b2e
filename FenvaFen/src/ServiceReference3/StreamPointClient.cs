/*
 * Proxy for the hub's stream service, built on ClientBase so every call goes through base.Channel.
 * The interface methods take and return message objects and are implemented explicitly, so they
 * are hidden on the class. The public overloads pack plain arguments into those messages and
 * unpack the reply: the download hands back the stream through a ref argument and returns its
 * length, and the upload returns only the reply's result flag.
 */
namespace FenvaFen.ServiceReference3 {
    
    
    /// <summary>
    /// Client of the hub's StreamPoint service, written by hand in the shape of the generated
    /// clients: DownloadStream hands the stream back through a ref argument, UploadStream returns
    /// the hub's result.
    /// </summary>
    public class StreamPointClient : System.ServiceModel.ClientBase<FenvaFen.ServiceReference3.IStreamPoint>, FenvaFen.ServiceReference3.IStreamPoint {
        
        /// <summary>
        /// Uses ClientBase's default lookup of an endpoint for IStreamPoint in the application
        /// configuration.
        /// </summary>
        public StreamPointClient() {
        }
        
        /// <summary>
        /// Client.StreamClientBinding and Client.StreamEndpoint give a matching configuration name
        /// and address for this constructor.
        /// </summary>
        public StreamPointClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        FenvaFen.ServiceReference3.StreamInfo FenvaFen.ServiceReference3.IStreamPoint.DownloadStream(FenvaFen.ServiceReference3.StreamRequest request) {
            return base.Channel.DownloadStream(request);
        }
        
        /// <summary>
        /// Builds a StreamRequest from the offset and the two UUIDs, then returns the reply's
        /// Length and passes its Stream out unread; reading the stream is left to the caller.
        /// </summary>
        public long DownloadStream(long offset, BraleTra.ServiceTypes.UUID streamUUID, BraleTra.ServiceTypes.UUID traceUUID, ref System.IO.Stream Stream) {
            FenvaFen.ServiceReference3.StreamInfo retVal = ((FenvaFen.ServiceReference3.IStreamPoint)(this)).DownloadStream(new FenvaFen.ServiceReference3.StreamRequest(offset, streamUUID, traceUUID));
            Stream = retVal.Stream;
            return retVal.Length;
        }
        
        /// <summary>
        /// Unlike DownloadStream, this method passes the request message through and returns the
        /// whole reply.
        /// </summary>
        public FenvaFen.ServiceReference3.ReportStreamInfo DownloadReportStream(FenvaFen.ServiceReference3.StreamRequest request) {
            return base.Channel.DownloadReportStream(request);
        }
        
        FenvaFen.ServiceReference3.UploadRequest FenvaFen.ServiceReference3.IStreamPoint.UploadStream(FenvaFen.ServiceReference3.UploadStreamInfo request) {
            return base.Channel.UploadStream(request);
        }
        
        /// <summary>
        /// Wraps the metadata and the stream in one UploadStreamInfo message; the bool is the hub's
        /// reply, not a local check of the upload.
        /// </summary>
        public bool UploadStream(BraleTra.ServiceTypes.FileMetaData fileInfo, System.IO.Stream Stream) {
            return ((FenvaFen.ServiceReference3.IStreamPoint)(this)).UploadStream(new FenvaFen.ServiceReference3.UploadStreamInfo(fileInfo, Stream)).result;
        }
    }
}
