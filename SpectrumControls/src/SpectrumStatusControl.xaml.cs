using System.Windows.Controls;

namespace SpectrumControls
{
	/// <summary>
	/// Interaction logic for SpectrumStatusControl.xaml
	/// </summary>
	public partial class SpectrumStatusControl : UserControl
	{
		/// <summary>
		/// Loads the XAML layout; this control adds no code-behind behaviour.
		/// </summary>
		public SpectrumStatusControl()
		{
			InitializeComponent();
		}
	}
}
