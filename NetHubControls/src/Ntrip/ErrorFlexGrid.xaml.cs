/*
 * Lists the events held in a Client's data in a grid. Init must supply the client before the
 * control loads, because Loaded binds the grid to _client.Data.Events; Unloaded detaches the grid
 * again. Clear detaches the grid, empties the events, then rebinds.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using NetClient;

namespace NetHubControls.Ntrip
{
	/// <summary>
	/// Interaction logic for ErrorFlexGrid.xaml
	/// </summary>
	public partial class ErrorFlexGrid : UserControl
	{
		#region <<  Vars  >>

		private Client _client;

		#endregion

		#region <<  GET / SET  >>

		public ClientDataController Data 
		{
			get 
			{
				// Data returns null until Init has been called.
				if (_client == null) 
				{
					return null;
				}
				return _client.Data;
			}
		}

		#endregion

		#region <<  Constructor  >>

		/// <summary>
		/// Constructor
		/// </summary>
		public ErrorFlexGrid()
		{
			InitializeComponent();

			grid.LoadedRows += GridLoaded;
		}

		#endregion

		private void GridLoaded(object sender, EventArgs eventArgs)
		{
			// Resizes the columns each time the grid finishes loading rows.
			grid.AutoSizeColumns(0, 3, 1);
		}

		public void Init(Client client)
		{
			_client = client;
		}

		#region << UserControl Events >>

		private void UserControlLoaded(object sender, RoutedEventArgs e)
		{
			grid.ItemsSource = _client.Data.Events;
		}

		private void UserControlUnLoaded(object sender, RoutedEventArgs e)
		{
			grid.ItemsSource = null;
		}
		#endregion
		#region << Actions >>

		private void ClearClick(object sender, RoutedEventArgs e)
		{
			try 
			{
				// Detaching first and rebinding afterwards makes the grid read Events again once
				// they have been cleared.
				grid.ItemsSource = null;
				_client.Data.ClearEvents();
				grid.ItemsSource = _client.Data.Events;
			}
			catch (Exception ex) 
			{
				// A failure is only written to the console and is not shown to the user.
				Console.Write(ex);
			}
		}
		#endregion
}
}
