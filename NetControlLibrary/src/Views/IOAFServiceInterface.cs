using System.ServiceModel;

namespace NetControlLibrary.Views
{
    /// <summary>
    /// The options web service (SOAP 1.1, document/literal, bare): whether new options wait on the
    /// server for a receiver, and those options.
    /// </summary>
    [ServiceContract(Namespace = OAFServiceInterfaceClient.Namespace)]
    public interface IOAFServiceInterface
    {
        [XmlSerializerFormat]
        [OperationContract(Action = OAFServiceInterfaceClient.Namespace + "/LatestOAF", ReplyAction = "*")]
        LatestOAFResponse LatestOAF(LatestOAF request);

        [XmlSerializerFormat]
        [OperationContract(Action = OAFServiceInterfaceClient.Namespace + "/DownloadLatestOAF", ReplyAction = "*")]
        DownloadLatestOAFResponse DownloadLatestOAF(DownloadLatestOAF request);
    }
}
