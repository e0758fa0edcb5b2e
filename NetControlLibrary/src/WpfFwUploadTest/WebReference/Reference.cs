namespace WpfFwUploadTest.WebReference {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="FirmwareService", Namespace="http://dravirix.com/services/FirmwareService")]
    public partial class FirmwareService : System.Web.Services.Protocols.SoapHttpClientProtocol {

        private System.Threading.SendOrPostCallback URLOperationCompleted;

        private bool useDefaultCredentialsSetExplicitly;

        public FirmwareService() {
            this.Url = global::NetControlLibrary.Properties.Settings.Default.NetControlLibrary_WebReference_FirmwareService;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public event URLCompletedEventHandler URLCompleted;
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://wsdl.dravirix.com/FirmwareService?action=URL", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("URLResponse", Namespace="http://xml.dravirix.com/schemas/soap/FirmwareService")]
        public URLResponse URL([System.Xml.Serialization.XmlElementAttribute(Namespace="http://xml.dravirix.com/schemas/soap/FirmwareService")] URLRequest URLRequest) {
            object[] results = this.Invoke("URL", new object[] {
                        URLRequest});
            return ((URLResponse)(results[0]));
        }
        
        public void URLAsync(URLRequest URLRequest) {
            this.URLAsync(URLRequest, null);
        }
        
        public void URLAsync(URLRequest URLRequest, object userState) {
            if ((this.URLOperationCompleted == null)) {
                this.URLOperationCompleted = new System.Threading.SendOrPostCallback(this.OnURLOperationCompleted);
            }
            this.InvokeAsync("URL", new object[] {
                        URLRequest}, this.URLOperationCompleted, userState);
        }
        
        private void OnURLOperationCompleted(object arg) {
            if ((this.URLCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.URLCompleted(this, new URLCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18408")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xml.dravirix.com/schemas/soap/FirmwareService")]
    public partial class URLRequest {
        
        private URLRequestBODY uRLRequestBODYField;
        
        public URLRequestBODY URLRequestBODY {
            get {
                return this.uRLRequestBODYField;
            }
            set {
                this.uRLRequestBODYField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18408")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xml.dravirix.com/schemas/soap/FirmwareService")]
    public partial class URLRequestBODY {
        
        private credentials credentialsField;
        
        private payload payloadField;
        
        public credentials Credentials {
            get {
                return this.credentialsField;
            }
            set {
                this.credentialsField = value;
            }
        }
        
        public payload Payload {
            get {
                return this.payloadField;
            }
            set {
                this.payloadField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18408")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xml.dravirix.com/schemas/soap/FirmwareService")]
    public partial class credentials {
        
        private string loginField;
        
        private string passwordField;
        
        public string login {
            get {
                return this.loginField;
            }
            set {
                this.loginField = value;
            }
        }
        
        public string password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18408")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xml.dravirix.com/schemas/soap/FirmwareService")]
    public partial class URLResponseBODY {
        
        private string uRLField;
        
        private CredentialsStatus credentialsStatusField;
        
        private RequestStatus requestStatusField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="anyURI")]
        public string URL {
            get {
                return this.uRLField;
            }
            set {
                this.uRLField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public CredentialsStatus CredentialsStatus {
            get {
                return this.credentialsStatusField;
            }
            set {
                this.credentialsStatusField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public RequestStatus RequestStatus {
            get {
                return this.requestStatusField;
            }
            set {
                this.requestStatusField = value;
            }
        }
    }
}
