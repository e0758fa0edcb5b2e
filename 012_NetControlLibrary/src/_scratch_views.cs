// TEMPORARY placeholder (not to be merged): delete when these types are written.
namespace NetControlLibrary {
 public class CanXmlUtilities{public class CanIdContent{}}
 public class SortAdorner{} public class OptInfo{} public class CurrentConnection{}
 namespace Views { public class ViewReceiverFiles : System.Windows.Controls.UserControl{} namespace Terminal { public class TerminalControl : System.Windows.Controls.UserControl{} } namespace Controls { public class RoundPanel : System.Windows.Controls.Panel{} } }
}
