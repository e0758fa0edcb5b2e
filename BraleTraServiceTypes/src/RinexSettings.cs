/*
 * Holds serializable options for a RINEX conversion step: a command line, a converter name and
 * three compression flags. The constructor sets non-empty defaults, and copying goes through
 * CopySettingProperties.
 */
using System.Runtime.Serialization;

using LocalResources;

namespace BraleTra.ServiceTypes
{
	[DataContract]
	public class RinexSettings : EditedSettings
	{
	    #region Properties
        [DataMember]
		private string _commandLine;
		public string CommandLine
		{
			get { return _commandLine; }
			set { _commandLine = value; }
		}

		[DataMember]
		private string _convertor;
		public string Convertor
		{
			get { return _convertor; }
			set { _convertor = value; }
		}

		[DataMember]
		private bool _isHatanaka;
		public bool IsHatanaka
		{
			get { return _isHatanaka; }
			set { _isHatanaka = value; }
		}

		[DataMember]
		private bool _isHatanakaCompress;
		public bool IsHatanakaCompress
		{
			get { return _isHatanakaCompress; }
			set { _isHatanakaCompress = value; }
		}

		[DataMember]
		private bool _zCompr;
		public bool ZCompr
		{
			get { return _zCompr; }
			set { _zCompr = value; }
		}
        #endregion

        /// <summary>
        /// Constructor by default
        /// </summary>
        public RinexSettings()
        {
            // The argument string and converter name are fixed defaults, while the three flags
            // stay false until set.
            this._commandLine = "-W -E -Q -J";
            this._convertor = "TELNEREN2RNX";
        }

        /// <summary>
        /// Copying of RINEX converter settings
        /// </summary>
		public override EditedSettings CopySettings()
		{
			// The new instance already carries the constructor defaults before
			// CopySettingProperties is applied to it.
			return CopySettingProperties(new RinexSettings());
		}
    }
}
