/*
 * Base for decorators that react to the wrapped control's property changes; call
 * SubcribeToValueChanged after ControlBase is set, and override OwnPropertyChanged.
 */
namespace NetControlLibrary.Parameters
{
    using System.ComponentModel;

    internal abstract class ValueEventControlBase : ControlBaseDecorator
    {
        public virtual void OwnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        public void SubcribeToValueChanged()
        {
            if (ControlBase != null)
                ControlBase.PropertyChanged += OwnPropertyChanged;
        }
    }
}
