/*
 * Edits a receiver's base/rover settings. Init supplies the client and receiver id. LoadParams
 * fetches the settings through the WCF client on a pool thread and publishes them on the UI
 * thread, and SaveParams writes the edited object back. Enabled correction sets are shown as a
 * flat BaseCorrection list built from the correction types, and on save that list is folded back
 * into the settings' two correction arrays. The country is shown as an English region name,
 * translated to and from a three-letter ISO code through a dictionary built once in the
 * constructor.
 */
using BraleTra.ServiceTypes;
using BraleTra.ServiceTypes.Helpers;
using BraleTra.ServiceTypes.Messages;
using NetClient;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using AuxControls;

namespace NetControlLibrary.Views.Controls
{
  /// <summary>
  /// Interaction logic for RoverBaseConfiguration.xaml
  /// </summary>
  public partial class RoverBaseConfiguration : INotifyPropertyChanged
  {
    #region INotifyPropertyChanged Members

    public event PropertyChangedEventHandler PropertyChanged;

    protected void RaisePropertyChanged(string propertyName)
    {
      if (PropertyChanged != null)
      {
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
      }
    }

    #endregion

    /// <summary>
    /// One row of the correction list: a correction type, whether it is enabled and its frequency,
    /// with a 1-based position in the list.
    /// </summary>
    public class BaseCorrection
    {
      public int CorrectionIndex { get; set; }
      public string SetName { get; set; }
      public BaseCorrectionSet CorrectionType { get; set; }
      public bool IsEnabled { get; set; }
      public string Description { get; set; }
      public int Freq { get; set; }

      /// <summary>
      /// Choices for Freq; a new list is built on each read.
      /// </summary>
      public static List<int> AvailableFreqs
      {
        get { return new List<int>() { 1, 2, 5, 10, 20, 50, 100 }; }
      }
    }

    public RoverBaseConfiguration()
    {
      InitializeComponent();

      // The country table is built once per control, from the cultures available on the machine.
      _countryList = GetAllCountries();
    }

    public List<string> CountryList
    {
      get
      {
        // Returns the English region names sorted alphabetically, as a new list on each read.
        var countries = _countryList.Keys.ToList();
        countries.Sort();
        return countries;
      }
    }

    public string Country
    {
      get
      {
        if (BaseRover == null)
          return string.Empty;

        // Reverse lookup from the stored three-letter code to its name. The first matching entry
        // wins, and an unknown code gives an empty string.
        foreach (var keyValuePair in _countryList.Where(s => s.Value == BaseRover.Country))
        {
          return keyValuePair.Key;
        }
        return string.Empty;
      }
      set
      {
        // The value must be one of the names in CountryList, otherwise the dictionary indexer
        // throws KeyNotFoundException; BaseRover must already be set.
        BaseRover.Country = _countryList[value];
      }
    }

    /// <summary>
    /// Builds one row for each correction type except RTX whose message set has a non-empty name. A
    /// row is enabled and takes its frequency when the type appears in corrections; otherwise it is
    /// disabled with frequency 1. CorrectionIndex counts only the rows added, so it runs 1, 2, 3
    /// even when a type in between is skipped.
    /// </summary>
    private void InitBaseSets(BaseCorrectionSetFreq[] corrections, BaseCorrectionSetFreq rover)
    {
      List<BaseCorrection> baseCorrectionSets = new List<BaseCorrection>();
      foreach (BaseCorrectionSet type in Enum.GetValues(typeof(BaseCorrectionSet)).Cast<BaseCorrectionSet>().Where(type => type != BaseCorrectionSet.RTX))
      {
        var outMsg = new OutMsgSet(type);
        if (!string.IsNullOrEmpty(outMsg.Name))
        {
          var correction = corrections.Where(c => c.CorrectionSet == type).FirstOrDefault();
          var baseCorrectionSet = new BaseCorrection()
                                  {
                                    SetName = outMsg.Name,
                                    Description = outMsg.Description,
                                    CorrectionType = type,
                                    IsEnabled = correction != null,
                                    Freq = correction != null ? correction.Freq : 1,
                                    CorrectionIndex = baseCorrectionSets.Count + 1,
                                  };
          baseCorrectionSets.Add(baseCorrectionSet);
        }
      }
      BaseSets = baseCorrectionSets;
    }

    private static Dictionary<string, string> GetAllCountries()
    {
      var retList = new Dictionary<string, string>();

      CultureInfo[] cultures = CultureInfo.GetCultures(CultureTypes.SpecificCultures | CultureTypes.InstalledWin32Cultures);
      // LCID 127 is the invariant culture, which has no region, so it is left out.
      foreach (var culture in cultures.Where(culture => culture.LCID != 127))
      {
        try
        {
          // Cultures that RegionInfo rejects throw ArgumentException, which is logged and skipped
          // so that one culture does not stop the scan.
          var ri = new RegionInfo(culture.LCID);
          // Several cultures can share a region, such as different languages of one country; the
          // first one seen keeps the name.
          if (!retList.ContainsKey(ri.EnglishName))
          {
            retList.Add(ri.EnglishName, ri.ThreeLetterISORegionName);
          }
        }
        catch (ArgumentException e)
        {
          Log.Write(e);
        }
      }
      return retList;
    }

    #region Variables
    private readonly Dictionary<string, string> _countryList;
    private NetClient.Client _client;
    private UUID _uuid;
    private RcSettingsBaseRover _baseRover;
    private List<BaseCorrection> _baseSets;
    private BaseStationInfo _selectedBase;
    private BaseCorrection _selectedCorrection;
    #endregion

