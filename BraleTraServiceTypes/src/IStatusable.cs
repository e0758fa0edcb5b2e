/*
 * Declares SetMessage for an Exception or for text, SetStatus for text, and ClearStatuses with no
 * arguments.
 */
using System;

namespace BraleTra.ServiceTypes
{
    public interface IStatusable
    {
        void SetMessage(Exception ex);

        void SetMessage(string message);

        void SetStatus(string status);

        void ClearStatuses();
    }
}
