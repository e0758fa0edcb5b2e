/*
 * A user control that exposes Image and Text as string dependency properties, so XAML can bind or
 * style them. It re-raises its inner button's click as its own Click event.
 */
using System.Windows;
using System.Windows.Controls;

namespace NetControlLibrary.Views.Controls
{  
    /// <summary>
    /// Interaction logic for IntroButton3.xaml
    /// </summary>
    public partial class IntroButton3
    {
        public IntroButton3()
        {
            InitializeComponent();
        }

        public event System.EventHandler Click;

        /// <summary>
        /// Both properties default to null when they are not set.
        /// </summary>
        public static readonly DependencyProperty ImageProperty =
            DependencyProperty.Register("Image", typeof (string), typeof (IntroButton3), new UIPropertyMetadata(null));

        public string Image
        {
            get { return (string) GetValue(ImageProperty); }
            set { SetValue(ImageProperty, value); }
        }

        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof (string), typeof (IntroButton3), new UIPropertyMetadata(null));

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }
        #region Events

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // The event is raised with this control as the sender, not the inner button. With no
            // subscribers the click is dropped.
            if (Click != null)
                Click(this, e);
        }
        
        #endregion
    }
}
