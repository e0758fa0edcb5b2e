/*
 * Holds one WPF UserControl as a list entry, set by the constructor and replaceable later.
 */
using System.Windows.Controls;

namespace NetControlLibrary
{
    public class ListDataItem
    {
        public ListDataItem(UserControl contentControl)
        {
            ContentControl = contentControl;
        }
        public UserControl ContentControl { get; set; }
    }
}
