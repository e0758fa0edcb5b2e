namespace NetControlLibrary.Parameters.SingleConrols {
    /// <summary>
    /// An implementation of <see cref="ControlBase"/> that is specially designed and raising
    /// PropertyChaned-event with every time <see cref="OutControlBase.Value"/> is put in.
    /// </summary>
    public class OutControlBase : ControlBase {
        
        #region Member Properties

        /// <summary>
        /// Gets and sets values for this class overriding <see cref="ControlBase.Value"/>. Event PropertyChanged gets raised with every time a value is put in.
        /// </summary>
        public override string Value {
            get { return _value; }
            set {
                _value = value;
                IsChanged = true;
                // Every assignment raises "Value", even when the value is the same. PortOutput
                // reparses the port's message list on each raise.
                RaisePropertyChanged("Value");
            }
        }

        #endregion

    }
}
