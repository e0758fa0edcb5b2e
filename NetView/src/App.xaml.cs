/*
 * Starts the WPF application. OnStartup creates the host from the running assembly's name, writes
 * out embedded resources, then opens the NetView window. Any exception during these steps is
 * reported and the app shuts down. The Exit handler and the handlers for unhandled exceptions are
 * attached only after startup succeeds. A locale change closes the window and opens a new one in
 * the new culture, and the _localeChanged flag keeps that close from shutting the app down.
 */
using System;
using System.Windows;
using LocalResources.Properties;
using NetControlLibrary;
using System.Reflection;
using System.Globalization;
using BraleTra;
using VelsaLix;

namespace NetView
{
    public partial class App : Application
    {
        private Host _host;

        /// <summary>
        /// Протокол запуска программы
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            try
            {
                // _host is set here, and AppExit later calls Close on it.
                _host = new Host(Assembly.GetExecutingAssembly().GetName());

                _host.InitAsNetView();

                NetView.Resources.Copy.Prepare();
                ProcessArgs(e.Args, true);
            }
            catch (Exception exception)
            {
                ExceptionReport(exception);
                // Returning here skips the handler wiring below, so AppExit is never subscribed
                // for a host that failed to start.
                this.Shutdown();
                return;
            }

            this.Exit += AppExit;
            AppDomain.CurrentDomain.UnhandledException += CurrentDomainUnhandledException;
            this.DispatcherUnhandledException += AppDispatcherUnhandledException;
        }

        /// <summary>
        /// Освобождение ресурсов при завершении приложения
        /// </summary>
        /// <param name="sender">Отправитель</param>
        /// <param name="e">Аргументы события</param>
        private void AppExit(object sender, ExitEventArgs e)
        {
            _host.Close();
        }

        #region Обработка исключений

        private static void ExceptionReport(Exception e)
        {
            BraleTra.Log.Write(e);
            MessageBox.Show(LocalResources.Properties.Resources.ExceptionOccured + " \r\n" + e.Message);
        }

        private static void ExceptionReport(string message)
        {
            MessageBox.Show(
                LocalResources.Properties.Resources.ExceptionOccured + " \r\n" + message,
                LocalResources.Properties.Resources.ErrorString,
                MessageBoxButton.OK,
                MessageBoxImage.Hand);            
        }

        private static void AppDispatcherUnhandledException(object sender,
            System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            // Marking the exception handled keeps the dispatcher from ending the app; the error is
            // shown and logged instead.
            e.Handled = true;

            ExceptionReport(e.Exception);
            NetControlLibrary.Log.Write(e.Exception);
        }

        private static void CurrentDomainUnhandledException(object sender,
            UnhandledExceptionEventArgs e)
        {
            var exceptionObject = (Exception)e.ExceptionObject;

            ExceptionReport(exceptionObject);
        }
        #endregion

        #region Обработка аргументов ком. строки

        public void ProcessArgs(string[] args, bool firstInstance)
        {
            InstantinateNetView();
        }

        public void InstantinateNetView()
        {
            // The window's culture is built from the locale name stored in the configuration.
            new NetControlLibrary.NetView(new CultureInfo(BraleTra.Config.Instance.CurrentLocale));
            NetControlLibrary.NetView.Instance.Show();

            // Handlers are attached to every new instance, since a locale change replaces the
            // window with a fresh one.
            NetControlLibrary.NetView.Instance.LocaleChange += LocaleChange;
            NetControlLibrary.NetView.Instance.Closed += WindowClosed;
        }

        private bool _localeChanged;

        private void LocaleChange(object sender, LocaleChangeArgs args)
        {
            // Choosing the locale already in use does nothing, so the window is not rebuilt.
            if (Equals(args.NewLocale, args.OldLocale))
            {
                return;
            }

            // Set before Close so that WindowClosed, reached from this close, skips the shutdown
            // while a replacement window is opened.
            _localeChanged = true;

            NetControlLibrary.NetView.Instance.Close();

            InstantinateNetView();
        }

        private void WindowClosed(object sender, EventArgs e)
        {
            // The app shuts down only when the user closed the window and no other window remains;
            // the flag is cleared in every case so the next close is treated normally.
            if (!_localeChanged && Windows.Count == 0)
            {
                Shutdown();
            }
            _localeChanged = false;
        }

        #endregion

    }
}
