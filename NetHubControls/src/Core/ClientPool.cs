using System;
#if !NET35 && !NETFX_CORE
using System.Collections.ObjectModel;
using System.Threading;
using System.Windows.Threading;
using NetControlLibrary;

namespace NetHubControls.Core
{
    class ClientPool
    {
        private readonly Dispatcher _dispatcher;
        public readonly ObservableCollection<NavigateHub> Collection = new ObservableCollection<NavigateHub>();
        private readonly System.Collections.Generic.List<NetClient.Client> _clients = new System.Collections.Generic.List<NetClient.Client>();

        public ClientPool(Dispatcher dispatcher)
        {
            _dispatcher = dispatcher;
            var accounts = 
                new System.Collections.Generic.List<ClientAccount>()
                {
                    new ClientAccount()
                    {
                        Endpoint = "localhost:8000",
                        Login = "ServiceClient",
                        Password = "<password>"
                    }
                };

            foreach (ClientAccount account in accounts)
            {
                ClientAccount account1 = account;
                ThreadPool.QueueUserWorkItem((c) =>
                {
                    try
                    {
                        var client = new HubClient(dispatcher);
                        lock (_clients)
                            _clients.Add(client);
                        // The hub's node, whose screens call the hub, appears once the login has
                        // completed (Login returns before); logging in again adds no second one.
                        EventHandler<EventArgs> logged = null;
                        logged = (s, e) =>
                        {
                            client.OnWcfClientLogged -= logged;
                            try
                            {
                                var nav = new NetControlLibrary.NavigateParams() { Client = client };
                                dispatcher.Invoke(() =>
                                {
                                    Collection.Add(new NavigateHub(nav, new NavigateReceivers(nav) { IsExpanded = true }) { IsExpanded = true });
                                });
                            }
                            catch (Exception ex)
                            {
                                NetControlLibrary.Log.Write(ex);
                            }
                        };
                        client.OnWcfClientLogged += logged;
                        client.Login(account1.Endpoint, account1.Login, account1.Password);
                    }
                    catch (Exception e)
                    {
                        NetControlLibrary.Log.Write(e);
                    }
                });
            }
        }

        /// <summary>
        /// Stops the clients of the hubs.
        /// </summary>
        public void Stop()
        {
            lock (_clients)
                foreach (var client in _clients)
                    client.Stop();
        }

        private class ClientAccount
        {
            public string Login;
            public string Password;
            public string Endpoint;
        }
    }
}
#endif
