/*
 * Shows the user log as a paged, sortable list fetched page by page from the service client. A
 * RecordNavigator taken from the navigator control's DataContext holds the paging state, and its
 * Navigate event, the Refresh button and sorting all go through Refresh, which re-reads the total
 * count and loads one page. Records can be added through a dialog, edited in place and deleted,
 * and each of these reloads the current page. Focus and text-change handlers decide when a row's
 * SaveText button appears, and the size handler stretches one column to fill the leftover width.
 */
namespace NetHubControls.Views
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using AuxControls;
    using BraleTra.ServiceTypes;
    using LocalResources.Properties;
    using NetControlLibrary;
    using NetControlLibrary.Views;

    /// <summary>
    /// Interaction logic for ViewUserLog.xaml
    /// </summary>
    public partial class ViewUserLog : UserControl
    {
        private readonly NavigateParams _nav;
        /// <summary>
        /// Starting sort is CreateTime, descending; SortClick changes both fields.
        /// </summary>
        private string _lastOrderBy = "CreateTime";
        private System.ComponentModel.ListSortDirection _lastDirection = System.ComponentModel.ListSortDirection.Descending;
        /// <summary>
        /// Index of the column that takes up whatever width the other columns leave.
        /// </summary>
        private const int AutoColumnIndex = 3;
        private const int PageSize = 25;
        /// <summary>
        /// Text of the focused TextBox as last seen, used to tell a real change from a repeated
        /// value.
        /// </summary>
        private string _data;
        /// <summary>
        /// True only while a TextBox has focus, so text changes made while no box has focus do not
        /// reveal a Save button.
        /// </summary>
        private bool _edited;

        public ViewUserLog(NavigateParams nav)
        {
            _nav = nav;
            InitializeComponent();
            var recordNav = recordNavigator.DataContext as RecordNavigator;
            // Without a navigator the Navigate handler is never attached, so paging will not
            // reload the list.
            if (recordNav == null) return;
            recordNav.PageSize = PageSize;
            recordNavigator.Navigate += Refresh;
            ClearLogList(recordNav);
        }

        private RecordNavigator GetRecords()
        {
            var recordNav = recordNavigator.DataContext as RecordNavigator;
            if (recordNav == null) return null;
            // The count is fetched again on every refresh so the page range follows records added
            // or deleted on the server.
            int recordCount = _nav.Client.WcfClient.LogCount(LogType.User, null);
            if (recordCount == 0)
            {
                // With no records the list is emptied and null tells Refresh to skip loading a
                // page.
                ClearLogList(recordNav);
                return null;
            }
            recordNav.SetRecordCount(recordCount);
            return recordNav;
        }

        private void ClearLogList(RecordNavigator recordNav)
        {
            if (recordNav == null)
                throw new ArgumentNullException("recordNav");

            recordNav.Clear();
            DataContext = new LogRecord[] { };
        }

        private void Refresh()
        {
            var recordNav = GetRecords();
            if (recordNav == null) return;
            // The sort direction goes to the service as a flag that is true only for Ascending.
            DataContext = _nav.Client.WcfClient.LogList(LogType.User, 
                recordNav.Offset, recordNav.PageSize, _lastOrderBy, _lastDirection == System.ComponentModel.ListSortDirection.Ascending);
        }

        private bool DeletePrompt()
        {
            var message = LocalResources.Properties.Resources.DeleteRecordString;
            var caption = LocalResources.Properties.Resources.UserLogsString;
            var result = MessageBox.Show(message, caption, MessageBoxButton.OKCancel, MessageBoxImage.Exclamation);
            return (result == MessageBoxResult.OK); 
        }

        private void Refresh(object sender, EventArgs eventArgs)
        {
            Refresh();
        }

        private void UserControlLoaded(object sender, RoutedEventArgs e)
        {
            int recordCount = _nav.Client.WcfClient.LogCount(LogType.User, null);
            recordNavigator.Init(recordCount);
            // After setting the count, the navigator's LastButtonClick handler is called directly
            // with null arguments, and the column width is then fitted once the view is loaded.
            recordNavigator.LastButtonClick(null, null);
            ListViewSizeChanged(null, null);
        }

        private void RefreshButtonClick(object sender, RoutedEventArgs e)
        {
            Refresh();
        }

        private void AddButtonClick(object sender, RoutedEventArgs e)
        {
            var dlg = new ViewLogInputDlg();
            dlg.ShowDialog();
            // DialogResult is a nullable bool, so both false and null end here without adding a
            // record.
            if (dlg.DialogResult != true) return;
            _nav.Client.WcfClient.LogUserAdd(new LogRecord { AuthorName = dlg.AthorName.Text, Data = dlg.Data.Text});
            Refresh();
        }

        private void SaveTextClick(object sender, RoutedEventArgs e)
        {
            var item = ((Button)sender).DataContext as LogRecord;
            if (item == null) return;
            _nav.Client.WcfClient.LogUserEdit(item);
            Refresh();
        }

        private void DeleteClick(object sender, RoutedEventArgs e)
        {
            var item = ((Button)sender).DataContext as LogRecord;
            if ((item != null) && DeletePrompt())
                _nav.Client.WcfClient.LogUserDelete(item.uuid);
            // The list is reloaded even when the delete was cancelled.
            Refresh();
        }

        private void TextBoxGotFocus(object sender, RoutedEventArgs e)
        {
            _data = ((TextBox) sender).Text;
            _edited = true;
        }

        private void TextBoxLostFocus(object sender, RoutedEventArgs e)
        {
            _edited = false;
        }

        private void TextBoxTextChanged(object sender, TextChangedEventArgs e)
        {
            if (!_edited) return;
            // Refocusing or retyping the same text does not count as an edit.
            if (_data == ((TextBox) sender).Text) return;
            _data = ((TextBox) sender).Text;
            // SaveText is found through the TextBox's logical parent, so it must be reachable by
            // name from the same row.
            var parent = LogicalTreeHelper.GetParent((TextBox) sender) as FrameworkElement;
            if (parent == null) return;
            var button = parent.FindName("SaveText") as Button;
            if (button == null) return;
            button.Visibility = Visibility.Visible;
        }

        private void SortClick(object sender, RoutedEventArgs e)
        {
            var btn = sender as ButtonBase;
            if (btn == null) return;
            // The button's Tag holds the sort column name. A new column starts Ascending and the
            // same column toggles: from CreateTime Descending, clicking CreateTime gives Ascending
            // and clicking it again gives Descending.
            var orderBy = btn.Tag.ToString();
            if (orderBy != _lastOrderBy)
                _lastDirection = System.ComponentModel.ListSortDirection.Ascending;
            else
                _lastDirection = _lastDirection == System.ComponentModel.ListSortDirection.Ascending ?
                    System.ComponentModel.ListSortDirection.Descending : System.ComponentModel.ListSortDirection.Ascending;
            _lastOrderBy = orderBy;
            Refresh();
        }

        private void ListViewSizeChanged(object sender, SizeChangedEventArgs e)
        {
            try
            {
                double width = 0;             
                int colIndex = 0;
                foreach (GridViewColumn gc in gridView.Columns)
                {
                    // A column narrower than 1 is not laid out yet, so nothing is resized.
                    if (Math.Abs(gc.ActualWidth - 0) < 1)
                        return;
                    if (colIndex != AutoColumnIndex)
                        width += gc.ActualWidth;
                    colIndex++;
                }
                // Example: list width 800, other columns 100+150+120+80=450, so the auto column
                // gets 800-450-20=330. With fewer than four columns the indexer throws and the
                // catch below logs it.
                gridView.Columns[AutoColumnIndex].Width = listView.ActualWidth - width - 20;
            }
            catch (Exception exc)
            {
                NetControlLibrary.Log.Write(exc);
            }
        }



    }
}
