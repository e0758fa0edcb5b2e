using System.Linq;
using BraleTra.ServiceTypes;
using LocalResources.Properties;

namespace BraleTra.Core.Users
{
    /// <summary>
    /// The hub's users. Beside them the hub knows its service account, with which its own
    /// programs log in.
    /// </summary>
    public class UserManager
    {
        public const string ServiceLogin = "ServiceClient";
        public const string ServicePassword = "<password>";

        public static UserManager Instance { get; private set; }

        static UserManager()
        {
            Instance = new UserManager();
        }

        private readonly Store<UserInfo> _users = new Store<UserInfo>(user => user.uuid, Resources.UserAccountNotFoundError, "Users");

        private UserManager()
        {
        }

        /// <summary>
        /// Takes the users anew from the hub's database.
        /// </summary>
        public void Load()
        {
            _users.Load();
        }

        /// <summary>
        /// The user with this login and password, or null.
        /// </summary>
        public UserInfo CheckLogin(string login, string password)
        {
            if (login == ServiceLogin && password == ServicePassword)
                return new UserInfo { uuid = UUID.Zero, Login = ServiceLogin, Enabled = true, Access = UserAccess.Admin };
            return _users.List().FirstOrDefault(user => user.Enabled && user.Login == login && user.Password == password);
        }

        public UserInfo[] GetList()
        {
            return _users.List();
        }

        public void Add(UserInfo user)
        {
            CheckUnique(user);
            _users.Add(user);
        }

        public void Edit(UserInfo user)
        {
            CheckUnique(user);
            _users.Edit(user);
        }

        public void Delete(UUID uuid)
        {
            _users.Delete(uuid);
        }

        private void CheckUnique(UserInfo user)
        {
            if (user.Login == ServiceLogin || _users.Any(u => u.Login == user.Login && u.uuid != user.uuid))
                throw new ClientPointException(Resources.NotUniqueUserAccountError);
        }
    }
}
