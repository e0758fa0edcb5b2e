/*
 * Code-behind for a signal column control that gives its combo box the system menu brush and, when
 * a box is checked, asks the ColumnContent in its DataContext to run GetExpression.
 */
using System.Windows;
using System.Windows.Controls;

namespace NetControlLibrary.Views.CycleSlips
{
    /// <summary>
    /// Interaction logic for AddColumnSignalControl.xaml
    /// </summary>
    public partial class AddColumnSignalControl
    {
        public AddColumnSignalControl()
        {
            InitializeComponent();
            addCombo.Background = SystemColors.MenuBrush;
        }

        private void CheckBoxChecked(object sender, RoutedEventArgs e)
        {
            // When the DataContext is not a ColumnContent, checking does nothing.
            var column = DataContext as ColumnContent;
            if (column == null)
                return;

            column.GetExpression();
        }
    }
}
