/*
 * Exposes the expression grid declared in XAML so that code outside the control can reach it.
 */
using System.Windows.Controls;
using NetControlLibrary.Views.CycleSlips;

namespace NetControlLibrary.Views.Controls
{
	public partial class ExprFlexGridControl : UserControl
	{
		public ExprFlexGridControl()
		{
			this.InitializeComponent();
		}

		public ExpressionFlexGrid Grid1
		{
			get
			{
				return grid1;
			}
		}
	}
}
