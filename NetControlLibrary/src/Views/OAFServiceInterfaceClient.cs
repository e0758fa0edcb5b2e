using System.ServiceModel;
using System.ServiceModel.Channels;

namespace NetControlLibrary.Views
{
    /// <summary>
    /// Client of the options web service; the caller gives the binding and the address (the
    /// setting NetControlLibrary_OptionsService). The bodies, all in Namespace:
    /// request &lt;LatestOAFRequest&gt;&lt;OAFService&gt;&lt;machineid/&gt;&lt;serialnumber/&gt;&lt;/OAFService&gt;&lt;/LatestOAFRequest&gt;,
    /// reply &lt;LatestOAFResponse&gt;&lt;OAFReady&gt;0&lt;/OAFReady&gt;&lt;/LatestOAFResponse&gt; (0: options are ready);
    /// request &lt;DownloadLatestOAFRequest&gt; as above,
    /// reply &lt;DownloadLatestOAFResponse&gt;&lt;OAFFile&gt;&lt;root&gt;&lt;options&gt;&lt;option&gt;&lt;data/&gt;&lt;/option&gt;...
    /// with one option line ("%NAME%set,codedopt,...") in each data. The body types repeat their
    /// element names as XmlRoot for WCF implementations that take them from there (Mono).
    /// </summary>
    public class OAFServiceInterfaceClient : ClientBase<IOAFServiceInterface>, IOAFServiceInterface
    {
        public const string Namespace = "urn:options-service";

        public OAFServiceInterfaceClient(Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }

        public LatestOAFResponse LatestOAF(LatestOAF request)
        {
            return Channel.LatestOAF(request);
        }

        public DownloadLatestOAFResponse DownloadLatestOAF(DownloadLatestOAF request)
        {
            return Channel.DownloadLatestOAF(request);
        }
    }
}
