using System.Windows.Controls;

namespace NetHubControls.Controls
{
	/// <summary>
	/// Interaction logic for BaseController.xaml
	/// </summary>
	public partial class BaseController : UserControl
	{
		#region <<  Constructor  >>

		/// <summary>
		/// Constructor
		/// </summary>
		public BaseController()
		{
			InitializeComponent();
		}
		#endregion
	}
}
