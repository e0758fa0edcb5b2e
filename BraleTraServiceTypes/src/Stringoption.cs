/*
 * Provides serializable option values that pair a checked flag and a description, held in an
 * Option, with a typed value: int, double, string or DateTime. Each wrapper starts with its own
 * new Option, though the setter also accepts null. DoubleOption also exposes the flag and
 * description directly by forwarding to that Option.
 */
using System;
using System.Runtime.Serialization;

namespace BraleTra.ServiceTypes
{
  [DataContract]
  public class Option
  {
    [DataMember] private bool _checked;    
    [DataMember] private string _description;    

    public bool Checked     { get { return _checked; }      set { _checked = value;      } }
    public string Description { get { return _description; }  set { _description = value;  } }
  }
    
  [DataContract]
  public class IntOption
  {
    [DataMember] private Option _option = new Option();
    [DataMember] private int _value;

    public Option Option { get { return _option; } set { _option = value; } }
    public int Value { get { return _value; } set { _value = value; } }
  }
  
  [DataContract]
  public class DoubleOption
  {
    [DataMember] private Option _option = new Option();
    [DataMember] private double _value;
    
    public Option Option { get { return _option; } set { _option = value; } }
    public double Value {get {return _value; } set{ _value = value; } }
    /// <summary>
    /// These forward to whatever Option currently holds, so they throw if Option has been set to
    /// null.
    /// </summary>
    public string Description { get { return Option.Description; } set { Option.Description = value; } }
    public bool Checked { get { return Option.Checked; } set { Option.Checked = value; } }
  }
  
  [DataContract]
  public class StringOption
  {
    [DataMember] private Option _option = new Option();
    [DataMember] private string _value;
    
    public Option Option { get { return _option; } set { _option = value; } }
    public string Value { get { return _value; } set { _value = value; } }
  }
  
  [DataContract]
  public class DateTimeOption
  {
    [DataMember] private Option _option = new Option();
    [DataMember] private DateTime _value;

    public Option Option { get { return _option; } set { _option = value; } }
    public DateTime Value { get { return _value; } set { _value = value; } }

    public override string ToString()
    {
      // Shows only the date part, in the current culture's short date format.
      return Value.ToShortDateString();
    }
  }
}
