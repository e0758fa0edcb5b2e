using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace NetControlLibrary.Views.Controls
{
    /// <summary>
    /// Кнопка на интро-странице.
    /// </summary>
    public partial class IntroButton : UserControl
    {
        /// <summary>
        /// Текст к кнопке.
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(IntroButton), new UIPropertyMetadata(null));
        /// <summary>
        /// Событие клика по кнопке.
        /// </summary>
        public event EventHandler Click;
        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="IntroButton"/>.
        /// </summary>
        public IntroButton()
        {
            // The inner Button's Content binds to Text through a RelativeSource to this control,
            // so Text needs no DataContext.
            InitializeComponent();

        }

        private void UserControl_MouseEnter(object sender, MouseEventArgs e)
        {
        }

        private void UserControl_MouseLeave(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        /// <value>
        /// The text.
        /// </value>
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // With no subscribers Click is null, so the check keeps a click from throwing.
            if (Click != null)
            {
                // Passes this control as sender, not the inner Button, so handlers see the
                // IntroButton itself.
                Click(this, e);
            }
        }
    }
}
