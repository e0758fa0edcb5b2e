/*
 * Defines the factory that turns an accepted TcpClient into a handle for TcpListenerWrapper.
 * NtripClientHandleCreator builds NtripClientHandle, logs any construction failure and returns
 * null.
 */
namespace BraleTra.Core
{
    using System.Net.Sockets;

    using BraleTra.Core.Rc.Caster;
    

    public abstract class TcpClientHandleCreator
    {
        /// <summary>
        /// Called once per accepted connection; the listener then sends a greeting and starts
        /// reading on the result.
        /// </summary>
        public abstract TcpClientHandle FactoryMethod(TcpClient client);
    }

    public class NtripClientHandleCreator : TcpClientHandleCreator
    {
        public override TcpClientHandle FactoryMethod(TcpClient client)
        {
            NtripClientHandle item = null;
            try
            {
                item = new NtripClientHandle(client);
                var result = item;
                // Clearing the local keeps the finally block from disposing the handle being
                // returned.
                item = null;
                return result;
            }
            catch (System.Exception ex)
            {
                Log.Write(ex);
                return null;
            }
            finally
            {
                if (item != null)
                {
                    item.Dispose();
                }
            }
        }
    }
}
