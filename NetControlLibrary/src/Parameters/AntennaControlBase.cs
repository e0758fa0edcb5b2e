/*
 * Overrides IsChanged so that every assignment stores the value and raises a change notification
 * for IsChanged, even when the value is unchanged.
 */
namespace NetControlLibrary.Parameters
{
    internal class AntennaControlBase : ControlBase
    {
        #region Overrides of ControlBase

         public override bool IsChanged
         {
             get { return _isChanged; }
             set { _isChanged = value; RaisePropertyChanged("IsChanged");}
         }

        #endregion
    }
}
