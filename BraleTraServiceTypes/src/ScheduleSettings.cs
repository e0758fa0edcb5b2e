/*
 * Defines the serializable settings for scheduled work. A TaskTemplate names a set of TaskSettings
 * and holds RinexConvertSettings, and each TaskSettings gives one task's type, output path, FTP
 * account, conversion and compression flags and attempt count. Both types serialize through their
 * private fields as data contracts. Both implement CopySettings by building a fresh instance and
 * passing it to CopySettingProperties.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace BraleTra.ServiceTypes
{
  [DataContract]
  public class TaskTemplate : EditedSettings
  {
    [DataMember] private string _templateId;
    [DataMember] private string _name;
    [DataMember] private bool _daily;
    /// <summary>
    /// A new template starts with an empty array, not null. DataContractSerializer does not run
    /// field initializers, so after deserialization the value comes only from the data.
    /// </summary>
    [DataMember] private TaskSettings[] _tasks = new TaskSettings[0];
    [DataMember] private RinexSettings _rinexConvertSettings = new RinexSettings();

    [Db, XmlIgnore] public string TemplateId { get { return _templateId; } set { _templateId = value; } }
    [Db, XmlIgnore] public string Name { get { return _name; } set { _name = value; } }

    [XmlIgnore]
    [Db]
    public bool Daily { get { return _daily; } set { _daily = value; } }
    public TaskSettings[] Tasks { get { return _tasks; } set { _tasks = value; } }
    public RinexSettings RinexConvertSettings { get { return _rinexConvertSettings; } set { _rinexConvertSettings = value; } }

    public override EditedSettings CopySettings()
    {
      TaskTemplate obj = new TaskTemplate();

      // Only an array of the same length is allocated, and its slots are null when
      // CopySettingProperties receives the copy. A null Tasks leaves the copy's empty default
      // array.
      if (Tasks != null)
        obj.Tasks = new TaskSettings[Tasks.Length];

      return CopySettingProperties(obj);
    }
  }
    
  [DataContract]
  public class TaskSettings : EditedSettings
  {
    [DataMember] private TaskType _type;
    [DataMember] private string _outputPath;
    [DataMember] private FtpAccount _ftpAccount;
    [DataMember] private bool _rinexConvert;
    [DataMember] private bool _zipCompress;
    /// <summary>
    /// Four attempts is the default only for instances built with new; a deserialized instance
    /// takes whatever value the data holds.
    /// </summary>
    [DataMember] private int _attempts = 4;

    public TaskType Type { get { return _type; } set { _type = value; } }
    public string OutputPath { get { return _outputPath; } set { _outputPath = value; } }
    public FtpAccount FtpAccount { get { return _ftpAccount; } set { _ftpAccount = value; } }
    public bool RinexConvert { get { return _rinexConvert; } set { _rinexConvert = value; } }
    public bool ZipCompress { get { return _zipCompress; } set { _zipCompress = value; } }
    public int Attempts { get { return _attempts; } set { _attempts = value; } }
    
    public override EditedSettings CopySettings()
    {
      return CopySettingProperties(new TaskSettings());
    }
  }
}
