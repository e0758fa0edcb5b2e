/*
 * Creates a MobileInHandle for each accepted TcpClient. Any construction failure is logged and
 * turned into a null result.
 */
using System;
using System.Net.Sockets;
using BraleTra.Core.Channels;

namespace BraleTra.Core
{
    public class MobileInHandleCreator : TcpClientHandleCreator
    {
        public override TcpClientHandle FactoryMethod(TcpClient client) {
            MobileInHandle result = null;
            try {
                result = new MobileInHandle(client);
                var obj = result;
                // Nulling the local stops the finally block from disposing the handle that is
                // being returned.
                result = null;
                return obj;
            }
            catch (Exception ex) {
                Log.Write(ex);
                return null;
            }
            finally {
                if (result != null)
                    result.Dispose();
            }
        }
    }
}
