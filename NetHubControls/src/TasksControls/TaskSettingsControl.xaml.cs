/*
 * Edits one task's settings and reports changes through Edit on the TaskSettingsWrapper in its
 * DataContext. A spin-box change counts as an edit only while the box has focus and its counter
 * differs from the value captured on focus. A checkbox click always counts. The expand and delete
 * buttons act on the enclosing TasksList, which is found by walking up the visual tree.
 */
using System.Windows;
using System.Windows.Controls;
using AuxControls;
using NetClient.ServiceTypesWpfWrapper;

namespace NetHubControls.TasksControls
{
	/// <summary>
	/// Interaction logic for TaskSettingsControl.xaml
	/// </summary>
	public partial class TaskSettingsControl : UserControl
	{
		#region <<  Vars  >>

		/// <summary>
		/// Counter value captured when the spin box gets focus; it serves as the baseline for
		/// detecting an edit.
		/// </summary>
		private int _number;
		/// <summary>
		/// True only between getting focus and losing it, so counter changes made while the box is
		/// unfocused are not reported.
		/// </summary>
		private bool _numberEdited;

		#endregion

		#region <<  Constructor  >>

		/// <summary>
		/// Constructor
		/// </summary>
		public TaskSettingsControl()
		{
			InitializeComponent();
			SetEdited(false);
		}
		#endregion
		#region << Actions >>

		private void SpinBoxCounterChanged(object sender, RoutedEventArgs e)
		{
			if (!_numberEdited) 
			{
				return;
			}
			// Example: the box gets focus at 5 and is spun to 6, so Edit(true) is called. Spinning
			// back to 5 makes no further call.
			if (((SpinBox)sender).Counter != _number)
			{
				SetEdited(true);
			}
		}

		private void DecimationGotFocus(object sender, RoutedEventArgs e)
		{
			var spinBox = sender as SpinBox;
			if (spinBox != null) 
			{
				_number = spinBox.Counter;
			}
			_numberEdited = true;
		}

		private void SetEdited(bool edit)
		{
			// Does nothing if the DataContext is not a TaskSettingsWrapper; in the constructor
			// this depends on whether a DataContext is already present.
			var taskSettingsWrapper = DataContext as TaskSettingsWrapper;
			if (taskSettingsWrapper != null) 
			{
				taskSettingsWrapper.Edit(edit);
			}
		}

		private void DecimationLostFocus(object sender, RoutedEventArgs e)
		{
			_numberEdited = false;
		}

		private void CheckBoxClick(object sender, RoutedEventArgs e)
		{
			SetEdited(true);
		}
		#endregion
		#region << UserControl Events >>

		private void UserControlLoaded(object sender, RoutedEventArgs e)
		{
		}

		private void ExpandClick(object sender, RoutedEventArgs e)
		{
			// Nothing happens unless the ancestor found is a TasksList.
			var taskList = UiHelper.FindVisualParent<UserControl>(this) as TasksList;
			if (taskList != null) 
			{
				taskList.Unselect();
			}
		}

		private void DeleteActionClick(object sender, RoutedEventArgs e)
		{
			var btn = sender as Button;
			if (btn == null) {
				return;
			}
			// The button's DataContext identifies which task is deleted.
			var control = btn.DataContext as TaskSettingsWrapper;
			if (control == null) 
			{
				return;
			}
			var taskList = UiHelper.FindVisualParent<UserControl>(this) as TasksList;
			if (taskList == null) 
			{
				return;
			}
			taskList.TaskList.DeleteTask(control);
		}
		#endregion
	}
}
