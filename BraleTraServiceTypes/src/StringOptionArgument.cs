using System.Runtime.Serialization;

namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// Chain of characters containgin one or many arguments
    /// </summary>
	[DataContract]
	public class StringOptionArgument : EditedSettings
	{
        [DataMember]
		private string[] _values=new string[2];
		public string[] Values
		{
			get { return _values; }
			set { _values = value; }
		}

        [DataMember]
		private bool _isEnabled;
		public bool IsEnabled
		{
			get { return _isEnabled; }
			set { _isEnabled = value; }
		}

        /// <summary>
        /// Copies string option arguments
        /// </summary>
        public override EditedSettings CopySettings()
        {
            // A fresh two-slot array is set up before copying, so the copy does not start out
            // sharing the default array.
            return CopySettingProperties(new StringOptionArgument { Values = new string[2] });
        }
    }
}
