/*
 * Hosts the base/rover configuration control for one receiver. It passes the control the
 * navigation's client and receiver id and loads the settings on construction. The Refresh and Save
 * buttons forward to the control's load and save.
 */
using System.Windows;

namespace NetControlLibrary.Views
{
  /// <summary>
  /// Interaction logic for ViewReceiverBaseRoverSettings.xaml
  /// </summary>
  public partial class ViewReceiverBaseRoverSettings
  {
    public NavigateParams Nav;

    public ViewReceiverBaseRoverSettings(NavigateParams nav)
    {
      Nav = nav;

      InitializeComponent();
      DataContext = null;
      roverBaseConfiguration.Init(nav.Client, nav.ReceiverInfo.Uuid);
      LoadParams();
    }

    private void RefreshClick(object sender, RoutedEventArgs e)
    {
      LoadParams();
    }

    private void SaveClick(object sender, RoutedEventArgs e)
    {
      SaveParams();
    }

    private void LoadParams()
    {
      roverBaseConfiguration.LoadParams();
    }

    private void SaveParams()
    {
      roverBaseConfiguration.SaveParams();
    }
  }
}
