// Stand-in for the vendor library C1.WPF: an editable combo box, built on WPF's ComboBox, that
// raises EditCompleted when its text was changed and the edit ends (focus leaves, Enter, or an
// item is picked).
using System;
using System.Windows.Controls;
using System.Windows.Input;

namespace C1.WPF
{
    public class C1ComboBox : ComboBox
    {
        private string _textAtStart;

        public C1ComboBox()
        {
            IsEditable = true;
        }

        public event EventHandler EditCompleted;

        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            if (_textAtStart == null)
                _textAtStart = Text;
        }

        protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnLostKeyboardFocus(e);
            if (!IsKeyboardFocusWithin)
                CompleteEdit();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Key == Key.Enter)
                CompleteEdit();
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            CompleteEdit();
        }

        private void CompleteEdit()
        {
            if (Text != _textAtStart && EditCompleted != null)
                EditCompleted(this, EventArgs.Empty);
            _textAtStart = IsKeyboardFocusWithin ? Text : null;
        }
    }
}
