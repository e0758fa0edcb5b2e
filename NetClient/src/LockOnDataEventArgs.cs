/*
 * Event data that pairs a UUID with a raw byte payload.
 */
using System;
using BraleTra.ServiceTypes;

namespace NetClient
{
    public class LockOnDataEventArgs : EventArgs
    {
        public UUID uuid;
        public byte[] Data;
    }
}
