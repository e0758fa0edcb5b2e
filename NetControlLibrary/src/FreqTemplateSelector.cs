/*
 * Picks a data template by where the content shows: the ComboBox's own selected-item presenter
 * gets the FreqSelected resource, and every other presenter, such as a dropdown item, gets
 * FreqInList.
 */
using System.Windows;
using System.Windows.Controls;

namespace NetControlLibrary
{
	public class FreqTemplateSelector: DataTemplateSelector
	{
		public override DataTemplate SelectTemplate (object item, DependencyObject container)
		{
			var presenter = (ContentPresenter)container;
			if (presenter.TemplatedParent is ComboBox) {
				return (DataTemplate)presenter.FindResource ("FreqSelected");
			}
			return (DataTemplate)presenter.FindResource ("FreqInList");
		}
	}
}