    public RcSettingsBaseRover BaseRover
    {
      get { return _baseRover; }
      set
      {
        _baseRover = value;
        RaisePropertyChanged("BaseRover");
      }
    }

    public List<BaseCorrection> BaseSets
    {
      get { return _baseSets; }
      set
      {
        _baseSets = value;
        RaisePropertyChanged("BaseSets");
      }
    }

    public BaseStationInfo SelectedBase
    {
      get { return _selectedBase; }
      set
      {
        _selectedBase = value;
        RaisePropertyChanged("SelectedBase");
      }
    }

    public BaseCorrection SelectedCorrection
    {
      get { return _selectedCorrection; }
      set
      {
        _selectedCorrection = value;
        RaisePropertyChanged("SelectedCorrection");
      }
    }

    #region Tools
    /// <summary>
    /// Must be called before LoadParams or SaveParams, since both use the stored client and id.
    /// </summary>
    public void Init(Client client, UUID uuid)
    {
      _client = client;
      _uuid = uuid;
    }
    #endregion

    public void LoadParams()
    {
      // The service call runs on a thread-pool thread so the UI thread does not wait on it;
      // results are applied through Dispatcher.Invoke because the bound properties belong to the
      // UI thread.
      System.Threading.ThreadPool.QueueUserWorkItem(
        a =>
          {
            try
            {
              RcSettingsBaseRover info = _client.WcfClient.RcSettingsBaseRoverLoad(_uuid);

              Dispatcher.Invoke(new Action(() =>
                                           {
                                             // Settings that carry only the plain
                                             // EnabledBaseCorrections array get a frequency array
                                             // built from it, with Freq 1 for each set, so
                                             // InitBaseSets has an array to read.
                                             if (info.EnabledBaseCorrectionsFreq == null || info.EnabledBaseCorrectionsFreq.Length == 0)
                                             {
                                               info.EnabledBaseCorrectionsFreq = info.EnabledBaseCorrections.Select(
                                                 correction => new BaseCorrectionSetFreq()
                                                               {
                                                                 CorrectionSet = correction,
                                                                 Freq = 1
                                                               }).ToArray();
                                             }

                                             if (info.RoverCorrectionSetFreq == null)
                                             {
                                               info.RoverCorrectionSetFreq = new BaseCorrectionSetFreq()
                                                                             {
                                                                               CorrectionSet = info.RoverCorrectionSet,
                                                                               Freq = 1
                                                                             };
                                             }

                                             // The same backfill is applied to each listed base
                                             // station that lacks frequencies.
                                             foreach (var baseStationInfo in info.Bases.Where(baseStationInfo => baseStationInfo.EnabledBaseCorrectionsFreq == null || baseStationInfo.EnabledBaseCorrectionsFreq.Length == 0))
                                             {
                                               baseStationInfo.EnabledBaseCorrectionsFreq = baseStationInfo.EnabledBaseCorrections.Select(
                                                 correction => new BaseCorrectionSetFreq()
                                                               {
                                                                 CorrectionSet = correction,
                                                                 Freq = 1
                                                               }).ToArray();
                                             }

                                             InitBaseSets(info.EnabledBaseCorrectionsFreq, info.RoverCorrectionSetFreq);
                                             BaseRover = info;
                                             // The rover's source base is matched by UUID;
                                             // SelectedBase is null when no listed base matches.
                                             SelectedBase = info.Bases.Where(bas => info.RoverGetFromBase == bas.Uuid).FirstOrDefault();
                                             // These notifications are raised explicitly so that
                                             // bindings re-read values that depend on the new
                                             // BaseRover.
                                             RaisePropertyChanged("Country");
                                             RaisePropertyChanged("BaseName");
                                           }));
            }
            catch (Exception e)
            {
              // Load failures are only logged, and the values already shown stay in place.
              Log.Write(e);
            }
          });
    }

    public void SaveParams()
    {
      System.Threading.ThreadPool.QueueUserWorkItem(
        a =>
          {
            try
            {
              // The base name is checked with the service only when the receiver acts as a base;
              // otherwise the save goes ahead without the check.
              if (!BaseRover.IsBase || _client.WcfClient.CheckBaseName(_uuid, BaseRover.BaseName))
              {
                // Both correction arrays are rebuilt from the same enabled rows in row order, so
                // their entries line up.
                BaseRover.EnabledBaseCorrections = BaseSets.Where(set => set.IsEnabled).Select(set => set.CorrectionType).ToArray();
                BaseRover.EnabledBaseCorrectionsFreq = BaseSets.Where(set => set.IsEnabled).Select(set => new BaseCorrectionSetFreq() { CorrectionSet = set.CorrectionType, Freq = set.Freq }).ToArray();
                // UUID.Zero is sent when no base is selected.
                BaseRover.RoverGetFromBase = SelectedBase == null ? UUID.Zero : SelectedBase.Uuid;
                _client.WcfClient.RcSettingsBaseRoverSave(_uuid, BaseRover);
              }
              else
              {
                // A name rejected by the check skips the save entirely and only shows a message.
                Dispatcher.Invoke(new Action(() =>
                {
                  UIUtilities.ShowErrorMessageBox(LocalResources.Properties.Resources.BaseExistsString);
                }));
              }
            }
            catch (Exception e)
            {
              // Save errors are logged, and the exception message is shown on the UI thread.
              Log.Write(e);
              Dispatcher.Invoke(new Action(() =>
              {
                UIUtilities.ShowErrorMessageBox(e.Message);
              }));
            }
          });
    }
  }
}
