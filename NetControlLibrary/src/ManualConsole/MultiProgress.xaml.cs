/*
 * Shares six progress animations among callers. RegisterProc takes a new id from a running
 * counter, marks the first idle animation (searching proc6 down to proc1) as in progress and maps
 * the id to it. UnRegisterProc looks the id up, sets that animation idle again and drops the
 * mapping.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using NetControlLibrary.Views.Controls;

namespace NetControlLibrary.ManualConsole
{
    /// <summary>
    /// Interaction logic for MultiProgress.xaml
    /// </summary>
    public partial class MultiProgress : UserControl
    {
        private int _counter = 1;

        private List<InProgressAnimation> list;

        private Dictionary<int, InProgressAnimation> register = new Dictionary<int, InProgressAnimation>();

        public MultiProgress()
        {
            InitializeComponent();
               // The list order decides which animation is handed out first: proc6 while it is
               // idle, and proc1 only when the other five are busy.
               list = new List<InProgressAnimation> { proc6, proc5, proc4, proc3, proc2, proc1 };
        }

        public int RegisterProc()
        {
            int i = _counter++;

            foreach (InProgressAnimation animation in list.Where(animation => !animation.IsProgress))
            {
                animation.IsProgress = true;
                register.Add(i,animation);
                return i;
            }

            // 0 means every animation is busy. The counter has still advanced, so that id is never
            // issued later.
            return 0;
        }

        public void UnRegisterProc(int id)
        {
            // Unknown ids, including the 0 returned on failure, are ignored.
            if (!register.Keys.Contains(id))
                return;
            register[id].IsProgress = false;
            register.Remove(id);
        }
    }
}
