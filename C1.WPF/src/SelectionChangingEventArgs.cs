/*
 * Selection-change event arguments routed as Selector.SelectionChangedEvent, carrying the removed
 * and added item lists plus a Cancel flag that starts false and handlers may set.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace C1.WPF
{
    public class SelectionChangingEventArgs : SelectionChangedEventArgs
    {
        /// <summary>
        /// Internal, so only code in this assembly can construct these arguments.
        /// </summary>
        internal SelectionChangingEventArgs(System.Collections.IList removedItems, System.Collections.IList addedItems)
            : base(Selector.SelectionChangedEvent, removedItems, addedItems)
        {
            this.Cancel = false;
        }

        public bool Cancel
        {
            get;
            set;
        }
    }
}
