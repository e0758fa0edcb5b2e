// TEMPORARY placeholder (not to be merged): delete when ControlContainer is written.
namespace NetControlLibrary.Parameters { public class ControlContainer : System.Windows.Controls.ItemsControl{} }
