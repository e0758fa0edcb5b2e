using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Controls;

namespace NetControlLibrary.Parameters
{
  /// <summary>
  ///   Логика взаимодействия для ArpL1OffsetsControl.xaml
  /// </summary>
  public partial class ArpL1OffsetsControl : UserControl, IControlContainer, INotifyPropertyChanged
  {
    private string _oldAntennaType = string.Empty;
    private string _antennaType = string.Empty;

    public event PropertyChangedEventHandler PropertyChanged;

    protected void RaisePropertyChanged(string propertyName)
    {
      if (null != PropertyChanged)
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }

    public string Label { get; set; }

    public bool IsLoaded { get; set; }

    public bool IsTabContainer { get; set; }

    public TabControl TabControl { get; set; }

    public System.Collections.IEnumerable Items { get; set; }

    public bool IsCollapsed { get; set; }

    public Dictionary<string, ControlBase> GetControls()
    {
      // The key is the current Name, which AntennaType rewrites.
      return new Dictionary<string, ControlBase> { {AntennaOffsets.Name,AntennaOffsets} };
    }

    public Dictionary<string, ControlBase> GetEditedControls()
    {
      return new Dictionary<string, ControlBase>();
    }

    public Dictionary<string, ControlBase> GetConfigurationControls()
    {
      return new Dictionary<string, ControlBase>();
    }

    public Dictionary<string, ControlBase> GetReadOnlyControls()
    {
      return new Dictionary<string, ControlBase>();
    }

    public double Easting
    {
      get
      {
        return _easting;
      }
      set
      {
        _easting = value;
        RaisePropertyChanged("Easting");
      }
    }

    public double Northing
    {
      get
      {
        return _northing;
      }
      set
      {
        _northing = value;
        RaisePropertyChanged("Northing");
      }
    }

    public double HeightOffset
    {
      get
      {
        return _heightOffset;
      }
      set
      {
        _heightOffset = value;
        RaisePropertyChanged("HeightOffset");
      }
    }

    private string _parTemplate;
    private double _easting;
    private double _northing;
    private double _heightOffset;

    /// <summary>
    ///   Получить установить тип ргс.
    /// </summary>
    public string AntennaType
    {
      get
      {
        return _antennaType;
      }
      set
      {
        // Null is ignored, so neither the name nor the old type changes.
        if (value == null)
          return;
        // AntennaTypeChanged compares only the last two assignments. Setting the same type twice
        // makes it false.
        _oldAntennaType = _antennaType;
        _antennaType = value;
        // The name is rebuilt from the template captured in Init, with "[ID]" replaced by the type
        // minus "NONE". For example, "XYZ NONE" becomes "XYZ". This needs Init to have run first,
        // because otherwise _parTemplate is null.
        AntennaOffsets.Name = _parTemplate.Replace("[ID]", _antennaType.Replace("NONE", "").Trim()).Trim();
        RaisePropertyChanged("AntennaType");
      }
    }

    /// <summary>
    ///   Параметры смещений. Хранятся в объекте. Свойства Name и Value
    ///   {Easting,Northing,Height offset}
    /// </summary>
    public ControlBase AntennaOffsets { get; set; }

    /// <summary>
    ///   Изменился ли тип ргс.
    /// </summary>
    public bool AntennaTypeChanged
    {
      get { return (_oldAntennaType != _antennaType); }
    }

    /// <summary>
    ///   Конструктор
    /// </summary>
    public ArpL1OffsetsControl()
    {
      InitializeComponent();
    }

    /// <summary>
    ///   Инициализация. Проходится по контролам родительского контейнера и
    ///   делает подписку на свойство структуры TclControlProperty.
    ///   Name(устанавливается код параметра обязательно в верхний регистр)
    /// </summary>
    /// <param name="container">Родительский контейнер</param>
    /// <param name="name">Имя контрола</param>
    public void Init(IControlContainer container, string name)
    {
      Label = name;

      List<ControlBase> controls = container.GetControls().Values.ToList();
      // The container is expected to hold the offsets control as its first entry.
      AntennaOffsets = controls[0]; //SAVE ANTENNA OFFSETS
      AntennaOffsets.PropertyChanged += AntennaOffsetsPropertyChanged;
      // The template is the name as it stood at Init, before any AntennaType rewrite.
      _parTemplate = AntennaOffsets.Name;
    }

    private void AntennaOffsetsPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (e.PropertyName != "Value")
        return;

      // Empty values are skipped. A non-empty value that does not hold three parts gives an empty
      // array from a failed match and is skipped too.
      if (!string.IsNullOrEmpty(AntennaOffsets.Value))
      {
        var offsets = ParseOffsets(AntennaOffsets.Value);
        if (offsets.Length == 3)
          SetAntennaOffsets(offsets);
      }
    }

    private void SetAntennaOffsets(IList<double> offsets)
    {
      Easting = offsets[0];
      Northing = offsets[1];
      HeightOffset = offsets[2];
    }


    /// <summary>
    ///   Распарсивание значений
    /// </summary>
    /// <param name="value">Строка с данными (шаблон "{3.5,4.5,2.0}")</param>
    /// <returns>Настоящий массив double[Easting, Northing, Height]</returns>
    /// <exception cref="ArgumentNullException"></exception>    
    public static double[] ParseOffsets(string value)
    {
      if (string.IsNullOrEmpty(value))
        throw new ArgumentNullException("value");

      // Three comma-separated invariant-culture numbers are expected inside braces. For example,
      // "{3.5,4.5,2.0}" gives [3.5, 4.5, 2.0].
      var regex = new Regex(@"{(.+?),(.+?),(.+?)}");
      var match = regex.Match(value);
      if (!match.Success)
      {
        return new double[0];
      }

      return new List<double>
          {
              double.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture),
              double.Parse(match.Groups[2].Value, CultureInfo.InvariantCulture),
              double.Parse(match.Groups[3].Value, CultureInfo.InvariantCulture)
          }.ToArray();
    }

    /// <summary>
    /// Очистить смещения.
    /// </summary>
    public void ClearOffsets()
    {
      Easting = 0;
      Northing = 0;
      HeightOffset = 0;
    }
  }
}
