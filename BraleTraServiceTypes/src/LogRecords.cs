/*
 * Defines the data carried between service components for task status, task log entries,
 * per-subtask progress, task filters and receiver-to-template links. Most state lives in private
 * fields marked DataMember, so data contract serialization reads and writes those fields directly
 * rather than going through the property setters. The public properties are mostly plain
 * pass-throughs, with Db, XmlField and XmlIgnore markers on them. TaskStatusInfo and TaskLogRecord
 * both hold a TaskInfo for descriptive text, and TaskLogRecord adds read-only views over it that
 * need Info to be set first.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace BraleTra.ServiceTypes
{
  [DataContract]
  public class UpdateTaskStatusInfo
  {
  }

  public class SubTaskUpdate
  {
    [DataMember] private UUID _fileUuid;
    [DataMember] private UUID _subTaskUuid;
    [DataMember] private string _info;
    [DataMember] private Result _subTaskResult;
    /// <summary>
    /// Started is not cleared when a result arrives, so InProgress turns false only because
    /// SubTaskResult leaves Result.None.
    /// </summary>
    [DataMember] private bool _started;

    /// <summary>
    /// Type is an auto-property, so DataMember sits on the property itself rather than on a backing
    /// field as with the other members.
    /// </summary>
    [DataMember] public SubTaskType Type { get; set; }

    public UUID FileUuid { get { return _fileUuid; } set { _fileUuid = value; } }
    public UUID SubTaskUuid { get { return _subTaskUuid; } set { _subTaskUuid = value; } }
    public string Info { get { return _info; } set { _info = value; } }
    public Result SubTaskResult { get { return _subTaskResult; } set { _subTaskResult = value; } }
    public bool Started { get { return _started; } set { _started = value; } }
    /// <summary>
    /// Derived and not stored: true once started and while no result is set yet.
    /// </summary>
    public bool InProgress { get { return Started && SubTaskResult == Result.None; } }
  }

  [DataContract]
  public class TaskStatusInfo
  {
    [DataMember] private string _taskUuid;    
    [DataMember] private string _type;
    [DataMember] private DateTime _startedTime;
    [DataMember] private DateTime _finishedTime;
    [DataMember] private TaskStatus _state;
    [DataMember] private long _offset;
    [DataMember] private int _attempts;
    [DataMember] private TaskInfo _info;

    [Db]
    public string TaskUuid { get { return _taskUuid; } set { _taskUuid = value; } }
    /// <summary>
    /// Type is the only property here without the Db marker.
    /// </summary>
    public string Type { get { return _type; } set { _type = value; } }
    [Db] public DateTime StartedTime { get { return _startedTime; } set { _startedTime = value; } }
    [Db] public DateTime FinishedTime { get { return _finishedTime; } set { _finishedTime = value; } }
    [Db] public TaskStatus State { get { return _state; } set { _state = value; } }
    [Db] public long Offset { get { return _offset; } set { _offset = value; } }
    [Db] public int Attempts { get { return _attempts; } set { _attempts = value; } }
    [XmlField, Db] public TaskInfo Info { get { return _info; } set { _info = value; } }
  }

  /// <summary>
  /// Holds only text, including the operation time, which is kept as a preformatted string rather
  /// than a DateTime. It is shared by TaskStatusInfo and TaskLogRecord.
  /// </summary>
  [DataContract]
  public class TaskInfo {
    [DataMember] private string _paramDescription;    
    [DataMember] private string _taskDescription;    
    [DataMember] private string _operationTimeString;
    [DataMember] private string _info;

    public string TaskDescription { get { return _taskDescription; } set { _taskDescription = value; } }    
    public string ParamDescription { get { return _paramDescription; } set { _paramDescription = value; } }
    public string OperationTimeString { get { return _operationTimeString; } set { _operationTimeString = value; } }
    public string Info { get { return _info; } set { _info = value; } }
  }

  /// <summary>
  /// Links a receiver, task and file to the template they run with.
  /// </summary>
  [DataContract]
  public class GroupTaskSettings {
    [DataMember] private string _receiverId;
    [DataMember] private string _taskUuid;
    [DataMember] private string _fileUuid;
    [DataMember] private TaskTemplate _tasksSettings;

    public string ReceiverId     { get { return _receiverId; }    set { _receiverId = value;    } }  
    public string TaskUuid       { get { return _taskUuid; }      set { _taskUuid = value;      } }
    public string FileUuid       { get { return _fileUuid; }      set { _fileUuid = value;      } }
    public TaskTemplate TasksSettings { get { return _tasksSettings; } set { _tasksSettings = value; } }
  }

  [DataContract]
  public class TaskLogRecord
  {
    [DataMember] private TaskStatus _state;
    [DataMember] private string _fileName;
    [DataMember] private long _fileSize;
    [DataMember] private TaskInfo _info;

    [Db] public TaskStatus State { get { return _state; } set { _state = value; } }
    [Db] public string FileName { get { return _fileName; } set { _fileName = value; } }
    [Db] public long FileSize { get { return _fileSize; } set { _fileSize = value; } }
    [XmlField, Db] public TaskInfo Info { get { return _info; } set { _info = value; } }
    /// <summary>
    /// As an auto-property, ReceiverId carries DataMember itself, alongside the field-based members
    /// above.
    /// </summary>
    [DataMember, Db] public string ReceiverId { get; set; }

    /// <summary>
    /// For example, FileSize 1536 gives "name (1.50 KB)". It is read-only, so it is excluded from
    /// XML.
    /// </summary>
    [XmlIgnore]
    public string FileNameAndSize
    {
      get
      {
        // ConvertBytes splits the byte count into a numeric Digit and a Unit label, which the next
        // line formats.
        Utilities.BytesConv bConv = Utilities.ConvertBytes(FileSize);
        // InvariantCulture keeps the decimal point as "." whatever the thread culture is, so 1536
        // bytes gives "1.50" and not "1,50". The format shows two decimal places.
        return string.Format(CultureInfo.InvariantCulture, "{0} ({1:0.00} {2})", FileName, bConv.Digit, bConv.Unit);
      }
    }
    
    /// <summary>
    /// This and the two members below read straight through Info, so Info must be set before they
    /// are used.
    /// </summary>
    [XmlIgnore]
    public string StatusInfo {get { return Info.Info; }}

    [XmlIgnore]
    public string TaskDescription {get { return Info.TaskDescription; }}

    [XmlIgnore]
    public string TaskParameters {get { return Info.ParamDescription; }}
  }

  /// <summary>
  /// Filter criteria made of a time period and a receiver id.
  /// </summary>
  public class TaskFilter
  {
    [DataMember] private string _receiverId;
    
    public TimePeriod TimePeriod { get; set; }
    public string ReceiverId { get { return _receiverId; } set { _receiverId = value; } }
  }
}
