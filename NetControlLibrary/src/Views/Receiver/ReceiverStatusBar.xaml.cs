using System.Windows.Controls;
using System.Windows.Threading;
using AuxControls;
using BraleTra;
using BraleTra.ServiceTypes;
using NetClient;
using NetControlLibrary.Views.Controls;
using UserControl = System.Windows.Controls.UserControl;

namespace NetControlLibrary.Views.Receiver
{
  public partial class ReceiverStatusBar
  {
    public ReceiverStatusBar()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Sets the receiver as data context, so every binding inside this bar reads from that
    /// receiver, and gives it the two status controls, where its spectrum and radio spectrum
    /// runs show their state.
    /// </summary>
    public void Init(ClientDataReceiver receiverInfo)
    {
      DataContext = receiverInfo;
      receiverInfo.SpectrumStatus = statusControl;
      receiverInfo.RadioSpectrumStatus = radioStatusControl;
    }
  }
}
