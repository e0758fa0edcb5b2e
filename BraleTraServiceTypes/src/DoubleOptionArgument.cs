/*
 * Holds an on/off flag and a three-element array of doubles as serializable settings, and copies
 * itself through the inherited CopySettingProperties.
 */
using System;
using System.Runtime.Serialization;

namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// Double option argument
    /// </summary>
	[DataContract]
	public class DoubleOptionArgument : EditedSettings
	{
        [DataMember]
		private double[] _values=new double[3];
		public double[] Values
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
        /// Copies double option argument
        /// </summary>
        public override EditedSettings CopySettings()
        {
            // The new instance gets its own three-element array before it is handed to
            // CopySettingProperties, whose result is returned.
            return CopySettingProperties(new DoubleOptionArgument { Values = new double[3] });
        }
    }
}
