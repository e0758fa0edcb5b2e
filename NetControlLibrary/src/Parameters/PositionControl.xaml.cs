/*
 * Converts geodetic positions between decimal degrees and the text form
 * "{sys,N<d>d<m>m<s>s,E<d>d<m>m<s>s,alt}", and exposes that position as a nested ControlBase with
 * ten sub-controls: datum, the two hemisphere letters, degrees, minutes, seconds and altitude. The
 * constructor creates the nested control and makes it the DataContext, so the XAML binds to its
 * sub-controls, and GetBase hands the same object to the surrounding control framework. Writing
 * the nested Value splits a string into the sub-controls through the static parsers. Reading it
 * rebuilds the string from them, and the Geodetic property turns the sub-controls back into signed
 * decimal degrees.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;

namespace NetControlLibrary.Parameters
{
  /// <summary>
  ///   Control form Position. Controls: Sys,LatDeg,LatMin,LatSec,LatNorthing,
  ///   LonDeg,LonMin,LonSec,LonEasting,Alt.
  /// </summary>
  public partial class PositionControl
  {
    /// <summary>
    /// Single model behind every instance member; created once in the constructor and never
    /// replaced.
    /// </summary>
    private readonly GeodeticBaseControl _geodeticBaseControl;

    /// <summary>
    ///   Получить геодезические координаты.
    /// </summary>
    public Geodetic Geodetic
    {
      get
      {
        // Decimal degrees = deg + (min + sec/60)/60, e.g. 55, 45, 30 gives tmp = 45.5 and LatDeg =
        // 55 + 45.5/60 = 55.758333. Degrees and minutes must be integers, so a field that is empty
        // or not a number makes this getter throw.
        double tmp = int.Parse(_geodeticBaseControl.LatMin.Value) + double.Parse(_geodeticBaseControl.LatSec.Value, CultureInfo.InvariantCulture) / 60.0;
        double LatDeg = int.Parse(_geodeticBaseControl.LatDeg.Value) + tmp / 60.0;
        // Only the exact letter "S" negates; any other text, including empty, leaves the latitude
        // positive.
        if (_geodeticBaseControl.LatNorthing.Value == "S")
          LatDeg = -LatDeg;

        tmp = int.Parse(_geodeticBaseControl.LonMin.Value) + double.Parse(_geodeticBaseControl.LonSec.Value, CultureInfo.InvariantCulture) / 60.0;
        double LonDeg = int.Parse(_geodeticBaseControl.LonDeg.Value) + tmp / 60.0;
        // Only "W" negates the longitude; the sign is carried on the degree value itself.
        if (_geodeticBaseControl.LonEasting.Value == "W")
          LonDeg = -LonDeg;
        var geodetic = new Geodetic(double.Parse(_geodeticBaseControl.Alt.Value, CultureInfo.InvariantCulture));
        geodetic.BDeg = LatDeg;
        geodetic.LDeg = LonDeg;
        geodetic.EllipsoidString = _geodeticBaseControl.Sys.Value;

        return geodetic;
      }
    }

    /// <summary>
    /// Конструктор, привязывает контрол к внутренней модели.
    /// </summary>
    public PositionControl(object toolTip, string name)
    {
      InitializeComponent();
      // The nested control takes the tooltip and the name given here; it must exist before it
      // becomes the DataContext on the next line.
      _geodeticBaseControl = new GeodeticBaseControl(toolTip) { Name = name };
      DataContext = _geodeticBaseControl;
    }

    /// <summary>
    ///   Установить списочные значения датумов.
    /// </summary>
    /// <param name="datums">Список.</param>
    public void SetDatums(List<string> datums)
    {
      // Replaces the datum choices; until this call the constructor leaves Sys with an empty list.
      _geodeticBaseControl.Sys.AvailableValues = datums;
    }

    /// <summary>
    ///   Получить базовый лемент управления для внедрения в общий интерфейс
    ///   управления.
    /// </summary>
    /// <returns>Наследник ControlBase.</returns>
    public ControlBase GetBase()
    {
      return _geodeticBaseControl;
    }

    /// <summary>
    ///   Начальная проверка корректности данных. Вызывается для первоначальной
    ///   настройки контролов.
    /// </summary>
    /// <returns>Состояние корректности.</returns>
    public bool CheckControls()
    {
      return _geodeticBaseControl.CheckControls();
    }

    /// <summary>
    /// Сборка строки координат.
    /// </summary>
    /// <param name="coordinates"></param>
    /// <returns></returns>
    public static string SetGeodeticCoordinates(Geodetic coordinates)
    {
      // Uses H as the altitude; the result has the same format as the nested control's Value, so
      // it can be assigned to it directly.
      return GeodeticCoordinates(coordinates.EllipsoidString, coordinates.BDeg, coordinates.LDeg, coordinates.H);
    }

    /// <summary>
    ///   Geodetic Coordinates
    /// </summary>
    /// <returns></returns>
    public static string GeodeticCoordinates(string coordSys, double lat, double lon, double alt)
    {
      // Works on the absolute value and takes the hemisphere from the sign later, e.g. lat =
      // -33.5125 gives 33 degrees, tmp = 0.5125*60 = 30.75, 30 minutes and 0.75*60 = 45 seconds,
      // written as "S33d30m45.000000s".
      int iLatDeg = (int)Math.Abs(lat);
      double tmp = (Math.Abs(lat) - iLatDeg) * 60.0;
      var iLatMin = (int)tmp;
      // Rounding to six places can turn 59.9999999 seconds into 60.0, so the two carries push it
      // into minutes and then degrees; without them the text could read 60.000000s or 60m.
      double sLatSec = Math.Round((tmp - iLatMin) * 60.0, 6);
      if (sLatSec >= 60.0) { sLatSec -= 60.0; iLatMin++; }
      if (iLatMin >= 60) { iLatMin -= 60; iLatDeg++; }

      var iLonDeg = (int)Math.Abs(lon);
      tmp = (Math.Abs(lon) - iLonDeg) * 60.0;
      var iLonMin = (int)tmp;
      double sLonSec = Math.Round((tmp - iLonMin) * 60.0, 6);
      if (sLonSec >= 60.0) { sLonSec -= 60.0; iLonMin++; }
      if (iLonMin >= 60) { iLonMin -= 60; iLonDeg++; }

      // Doubled braces are literal braces around the whole value. Seconds always get six decimals
      // and altitude four, and a latitude of exactly 0 is written with "N".
      string result = string.Format(CultureInfo.InvariantCulture, "{{{0},{1}{2}d{3}m{4:0.000000}s,{5}{6}d{7}m{8:0.000000}s,{9:0.0000}}}", coordSys, lat >= 0 ? "N" : "S", iLatDeg, iLatMin, sLatSec,
          lon >= 0 ? "E" : "W", iLonDeg, iLonMin, sLonSec, alt);

      return result;
    }

    /// <summary>
    /// Разобрать геодезическую систему координат.
    /// </summary>
    /// <param name="value">Геодезическая строка.</param>
    /// <returns>Разобранная геодезическая строка.</returns>
    public static string ParseGeodeticCoordinateSys(string value)
    {
      // Group 1 is everything between the opening brace and the first comma. A string that does
      // not match yields an empty datum rather than an error.
      var regex = new Regex(@"{(.+?),([N|S])(.+?)d(.+?)m(.+?)s,([E|W])(.+?)d(.+?)m(.+?)s,(.+?)}");
      var match = regex.Match(value);
      if (match.Success)
      {
        return match.Groups[1].Value;
      }

      return string.Empty;
    }

    /// <summary>
    /// Разобрать геодезическую строку
    /// </summary>
    /// <param name="geodeticValue">Геодезическая строка.</param>
    /// <returns>Массив строк: LatNorthing.Value,LatDeg.Value,LatMin.Value,LatSec.Value,LonEasting.Value,LonDeg.Value,LonMin.Value,LonSec.Value,Alt.Value</returns>
    public static string[] ParseGeodeticCoordinats(string geodeticValue)
    {
      // Returns nine strings in order: hemisphere, degrees, minutes and seconds for latitude, then
      // the same for longitude, then altitude. The datum in group 1 is left out and read
      // separately by ParseGeodeticCoordinateSys. A non-matching string gives an empty array.
      var regex = new Regex(@"{(.+?),([N|S])(.+?)d(.+?)m(.+?)s,([E|W])(.+?)d(.+?)m(.+?)s,(.+?)}");
      var match = regex.Match(geodeticValue);
      if (!match.Success)
      {
        return new string[0];
      }

      var res = new[]
                    {
                        match.Groups[2].Value, match.Groups[3].Value, match.Groups[4].Value, match.Groups[5].Value
                        , match.Groups[6].Value, match.Groups[7].Value, match.Groups[8].Value, match.Groups[9].Value, match.Groups[10].Value
                    };
      return res;
    }

    /// <summary>
    /// Returns [lat, lon, alt] in decimal degrees by the same formula as the Geodetic getter. A
    /// string that does not match gives an empty parse array, so indexing it throws.
    /// </summary>
    public static double[] GetGeodeticCoordinats(string geodeticValue)
    {
      string[] parse = ParseGeodeticCoordinats(geodeticValue);

      var res = new List<double>();

      double tmp = int.Parse(parse[2]) + double.Parse(parse[3], CultureInfo.InvariantCulture) / 60.0;
      double latDeg = int.Parse(parse[1]) + tmp / 60.0;
      if (parse[0] == "S")
        res.Add(-latDeg);
      else
        res.Add(latDeg);

      tmp = int.Parse(parse[6]) + double.Parse(parse[7], CultureInfo.InvariantCulture) / 60.0;
      double lonDeg = int.Parse(parse[5]) + tmp / 60.0;
      if (parse[4] == "W")
        res.Add(-lonDeg);
      else
        res.Add(lonDeg);

      res.Add(double.Parse(parse[8], CultureInfo.InvariantCulture));
      return res.ToArray();
    }


    /// <summary>
    /// Базовый объект для управления из Xaml.
    /// </summary>
    private class GeodeticBaseControl : ControlBase
    {
      /// <summary>
      ///   Элемент управления Dms.Sys.
      /// </summary>
      public ControlBase Sys { get; private set; }

      /// <summary>
      ///   Элемент управления Dms.LatNorthing.
      /// </summary>
      public ControlBase LatNorthing { get; private set; }

      /// <summary>
      ///   Элемент управления Dms.LatDeg.
      /// </summary>
      public ControlBase LatDeg { get; private set; }

      /// <summary>
      ///   Элемент управления Dms.LatMin.
      /// </summary>
      public ControlBase LatMin { get; private set; }

      /// <summary>
      ///   Элемент управления Dms.LatSec.
      /// </summary>
      public ControlBase LatSec { get; private set; }

      /// <summary>
      ///   Элемент управления Dms.LonEasting.
      /// </summary>
      public ControlBase LonEasting { get; private set; }

      /// <summary>
      ///   Элемент управления Dms.LonDeg.
      /// </summary>
      public ControlBase LonDeg { get; private set; }

      /// <summary>
      ///   Элемент управления Dms.LonMin.
      /// </summary>
      public ControlBase LonMin { get; private set; }

      /// <summary>
      ///   Элемент управления Dms.LonSec.
      /// </summary>
      public ControlBase LonSec { get; private set; }

      /// <summary>
      ///   Элемент управления Dms.Alt.
      /// </summary>
      public ControlBase Alt { get; private set; }

      /// <summary>
      ///   Список базов контролов. Нужен для управления состоянием IsChanged.
      /// </summary>
      private readonly List<ControlBase> _list = new List<ControlBase>();

      /// <summary>
      /// Builds the ten sub-controls and subscribes to each, so any user edit marks the whole
      /// position as changed.
      /// </summary>
      public GeodeticBaseControl(object toolTip)
      {
        ToolTip = toolTip;
        Sys = new ControlBase();
        LatNorthing = new ControlBase();
        LatDeg = new ControlBase();
        LatMin = new ControlBase();
        LatSec = new ControlBase();
        LonEasting = new ControlBase();
        LonDeg = new ControlBase();
        LonMin = new ControlBase();
        LonSec = new ControlBase();
        Alt = new ControlBase();

        // The list fixes the set of sub-controls that are subscribed here and reset when IsChanged
        // is cleared.
        _list = new List<ControlBase> { Sys, LatNorthing, LatDeg, LatMin, LatSec, LonEasting, LonDeg, LonMin, LonSec, Alt };
        foreach (var c in _list)
          c.PropertyChanged += c_PropertyChanged;

        // Hemisphere choices are fixed; datum choices arrive later through SetDatums.
        LatNorthing.AvailableValues = new List<string> { "N", "S" };
        LonEasting.AvailableValues = new List<string> { "E", "W" };
        Sys.AvailableValues = new List<string>();

        // this code measized for compatibility with another controls.
        Alt.Error = "error";
      }

      /// <summary>
      /// Propagates only a sub-control turning changed; a sub-control going back to unchanged never
      /// clears the parent flag.
      /// </summary>
      private void c_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
      {
        if (e.PropertyName != "IsChanged" || !(sender is ControlBase))
          return;

        var c = sender as ControlBase;
        if (c.IsChanged)
        {
          IsChanged = true;
        }
      }

      /// <summary>
      /// Параметр сформированный по элементам управления.
      /// </summary>
      public override string Value
      {
        get
        {
          // TryParse leaves 0 on failure, so blank seconds or altitude are written as 0.000000 or
          // 0.0000. Degrees and minutes are copied as text without parsing.
          double.TryParse(LatSec.Value, NumberStyles.Any, CultureInfo.InvariantCulture, out double latSec);
          double.TryParse(LonSec.Value, NumberStyles.Any, CultureInfo.InvariantCulture, out double lonSec);
          double.TryParse(Alt.Value, NumberStyles.Any, CultureInfo.InvariantCulture, out double alt);
          // Same layout as GeodeticCoordinates, so a string written through the setter reads back
          // in equal form.
          return string.Format(CultureInfo.InvariantCulture, "{{{0},{1}{2}d{3}m{4:0.000000}s,{5}{6}d{7}m{8:0.000000}s,{9:0.0000}}}", Sys.Value, LatNorthing.Value, LatDeg.Value
              , LatMin.Value, latSec, LonEasting.Value, LonDeg.Value, LonMin.Value, lonSec, alt);
        }
        set
        {
          // For a non-matching string the parsed array is empty: Sys is still set to an empty
          // datum, and then res[0] throws. The exception is logged, so the other sub-controls keep
          // their old values.
          try
          {
            string[] res = ParseGeodeticCoordinats(value);
            Sys.Value = ParseGeodeticCoordinateSys(value);
            LatNorthing.Value = res[0];
            LatDeg.Value = res[1];
            LatMin.Value = res[2];
            LatSec.Value = res[3];
            LonEasting.Value = res[4];
            LonDeg.Value = res[5];
            LonMin.Value = res[6];
            LonSec.Value = res[7];
            Alt.Value = res[8];
          }
          catch (Exception exp)
          {
            Log.Write(exp);
          }
        }
      }

      /// <summary>
      /// Состояние контролла, изменился ли (IsChanged).
      /// </summary>
      public override bool IsChanged
      {
        get
        {
          return _isChanged;
        }
        set
        {
          // Clearing the flag also clears every sub-control; their resulting notifications are
          // ignored by c_PropertyChanged because they carry false. Setting it to true leaves the
          // sub-controls as they are.
          _isChanged = value;
          if (!value)
          {
            foreach (var t in _list)
              t.IsChanged = false;
          }
          RaisePropertyChanged("IsChanged");
        }
      }

      /// <summary>
      /// Проверить на пустые значения, это первичный тест корректности данных, если там
      /// пусто, то отчевидно записывать эти значения нельзя.
      /// </summary>
      /// <returns>Состояние.</returns>
      public bool CheckControls()
      {
        // Checks only for empty text, not for numbers, so the Geodetic getter can still fail after
        // this returns true.
        return !string.IsNullOrEmpty(Sys.Value) && !string.IsNullOrEmpty(LatNorthing.Value) && !string.IsNullOrEmpty(LatDeg.Value)
            && !string.IsNullOrEmpty(LatMin.Value) && !string.IsNullOrEmpty(LatSec.Value) && !string.IsNullOrEmpty(LonEasting.Value)
            && !string.IsNullOrEmpty(LonDeg.Value) && !string.IsNullOrEmpty(LonMin.Value) && !string.IsNullOrEmpty(LonSec.Value) && !string.IsNullOrEmpty(Alt.Value);
      }
    }
  }
}
