/*
 * Pager control that owns a RecordNavigator and uses it as its DataContext. The buttons and the
 * page slider set the navigator's CurrentPage. RaiseNavigateEvent then raises Navigate, but only
 * when the page actually changed, and afterwards retunes the buttons. Init only hands over the
 * record count. Button states follow the navigator's OnePage, FirstPage and LastPage flags each
 * time TuneNavigationButtons runs.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace AuxControls
{
    /// <summary>
    /// Interaction logic for RecordNavigatorControl.xaml
    /// </summary>
    public partial class RecordNavigatorControl
    {
        /// <summary>
        /// Raised with the RecordNavigator as sender and null event arguments, so handlers must
        /// read state from the sender.
        /// </summary>
        public event EventHandler Navigate;

        private readonly RecordNavigator _recordNavigator;
        /// <summary>
        /// Starts at 0. The first move to any other page raises Navigate.
        /// </summary>
        private int _lastCurrentPage;

        public RecordNavigatorControl()
        {
            InitializeComponent();
            _recordNavigator = new RecordNavigator();
            DataContext = _recordNavigator;
        }

        /// <summary>
        /// Does not retune the buttons. Callers call TuneNavigationButtons themselves, or wait for
        /// the first page change.
        /// </summary>
        public void Init(int recordCount)
        {
            _recordNavigator.SetRecordCount(recordCount);
        }

        public void TuneNavigationButtons()
        {
            // Order matters. OnePage wins over the end checks, and LastPage is tested before
            // FirstPage.
            if (_recordNavigator.OnePage)
            {
                DisableNavigationButtons();
                return;
            }
            if (_recordNavigator.LastPage)
            {
                FirstButton.IsEnabled = true;
                NextButton.IsEnabled = false;
                PreviousButton.IsEnabled = true;
                LastButton.IsEnabled = false;
                return;
            }
            if (_recordNavigator.FirstPage)
            {
                FirstButton.IsEnabled = false;
                NextButton.IsEnabled = true;
                PreviousButton.IsEnabled = false;
                LastButton.IsEnabled = true;
                return;
            }

            EnableNavigationButtons();
        }

        private void DisableNavigationButtons()
        {
            FirstButton.IsEnabled = false;
            NextButton.IsEnabled = false;
            PreviousButton.IsEnabled = false;
            LastButton.IsEnabled = false;
        }

        private void EnableNavigationButtons()
        {
            FirstButton.IsEnabled = true;
            NextButton.IsEnabled = true;
            PreviousButton.IsEnabled = true;
            LastButton.IsEnabled = true;
        }

        private void RaiseNavigateEvent()
        {
            // Suppresses repeats. For example, a slider release that fires both DragCompleted and
            // MouseUp for page 3 raises Navigate only once.
            if (_lastCurrentPage == _recordNavigator.CurrentPage)
            {
                return;
            }

            _lastCurrentPage = _recordNavigator.CurrentPage;
            if (Navigate != null)
            {
                Navigate(_recordNavigator, null);
            }

            TuneNavigationButtons();
        }

        private void SliderUpdate()
        {
            if (!_recordNavigator.HasPages)
            {
                return;
            }

            // The cast truncates, so a slider value of 3.7 selects page 3.
            _recordNavigator.CurrentPage = (int)pageSlider.Value;
            RaiseNavigateEvent();
        }

        private void FirstButtonClick(object sender, RoutedEventArgs e)
        {
            _recordNavigator.CurrentPage = 1;
            RaiseNavigateEvent();
        }

        private void PreviousButtonClick(object sender, RoutedEventArgs e)
        {
            _recordNavigator.CurrentPage--;
            RaiseNavigateEvent();
        }

        private void NextButtonClick(object sender, RoutedEventArgs e)
        {
            _recordNavigator.CurrentPage++;
            RaiseNavigateEvent();
        }

        public void LastButtonClick(object sender, RoutedEventArgs e)
        {
            // The navigator itself decides the last page number. The control only reacts to the
            // change.
            _recordNavigator.SetLastPage();
            RaiseNavigateEvent();
        }

        private void PageSlider_OnDragCompleted(object sender, DragCompletedEventArgs e)
        {
            SliderUpdate();
        }

        private void SliderMouseUp(object sender, MouseButtonEventArgs e)
        {
            SliderUpdate();
        }
    }
}
