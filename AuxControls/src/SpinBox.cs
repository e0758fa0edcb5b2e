/*
 * Holds a whole number in the Counter dependency property and shows it in a text box bound two
 * ways to it, beside two repeat buttons that add or take one. Every change of Counter, whether
 * typed, stepped or set from outside, passes OnCounterChanged, which raises the bubbling
 * CounterChanged event from this control.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace AuxControls
{
    /// <summary>
    /// A whole number that is typed or stepped with up and down buttons; CounterChanged tells of
    /// each change.
    /// </summary>
    public class SpinBox : UserControl
    {
        /// <summary>
        /// Binds two ways by default, so an outside binding on Counter gets typed and stepped
        /// values written back to its source; starts at 0.
        /// </summary>
        public static readonly DependencyProperty CounterProperty = DependencyProperty.Register(
            "Counter", typeof(int), typeof(SpinBox),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnCounterChanged));

        public static readonly RoutedEvent CounterChangedEvent = EventManager.RegisterRoutedEvent(
            "CounterChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SpinBox));

        public SpinBox()
        {
            var text = new TextBox { MinWidth = 40, VerticalContentAlignment = VerticalAlignment.Center };
            // Typed text reaches Counter through WPF's conversion to int; text that does not
            // convert leaves Counter as it was.
            text.SetBinding(TextBox.TextProperty, new Binding("Counter") { Source = this, Mode = BindingMode.TwoWay });
            var up = new RepeatButton { Content = "\u25B2", FontSize = 7 };
            // C# int arithmetic is unchecked here, so a step up from int.MaxValue wraps round to
            // int.MinValue.
            up.Click += (s, e) => Counter++;
            var down = new RepeatButton { Content = "\u25BC", FontSize = 7 };
            down.Click += (s, e) => Counter--;
            var buttons = new UniformGrid { Rows = 2 };
            buttons.Children.Add(up);
            buttons.Children.Add(down);
            var panel = new DockPanel();
            DockPanel.SetDock(buttons, Dock.Right);
            panel.Children.Add(buttons);
            panel.Children.Add(text);
            Content = panel;
        }

        public event RoutedEventHandler CounterChanged
        {
            add { AddHandler(CounterChangedEvent, value); }
            remove { RemoveHandler(CounterChangedEvent, value); }
        }

        public int Counter
        {
            get { return (int)GetValue(CounterProperty); }
            set { SetValue(CounterProperty, value); }
        }

        private static void OnCounterChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var spinBox = (SpinBox)d;
            spinBox.RaiseEvent(new RoutedEventArgs(CounterChangedEvent, spinBox));
        }
    }
}
