/*
 * Holds serializable connection settings for one FTP account (address, port, login, password,
 * transfer mode flags and connection count), with each property marked Db, and copies itself by
 * passing a new instance to the inherited CopySettingProperties.
 */
using System.Runtime.Serialization;

namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// FTP Account
    /// </summary>
	[DataContract]
	public class FtpAccount : EditedSettings
	{
	    #region Properties
        [DataMember]
		private UUID _uuid;
        [Db]
		public UUID Uuid
		{
			get { return _uuid; }
            set { _uuid = value; }
		}

        [DataMember]
		private string _name;
        [Db]
		public string Name
		{
			get { return _name; }
            set { _name = value; }
		}

        [DataMember]
		private string _address;
        [Db]
		public string Address
		{
			get { return _address; }
            set { _address = value; }
		}

        [DataMember]
		private string _port;
        /// <summary>
        /// The port is kept as a string, so no numeric range is checked here.
        /// </summary>
        [Db]
		public string Port
		{
			get { return _port; }
            set { _port = value; }
		}

        [DataMember]
		private string _login;
        [Db]
		public string Login
		{
			get { return _login; }
            set { _login = value; }
		}

        [DataMember]
		private string _password;
        [Db]
		public string Password
		{
			get { return _password; }
            set { _password = value; }
		}

        [DataMember]
		private bool _useActiveMode;
        [Db]
		public bool UseActiveMode
		{
			get { return _useActiveMode; }
			set { _useActiveMode = value; }
		}

        [DataMember]
		private bool _sslTls;
        [Db]
		public bool SslTls
		{
			get { return _sslTls; }
            set { _sslTls = value; }
		}

        /// <summary>
        /// A newly constructed account defaults to 4 connections; the setter accepts any int,
        /// including zero or negatives.
        /// </summary>
        [DataMember]
        private int _connectionCount=4;
        [Db]
        public int ConnectionCount
        {
            get { return _connectionCount; }
            set { _connectionCount = value; }
        }
        #endregion

        /// <summary>
        /// Makes a copy of FTP settings
        /// </summary>
        public override EditedSettings CopySettings()
        {
            // Starting from a new account means ConnectionCount is 4 before CopySettingProperties
            // is applied to it.
            return CopySettingProperties(new FtpAccount());
        }

        /// <summary>
        /// Getst a name of this FTP account
        /// </summary>
		public override string ToString()
		{
			// Returns the name field directly, so the result is null when no name has been set.
			return this._name;
		}
	}
}
