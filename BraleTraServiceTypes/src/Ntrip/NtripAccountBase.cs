/*
 * Holds an NTRIP account's login, password and enabled flag. The private fields are the serialized
 * data-contract members, and the Db-marked properties only read and write them. Reflection-based
 * copying comes from the inherited EditedSettings.
 */
using System.Runtime.Serialization;

namespace BraleTra.ServiceTypes.Ntrip
{
    [DataContract]
    public class NtripAccountBase : EditedSettings
    {
        [DataMember]
        private string _login;

        [DataMember]
        private string _password;

        [DataMember]
        private bool _enabled;

        [Db]
        public string Login
        {
            get { return _login; }
            set { _login = value; }
        }

        [Db]
        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        [Db]
        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }
    }
}
