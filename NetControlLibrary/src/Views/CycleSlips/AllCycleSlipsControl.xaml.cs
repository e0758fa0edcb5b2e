/*
 * Loads the XAML layout, which must come first, then titles four named child controls L1 or L2
 * through their title text.
 */
using System.Windows.Controls;

namespace NetControlLibrary.Views.CycleSlips
{
	/// <summary>
	/// Логика взаимодействия для AllCycleSlipsControl.xaml
	/// </summary>
	public partial class AllCycleSlipsControl : UserControl
	{
		public AllCycleSlipsControl()
		{
			InitializeComponent ();
			GpsL1.title.Text = "L1";
			GpsL2.title.Text = "L2";
			GlnL1.title.Text = "L1";
			GlnL2.title.Text = "L2";
		}
	}
}
