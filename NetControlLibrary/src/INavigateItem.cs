/*
 * Describes a navigation tree node: title, child items, expansion, selection and visibility flags,
 * a string tag, and Load, which returns a UserControl.
 */
using System.Collections.Generic;
using System.Windows.Controls;

namespace NetControlLibrary
{
	public interface INavigateItem {
		string Title { get; set; }
		List<object> Items { get; set; }
		bool IsExpanded { get; set; }
		bool IsSelected { get; set; }
		bool Available { get; set; }
		string Tag { get; set; }
		bool IsInvisible { get; set; }
		void UpdateSelection ();
		UserControl Load ();
	}
}
