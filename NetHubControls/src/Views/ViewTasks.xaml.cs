/*
 * Builds the tasks view for the navigation's client: a task template settings list with its
 * buttons, a group task list, a task statistics grid, and an FTP account settings list with its
 * own buttons.
 */
using System.Windows.Controls;
using NetControlLibrary;
using NetControlLibrary.Views.Controls;
using NetHubControls.TasksControls;
using NetClient.ServiceTypesWpfWrapper;

namespace NetHubControls.Views
{
	/// <summary>
	/// Interaction logic for ViewTasks.xaml
	/// </summary>
	public partial class ViewTasks : UserControl
	{
		public ViewTasks(NavigateParams nav)
		{
			InitializeComponent();

            //задания
			var taskSettings = new Controls.SettingGrid(new TaskTemplateControlFactory(),
                new TaskTemplateWrapper4Wpf(nav.Client), nav.Client, SettingsList);

            // Each SettingGrid receives its list in the constructor and through SetStrategy, and
            // also backs its SettingsButtons panel, so the list and buttons work on the same grid.
            SettingsList.SetStrategy(taskSettings);
			buttons.Content = new SettingsButtons(taskSettings);
			TasksList.Content = new GroupTaskControlList(nav.Client);
			TasksLog.Content = new TasksStatisticsGrid(nav.Client);

            //FTP
            var ftpSettings = new Controls.SettingGrid(new FtpAccountSettingsControlFactory(),
                new FtpAccountWpfWrapper(nav.Client), nav.Client, ftpSettingsList);
            ftpSettingsList.SetStrategy(ftpSettings);
            ftpButtons.Content = new SettingsButtons(ftpSettings);
		}
	}
}
