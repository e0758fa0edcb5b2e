using System.Windows.Controls;

namespace SpectrumControls
{
	/// <summary>
	/// Interaction logic for RadioStatusControl.xaml
	/// </summary>
	public partial class RadioStatusControl : UserControl
	{
		/// <summary>
		/// Loads the XAML layout; this control adds no code-behind behaviour.
		/// </summary>
		public RadioStatusControl()
		{
			InitializeComponent();
		}
	}
}
