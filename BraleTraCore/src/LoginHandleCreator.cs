/*
 * Creates a LoginHandle for each accepted TcpClient. If construction throws, it logs the exception
 * and returns null instead of propagating it.
 */
using System;
using System.Net.Sockets;
using BraleTra.Core.Channels;
using BraleTra.ServiceTypes;

namespace BraleTra.Core
{
    /// <summary>
    /// LoginHandleCreator
    /// </summary>
    public class LoginHandleCreator : TcpClientHandleCreator
    {
        #region Functions

        /// <summary>
        /// Factory method
        /// </summary>
        /// <param name="client">TcpClient</param>
        /// <returns>LoginHandle</returns>
        public override TcpClientHandle FactoryMethod(TcpClient client) {
            LoginHandle login = null;
            try {
                login = new LoginHandle(client);
                // The local is cleared before returning, so the finally block disposes a handle
                // only when a step before this point failed, never the one handed to the caller.
                var result = login;
                login = null;
                return result;
            }
            catch (Exception ex) {
                BraleTra.Core.Log.Write(ex);
                return null;
            }
            finally {
                if (login != null)
                    login.Dispose();
            }
        }

        #endregion
    }
}
