namespace NetControlLibrary {
    public interface ISelectable {
        /// <summary>
        /// Called when the SetupControl that hosts the implementer is closed.
        /// </summary>
        void Unselect();
    }
}
