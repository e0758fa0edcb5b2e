namespace AuxControls
{
    /// <summary>
    /// A list that NavigationControl moves through: first, previous, next, last.
    /// </summary>
    public interface INavigatable
    {
        void LoadFirst();

        void LoadPrevious();

        void LoadNext();

        void LoadLast();

        /// <summary>
        /// The index of the current entry from 0, or -1 when there is none.
        /// </summary>
        int CurrentNumber();

        bool IsFirst();

        bool IsLast();
    }
}
