namespace FenvaFen.ServiceReference3 {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ServiceReference3.IStreamPoint")]
    public interface IStreamPoint {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IStreamPoint/DownloadStream", ReplyAction="http://tempuri.org/IStreamPoint/DownloadStreamResponse")]
        StreamInfo DownloadStream(StreamRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IStreamPoint/DownloadReportStream", ReplyAction="http://tempuri.org/IStreamPoint/DownloadReportStreamResponse")]
        ReportStreamInfo DownloadReportStream(StreamRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IStreamPoint/UploadStream", ReplyAction="http://tempuri.org/IStreamPoint/UploadStreamResponse")]
        UploadRequest UploadStream(UploadStreamInfo request);
    }
}
