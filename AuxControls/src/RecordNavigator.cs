using System;
using System.ComponentModel;

namespace AuxControls
{
    /// <summary>
    /// Pages through a number of records, PageSize at a time; pages count from 1. It is the
    /// DataContext of RecordNavigatorControl, whose slider and page text bind to it.
    /// </summary>
    public class RecordNavigator : INotifyPropertyChanged
    {
        private int _recordCount;
        private int _currentPage = 1;
        private int _pageSize = 100;

        public event PropertyChangedEventHandler PropertyChanged;

        public int PageSize
        {
            get { return _pageSize; }
            set
            {
                _pageSize = Math.Max(1, value);
                CurrentPage = _currentPage;
            }
        }

        public int PageCount
        {
            get { return Math.Max(1, (_recordCount + _pageSize - 1) / _pageSize); }
        }

        /// <summary>
        /// The page shown; a value outside 1..PageCount is taken as the nearest page.
        /// </summary>
        public int CurrentPage
        {
            get { return _currentPage; }
            set
            {
                _currentPage = Math.Max(1, Math.Min(PageCount, value));
                OnPropertyChanged(null);
            }
        }

        /// <summary>
        /// The number of records before the current page.
        /// </summary>
        public int Offset
        {
            get { return (_currentPage - 1) * _pageSize; }
        }

        public bool FirstPage
        {
            get { return _currentPage == 1; }
        }

        public bool LastPage
        {
            get { return _currentPage == PageCount; }
        }

        public bool OnePage
        {
            get { return PageCount == 1; }
        }

        public bool HasPages
        {
            get { return _recordCount > 0; }
        }

        public void SetRecordCount(int recordCount)
        {
            _recordCount = Math.Max(0, recordCount);
            CurrentPage = _currentPage;
        }

        public void SetLastPage()
        {
            CurrentPage = PageCount;
        }

        public void Clear()
        {
            _recordCount = 0;
            CurrentPage = 1;
        }

        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
