using System.Windows.Controls;
using NetControlLibrary;

namespace NetHubControls.Views
{
	/// <summary>
	/// The hub's automatic spectrum tests.
	/// </summary>
	public partial class ViewTests : UserControl
	{
		private readonly NavigateParams _nav;

		public ViewTests(NavigateParams nav)
		{
			InitializeComponent();
			// The navigation parameters are kept for the lifetime of the view.
			_nav = nav;
		}
	}
}
