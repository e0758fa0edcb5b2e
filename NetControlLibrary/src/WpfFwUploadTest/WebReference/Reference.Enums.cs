using System;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace WpfFwUploadTest.WebReference
{
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18408")]
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xml.firmware.example/schemas/soap/FirmwareService")]
	public enum RequestStatus {
		
		/// <remarks/>
		successful,
		
		/// <remarks/>
		failed,
	}
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18408")]
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xml.firmware.example/schemas/soap/FirmwareService")]
	public enum CredentialsStatus {
		
		/// <remarks/>
		successful,
		
		/// <remarks/>
		failed,
	}
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18408")]
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xml.firmware.example/schemas/soap/FirmwareService")]
	public enum branch {
		
		/// <remarks/>
		Alpha,
		
		/// <remarks/>
		Beta,
		
		/// <remarks/>
		Release,
	}

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18408")]
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xml.firmware.example/schemas/soap/FirmwareService")]
	public enum versiontype {
		
		/// <remarks/>
		Stable,
		
		/// <remarks/>
		Latest,
	}

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.18408")]
	public delegate void URLCompletedEventHandler(object sender, URLCompletedEventArgs e);
}
