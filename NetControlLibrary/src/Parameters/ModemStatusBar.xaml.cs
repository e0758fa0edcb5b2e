/*
 * Code-behind for the modem status bar; the constructor only loads the layout.
 */
using System.Windows;
using System.Windows.Controls;
using BraleTra.ServiceTypes;

namespace NetControlLibrary.Parameters
{
	/// <summary>
	/// Логика взаимодействия для ModemStatusBar.xaml
	/// </summary>
	public partial class ModemStatusBar
	{
		public ModemStatusBar()
		{
			InitializeComponent();
		}
	}
}
