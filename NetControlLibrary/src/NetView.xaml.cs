/*
 * Sets the thread's culture, builds the window and restores its stored size. It creates the
 * Controller once the window has loaded, stores the size while the window is closing, and stops
 * the Controller after it has closed.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Threading;
using System.Windows;
using NetControlLibrary.Core;

namespace NetControlLibrary
{
    /// <summary>
    /// The main window: the navigation tree on the left, the selected node's view on the right.
    /// </summary>
    public partial class NetView : Window
    {
        private readonly CultureInfo _culture;
        private Controller _controller;

        public static NetView Instance { get; private set; }

        public event LocaleChanged LocaleChange;

        public NetView(CultureInfo culture)
        {
            _culture = culture;
            // Set before InitializeComponent so that text loaded while the window is built follows
            // the chosen culture.
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;
            // Holds the most recently constructed window.
            Instance = this;
            InitializeComponent();

            // The stored sizes are applied only after a closing has saved them at least once.
            if (Config.Instance.WindowSizeInitialized)
            {
                Width = Config.Instance.WindowSizeWidth;
                Height = Config.Instance.WindowSizeHeight;
                if (Config.Instance.WindowSizeFullScreen)
                    WindowState = WindowState.Maximized;
            }
        }

        /// <summary>
        /// Keeps the new locale for the next start and tells the App, which reopens the window in it.
        /// </summary>
        public void LocaleChanged(CultureInfo newLocale)
        {
            // The old locale reported is the culture given at construction, not the thread's
            // current one.
            BraleTra.Config.Instance.CurrentLocale = newLocale.Name;
            if (LocaleChange != null)
                LocaleChange(this, new LocaleChangeArgs { OldLocale = _culture, NewLocale = newLocale });
        }

        private void WindowLoaded(object sender, RoutedEventArgs e)
        {
            _controller = new Controller();
            // The Controller is created here rather than in the constructor, so it exists only
            // after Loaded has run.
            _controller.CreateAsNetView(Dispatcher, NavigatePanel, Control);
        }

        private void WindowClosing(object sender, CancelEventArgs e)
        {
            Config.Instance.WindowSizeFullScreen = WindowState == WindowState.Maximized;
            // RestoreBounds gives the normal size even when the window is maximized, so the next
            // start gets a usable size, and the maximized state is kept separately.
            Config.Instance.WindowSizeWidth = (int)RestoreBounds.Width;
            Config.Instance.WindowSizeHeight = (int)RestoreBounds.Height;
            Config.Instance.WindowSizeInitialized = true;
        }

        private void WindowClosed(object sender, EventArgs e)
        {
            // _controller is set only in WindowLoaded, so it can be null here if the window never
            // loaded.
            if (_controller != null)
                _controller.Stop();
        }

        private void TerminalClick(object sender, RoutedEventArgs e)
        {
            _controller.ShowTerminal();
        }
    }
}
