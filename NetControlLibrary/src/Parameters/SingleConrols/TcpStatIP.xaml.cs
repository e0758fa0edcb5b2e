/*
 * Binds a read-only list parameter, named in the constructor, to this user control. The nested
 * Base object is the DataContext and parses the incoming Value string into five display fields,
 * one for each port letter from a to e. GetBase hands that single object to callers as a one-item
 * list.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using NetFwBase;

namespace NetControlLibrary.Parameters.SingleConrols
{
  /// <summary>
  /// Interaction logic for TcpStatIP.xaml
  /// </summary>
	public partial class TcpStatIP : UserControl
  {
    private readonly Base _baseControl;

    public TcpStatIP()
    {
      InitializeComponent();

      _baseControl = new Base() { Name = "/par/net/stat/tcpd", IsList = true, Access = Access.R};
      DataContext = _baseControl;
      _baseControl.Content = this;
    }

    public List<ControlBase> GetBase()
    {
      return (new List<ControlBase> { _baseControl });
    }

    #region Base

    /// <summary>
    /// Each portX setter raises PropertyChanged with its own name, so bound fields refresh as Value
    /// is parsed.
    /// </summary>
    class Base : ControlBase
    {
      private string _portA;
      private string _portB;
      private string _portC;
      private string _portD;
      private string _portE;

			public virtual string portA
      {
        get { return this._portA;}
        set
        {
          this._portA = value;
          this.RaisePropertyChanged("portA");
        }
      }

      public virtual string portB
      {
        get { return this._portB; }
        set
        {
          this._portB = value;
          this.RaisePropertyChanged("portB");
        }
      }

      public virtual string portC
      {
        get { return this._portC; }
        set
        {
          this._portC = value;
          this.RaisePropertyChanged("portC");
        }
      }

      public virtual string portD
      {
        get { return this._portD; }
        set
        {
          this._portD = value;
          this.RaisePropertyChanged("portD");
        }
      }

      public virtual string portE
      {
        get { return this._portE; }
        set
        {
          this._portE = value;
          this.RaisePropertyChanged("portE");
        }
      }

      public override string Value
      {
        get
        {
          // The getter always returns an empty string; only assignment carries data.
          return "";
        }
        set
        {
          // All five fields are cleared first, so a letter missing from the new value shows as
          // empty.
          portA = portB = portC = portD = portE = string.Empty;

          var r = new System.Text.RegularExpressions.Regex(@"{([0-9\.]+?),([0-9]+?),([a-e]+?)}");
          for (var m = r.Match(value); m.Success; m = m.NextMatch())
          {
            var ip = m.Groups[1].Value;
            var port = m.Groups[2].Value;
            var letter = m.Groups[3].Value;

            var full = ip + ":" + port;

            // A letter group longer than one character, such as "ab", matches no case and is
            // ignored. A later entry with the same letter overwrites an earlier one.
            switch (letter)
            {
              case "a":
                portA = full;
                break;
              case "b":
                portB = full;
                break;
              case "c":
                portC = full;
                break;
              case "d":
                portD = full;
                break;
              case "e":
                portE = full;
                break;
            }
          }
        }
      }
    }
    #endregion
  }
}
