/*
 * Shows one receiver's status page. The constructor fills each tab container with a sub-view built
 * on the same NavigateParams, binds the info panel to the receiver info, and initialises the
 * toolbar and status bar. On load it subscribes to satellite information for the receiver on a
 * thread-pool thread. Close unsubscribes the same way unless the receiver's spectrum code equals
 * EventCode.Spectrum. The satellite list sorts by clicking column headers, with an adorner marking
 * the active column and its direction.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using BraleTra.ServiceTypes;
using NetControlLibrary.Core;
using NetControlLibrary.Views.Receiver;

namespace NetControlLibrary.Views
{
  /// <summary>
  /// Логика взаимодействия для ViewReceiverStatus.xaml
  /// </summary>
  public partial class ViewReceiverStatus : IClosable
  {
    #region Members

    /// <summary>
    /// Shared context: client connection and receiver info used by every sub-view and service call.
    /// </summary>
    private readonly NavigateParams _nav;

    /// <summary>
    /// Header and adorner of the column currently sorted; both are null until the first sort.
    /// </summary>
    private GridViewColumnHeader _curSortCol;
    private SortAdorner _curAdorner;
    /// <summary>
    /// Ensures the default sort is applied only on the first Loaded of the list.
    /// </summary>
    private bool _initialized;

    #endregion

    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="nav">Контект окна.</param>
    public ViewReceiverStatus(NavigateParams nav)
    {
      InitializeComponent();
      _nav = nav;

      Info.DataContext = _nav.ReceiverInfo;

      SpectrumContainer.Content = new ViewReceiverSpectrum(_nav);
      RadioSpectrumContainer.Content = new ViewRadioSpectrums(_nav);
      CycleSlipsContainer.Content = new ViewReceiverCycleSlips(_nav);
      OptionsContainer.Content = new ViewReceiverOptions(_nav);
      SettingsContainer.Content = new ViewReceiverSettings(_nav);
      BaseRoverContainer.Content = new ViewReceiverBaseRoverSettings(_nav);

      toolbar.Init(_nav.Client, _nav.ReceiverInfo);

      statusbar.Init(nav.ReceiverInfo);
    }

    #region Control Events

    /// <summary>
    ///   Событие вызываемое технологическим элементом управления.
    /// </summary>
    /// <param name="sender">От кого.</param>
    /// <param name="e">Аргументы.</param>
    private void UserControlLoaded(object sender, RoutedEventArgs e)
    {
      // The service call runs off the UI thread; exceptions are logged there, since an unhandled
      // exception in a thread-pool work item ends the process.
      ThreadPool.QueueUserWorkItem(delegate
      {
        try
        {
          _nav.Client.WcfClient.ReceiverSatInfoSubscribe(_nav.ReceiverInfo.Uuid);
        }
        catch (Exception exp)
        {
          Log.Write(exp);
        }
      });
    }

    private void UserControlUnloaded(object sender, RoutedEventArgs e)
    {
    }

    private void DisconnectClick(object sender, RoutedEventArgs e)
    {
      var btn = sender as Button;
      if (btn == null)
        return;

      var connection = btn.Content as ConnectionStatus;
      if (connection == null)
        return;

      // When the receiver reports that disconnect is not allowed, an error is shown and nothing is
      // sent.
      if (!_nav.ReceiverInfo.DisconnectAllow)
      {
        ClientUtilities.ConnectionBusyError();
        return;
      }

      ClientUtilities.DisconnectWithPrompt(_nav.Client, connection.Uuid, !Controller.IsNetView, connection.TermPort);
    }

    #endregion

    /// <summary>
    /// Закрытие контролла.
    /// </summary>
    /// <returns>Состояние.</returns>
    public bool Close()
    {
      // Returns true at once, before the unsubscribe has run.
      ThreadPool.QueueUserWorkItem(delegate
      {
        try
        {
          if (_nav.ReceiverInfo.SpectrumCode != EventCode.Spectrum)
          {
            _nav.Client.WcfClient.ReceiverSatInfoUnsubscribe(_nav.ReceiverInfo.Uuid);
          }
        }
        catch (Exception exp)
        {
          Log.Write(exp);
        }
      });
      return true;
    }

    private void CopyOnDoubleClick(object sender, MouseButtonEventArgs e)
    {
      var textBox = (TextBox)sender;
      if (textBox != null)
      {
        Clipboard.SetText(textBox.Text);
      }
    }

    #region gridview sort
    private void GridViewColumnHeaderClick(object sender, RoutedEventArgs e)
    {
      var header = sender as GridViewColumnHeader;
      if (header == null || header.Column == null)
        return;

      string columnTag = header.Tag as string;

      // Removes the old arrow and sorting, so only one column sorts at a time.
      if (_curSortCol != null)
      {
        AdornerLayer.GetAdornerLayer(_curSortCol).Remove(_curAdorner);
        SatListView.Items.SortDescriptions.Clear();
      }

      // Clicking the column that is already ascending gives descending; any other click, including
      // one on a descending column, gives ascending.
      ListSortDirection newDir = ListSortDirection.Ascending;
      if (_curSortCol != null && _curAdorner != null)
      {
        if (_curSortCol == header && _curAdorner.Direction == newDir)
          newDir = ListSortDirection.Descending;
      }

      _curSortCol = header;
      _curAdorner = new SortAdorner(_curSortCol, newDir);
      AdornerLayer.GetAdornerLayer(_curSortCol).Add(_curAdorner);
      // The header's Tag names the item property to sort by.
      SatListView.Items.SortDescriptions.Add(new SortDescription(columnTag, newDir));
    }

    private void SatListViewLoaded(object sender, RoutedEventArgs e)
    {
      if (_initialized)
        return;
      _initialized = true;
      // First load sorts by the system-number column, ascending.
      GridViewColumnHeaderClick(SysNumColumn, new RoutedEventArgs());
    }

    #endregion gridview sort

    private void SkyPlotLoaded(object sender, RoutedEventArgs e)
    {

    }

    public void NavigateRadioSpectrums()
    {
      foreach (var item in StatusTab.Items)
      {
        Console.WriteLine(item);
      }
    }
  }
}
