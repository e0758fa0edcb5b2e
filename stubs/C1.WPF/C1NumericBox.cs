// Stand-in for the vendor library C1.WPF: a box for a number, built on WPF's TextBox. Typed text
// that reads as a number becomes Value when the box loses focus or Enter is pressed; a change of
// Value rewrites the text and raises ValueChanged.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace C1.WPF
{
    public class C1NumericBox : TextBox
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(double), typeof(C1NumericBox),
            new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged));

        public C1NumericBox()
        {
            Text = Value.ToString(CultureInfo.CurrentCulture);
        }

        public event EventHandler<PropertyChangedEventArgs<double>> ValueChanged;

        public double Value
        {
            get { return (double)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnLostKeyboardFocus(e);
            Commit();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Key == Key.Enter)
                Commit();
        }

        private void Commit()
        {
            double value;
            if (double.TryParse(Text, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
                Value = value;
            Text = Value.ToString(CultureInfo.CurrentCulture);
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var box = (C1NumericBox)d;
            box.Text = ((double)e.NewValue).ToString(CultureInfo.CurrentCulture);
            if (box.ValueChanged != null)
                box.ValueChanged(box, new PropertyChangedEventArgs<double>((double)e.OldValue, (double)e.NewValue));
        }
    }
}
