namespace AuxControls
{
    /// <summary>
    /// Moves through the spectrum files of a folder, oldest first, and has its owner show the
    /// file it moves to.
    /// </summary>
    public class SpectrumsNavigation : INavigatable
    {
        private readonly IFileLoader _owner;
        private readonly FileEnumerator _files;

        /// <summary>
        /// Starts at the newest file.
        /// </summary>
        public SpectrumsNavigation(IFileLoader owner, string folder)
        {
            _owner = owner;
            _files = new FileEnumerator(folder);
            if (_files.Count() > 0)
                _files.Last();
        }

        /// <summary>
        /// Starts at the file of that number (from 0), or at the last one when there are fewer.
        /// </summary>
        public SpectrumsNavigation(IFileLoader owner, string folder, int number)
        {
            _owner = owner;
            _files = new FileEnumerator(folder);
            if (_files.Count() > 0)
                _files.Navigate(number);
        }

        public int Count()
        {
            return _files.Count();
        }

        public int CurrentNumber()
        {
            return _files.CurrentNumber();
        }

        /// <summary>
        /// The path of the current file, or null when the folder has none.
        /// </summary>
        public string CurrentPath()
        {
            return _files.Count() > 0 ? _files.Current() : null;
        }

        public void LoadCurrent()
        {
            var path = CurrentPath();
            if (path != null)
                _owner.LoadFromFile(path);
        }

        public void LoadFirst()
        {
            if (_files.Count() == 0)
                return;
            _files.First();
            LoadCurrent();
        }

        public void LoadPrevious()
        {
            if (_files.IsFirst())
                return;
            _files.Previous();
            LoadCurrent();
        }

        public void LoadNext()
        {
            if (_files.IsLast())
                return;
            _files.Next();
            LoadCurrent();
        }

        public void LoadLast()
        {
            if (_files.Count() == 0)
                return;
            _files.Last();
            LoadCurrent();
        }

        public bool IsFirst()
        {
            return _files.IsFirst();
        }

        public bool IsLast()
        {
            return _files.IsLast();
        }
    }
}
