/*
 * Code-behind for a button-like control. It exposes Text and Image as bindable dependency
 * properties, both defaulting to null. It re-raises the inner button's click as its own Click
 * event, with this control as the sender.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace NetControlLibrary.Views.Controls
{
    public partial class IntroButton2
    {
        public event EventHandler Click;

        public IntroButton2()
        {
            InitializeComponent();
        }

        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof (string), typeof (IntroButton2), new UIPropertyMetadata(null));

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public static readonly DependencyProperty ImageProperty = DependencyProperty.Register("Image", typeof (string), typeof (IntroButton2), new UIPropertyMetadata(null));

        public string Image
        {
            get { return (string)GetValue(ImageProperty); }
            set { SetValue(ImageProperty, value); }
        }

        /// <summary>
        /// Forwards the routed click arguments unchanged; when nothing is subscribed to Click the
        /// click is simply dropped.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            if (Click != null)
            {
                Click(this, e);
            }
        }
    }
}
