using System;
using System.Windows;

namespace NetControlLibrary
{
  /// <summary>
  /// Отображение исключения на экран.
  /// </summary>
  public partial class ExceptionReporter : Window
  {
    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="e">Исключение.</param>
    public ExceptionReporter(Exception e)
    {
      InitializeComponent();
      // Only the outer exception's message and trace are shown.
      Message.Text = e.Message;
      Trace.Text = e.StackTrace;
    }
  }
}
