/*
 * Changes arrow-key handling for a C1 data grid. After the default handling, pressing Up or Down
 * without Ctrl while a cell is being edited moves to the cell above or below.
 */
using System.Windows.Input;
using C1.WPF;
using C1.WPF.DataGrid;

namespace NetHubControls.Ntrip
{
	public class MyNavigationStrategy : DataGridDefaultInputHandlingStrategy
	{
		/// --------------------------------------------------------------------------------
		/// <summary>
		/// Initializes a new instance of the MyNavigationStrategy class.
		/// </summary>
		/// --------------------------------------------------------------------------------
		public MyNavigationStrategy(C1DataGrid dataGrid) 
            : base(dataGrid)
		{
		}

		public override void HandleKeyDown(KeyEventArgs e)
		{
			base.HandleKeyDown(e);

			// Outside edit mode the default handling alone applies.
			if (DataGrid.CurrentCell == null || !DataGrid.CurrentCell.IsEditing)
			{
				return;
			}

			switch (e.Key)
			{
				case Key.Up:
					{
						// Ctrl+Up is left to the default handling.
						if (!KeyboardUtil.Ctrl)
						{
							if (GoToUpCell(DataGrid.CurrentCell))
							{
								// The key is marked handled only if the move succeeded, so a
								// failed move at the grid edge lets the key pass on.
								e.Handled = true;
							}
						}
					}
					break;
				case Key.Down:
					{
						if (!KeyboardUtil.Ctrl)
						{
							if (GoToDownCell(DataGrid.CurrentCell))
							{
								e.Handled = true;
							}
						}
					}
					break;
			}
		}
	}
}
