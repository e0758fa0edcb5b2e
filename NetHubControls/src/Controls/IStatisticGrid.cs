using BraleTra.ServiceTypes;
using C1.WPF.DataGrid;

namespace NetHubControls.Controls
{
	/// <summary>
	/// A grid of the hub's statistics over a period, which StatisticControl and
	/// GetOverPeriodControl act on when it is their DataContext.
	/// </summary>
	public interface IStatisticGrid
	{
		string TableName { get; }
		string AllDeleteConfirmation { get; }
		TimePeriod Period { get; set; }
		C1DataGrid Grid { get; }
		void ClearAll();
		void GetStatistics(TimePeriod period);
		void StartProgress();
		void StopProgress();
		void ExcelExport(TimePeriod period);
	}
}
