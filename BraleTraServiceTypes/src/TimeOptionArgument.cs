/*
 * Holds a date-time value with enabled and use-date flags as serializable settings, copied through
 * CopySettingProperties.
 */
using System;
using System.Runtime.Serialization;

namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// Time option argument
    /// </summary>
	[DataContract]
	public class TimeOptionArgument : EditedSettings
	{
        /// <summary>
        /// Defaults to the local time at construction, so each new instance starts with a different
        /// value.
        /// </summary>
        [DataMember]
		private DateTime _value=DateTime.Now;
		public DateTime Value
		{
			get { return _value; }
			set { _value = value; }
		}

        [DataMember]
		private bool _isEnabled;
		public bool IsEnabled
		{
			get { return _isEnabled; }
			set { _isEnabled = value; }
		}

        [DataMember]
		private bool _useDate;
		public bool UseDate
		{
			get { return _useDate; }
			set { _useDate = value; }
		}

        /// <summary>
        /// Copies time option argument
        /// </summary>
        public override EditedSettings CopySettings()
        {
            // The fresh instance carries its own construction time until CopySettingProperties is
            // applied to it.
            return CopySettingProperties(new TimeOptionArgument());
        }
    }
}
