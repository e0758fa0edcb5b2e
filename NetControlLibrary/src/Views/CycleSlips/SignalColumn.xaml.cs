/*
 * A dialog for defining a table column. Init either builds a new ColumnContent from a name and the
 * table's column names, with Max 100, or shows an existing one. The buttons set DialogResult and
 * close the window, and the caller then reads the result through GetColumnContent.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace NetControlLibrary.Views.CycleSlips
{
  /// <summary>
  /// Interaction logic for SignalColumn.xaml
  /// </summary>
  public partial class SignalColumn : Window
  {
    public SignalColumn()
    {
      InitializeComponent();
    }

    private void AddColumnClick( object sender, RoutedEventArgs e )
    {
      // On a window shown with ShowDialog, setting DialogResult decides the value ShowDialog
      // returns.
      DialogResult = true;
      Close();
    }

    private void CancelColumnClick( object sender, RoutedEventArgs e )
    {
      DialogResult = false;
      Close();
    }

    public ColumnContent GetColumnContent()
    {
      return DataContext as ColumnContent;
    }

    public void Init(string nextVisibleColumnName, IEnumerable<string> tableColumns)
    {
      // The column names are copied into a list once, before they are handed to ColumnContent.
      var columnNames = tableColumns.ToList();

      DataContext = new ColumnContent( columnNames )
      {
        Name = nextVisibleColumnName, 
        Max = 100
      };
    }

    public void Init(ColumnContent column)
    {
      DataContext = column;
    }
  }
}
