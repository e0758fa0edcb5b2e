using System.Windows;
using System.Windows.Controls;
using BraleTra.ServiceTypes;

namespace SpectrumControls
{
	/// <summary>
	/// Interaction logic for RadioConditionControl.xaml
	/// </summary>
	public partial class RadioConditionControl : UserControl
	{
		/// <summary>
		/// Loads the XAML layout; this control adds no code-behind behaviour.
		/// </summary>
		public RadioConditionControl()
		{
			InitializeComponent();
		}
	}
}
