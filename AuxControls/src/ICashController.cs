namespace AuxControls
{
    /// <summary>
    /// The actions of CashManipulatorControl on a view's cached files.
    /// </summary>
    public interface ICashController
    {
        void Delete();

        void DeleteAll();

        void SavePlots();

        void SaveToFile();

        void SaveAll();
    }
}
