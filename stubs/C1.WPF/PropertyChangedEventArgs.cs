// Stand-in for the vendor library C1.WPF: the old and new value of a changed property, as
// C1NumericBox.ValueChanged hands them on.
using System;

namespace C1.WPF
{
    public class PropertyChangedEventArgs<T> : EventArgs
    {
        public PropertyChangedEventArgs(T oldValue, T newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public T OldValue { get; private set; }

        public T NewValue { get; private set; }
    }
}
