using System.Windows;

namespace NetHubControls
{
	/// <summary>
	/// Логика взаимодействия для App.xaml
	/// </summary>
	public partial class App : Application
	{
	}
}
