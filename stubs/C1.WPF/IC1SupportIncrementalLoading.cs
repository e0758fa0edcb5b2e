// Stand-in for the vendor library C1.WPF: an items source that loads more items on demand, as
// C1ListViewerPanel (C1.WPF) asks it to when the viewport runs past the loaded items.
using System;
using System.Windows.Threading;

namespace C1.WPF
{
    public interface IC1SupportIncrementalLoading
    {
        bool HasMoreItems { get; }

        IAsyncResult BeginLoadMoreItems(uint count, AsyncCallback callback, object state);

        void EndLoadMoreItems(IAsyncResult result, Dispatcher dispatcher);
    }
}
