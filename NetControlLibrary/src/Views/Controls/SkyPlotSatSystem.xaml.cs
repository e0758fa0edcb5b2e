/*
 * Code-behind that only loads its XAML-defined layout.
 */
using System.Windows.Controls;

namespace NetControlLibrary.Views.Controls
{
	public partial class SkyPlotSatSystem: UserControl
	{
		public SkyPlotSatSystem ()
		{
			InitializeComponent ();
		}
	}
}
