using System.Runtime.CompilerServices;

// The tests drive the console's script runner (ManualConsole.ScriptExecute) and read the settings.
[assembly: InternalsVisibleTo("NetView.Tests")]
