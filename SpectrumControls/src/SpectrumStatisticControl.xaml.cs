using System.Windows.Controls;

namespace SpectrumControls
{
	/// <summary>
	/// Interaction logic for SpectrumStatisticControl.xaml
	/// </summary>
	public partial class SpectrumStatisticControl : UserControl
	{
		/// <summary>
		/// Loads the XAML layout; this control adds no code-behind behaviour.
		/// </summary>
		public SpectrumStatisticControl()
		{
			InitializeComponent();
		}
	}
}
