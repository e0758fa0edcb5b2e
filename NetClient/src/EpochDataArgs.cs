/*
 * Carries an array of EpochData values as event arguments for handlers.
 */
using BraleTra.ServiceTypes.Messages;
using System;

namespace NetClient
{
    public class EpochDataArgs : EventArgs
    {
        public EpochData[] Epoches { get; set; }
    }
}
