/*
 * First, previous, next and last buttons that drive an INavigatable target. Each click calls the
 * matching Load method on the target, then SetEnabled re-reads the target's position to set the
 * buttons and the number text. Update swaps in a new target and refreshes the same way. Every
 * refresh calls the target, so one must be present before any refresh.
 */
using System.Windows;
using System.Windows.Controls;

namespace AuxControls
{
    /// <summary>
    /// Interaction logic for NavigationControl.xaml
    /// </summary>
    public partial class NavigationControl : UserControl
    {
        private INavigatable _target;
        /// <summary>
        /// The control must not be null, because SetEnabled queries it immediately.
        /// </summary>
        public NavigationControl(INavigatable control)
        {
            InitializeComponent();
            _target = control;
            SetEnabled();
        }

        private void FirstButtonClick(object sender, RoutedEventArgs e)
        {
            _target.LoadFirst();
            SetEnabled();
        }

        private void PreviousButtonClick(object sender, RoutedEventArgs e)
        {
            _target.LoadPrevious();
            SetEnabled();
        }

        private void NextButtonClick(object sender, RoutedEventArgs e)
        {
            _target.LoadNext();
            SetEnabled();
        }

        private void LastButtonClick(object sender, RoutedEventArgs e)
        {
            _target.LoadLast();
            SetEnabled();
        }

        public void Update(INavigatable target)
        {
            _target = target;
            SetEnabled();
        }

        /// <summary>
        /// Shows a one-based position. For example, CurrentNumber 0 shows "1", and -1 or lower
        /// shows "...".
        /// </summary>
        public void SetFileNumber()
        {
            var index = _target.CurrentNumber();
            var number = index > -1 ? (index + 1).ToString() : "...";
            navText.Text = number;
        }

        /// <summary>
        /// Overwrites the number until the next SetEnabled or SetFileNumber.
        /// </summary>
        public void SetText(string text)
        {
            navText.Text = text;
        }

        /// <summary>
        /// All buttons are enabled first, then each end disables its pair. A target that is both
        /// first and last ends up with every button disabled.
        /// </summary>
        public void SetEnabled()
        {
            FirstButton.IsEnabled = true;
            PreviousButton.IsEnabled = true;
            LastButton.IsEnabled = true;
            NextButton.IsEnabled = true;
            SetFileNumber();
            if (_target.IsFirst())
            {
                FirstButton.IsEnabled = false;
                PreviousButton.IsEnabled = false;
            }
            if (_target.IsLast())
            {
                LastButton.IsEnabled = false;
                NextButton.IsEnabled = false;
            }
        }
    }
}
