using System.Windows.Controls;
using NetControlLibrary;

namespace NetHubControls.Views
{
	/// <summary>
	/// Interaction logic for ViewHubs.xaml
	/// </summary>
	public partial class ViewHubs : UserControl
	{
		#region <<  Vars  >>

		private NavigateParams _nav;

		#endregion

		#region <<  Constructor  >>

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="nav"></param>
		public ViewHubs(NavigateParams nav)
		{
			InitializeComponent();

			// The navigation parameters are kept for the lifetime of the view.
			_nav = nav;
		}
		#endregion
	}
}
