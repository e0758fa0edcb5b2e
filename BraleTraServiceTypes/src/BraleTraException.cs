/*
 * A serializable exception type whose three constructors pass the message, any inner exception, or
 * serialized data straight to Exception.
 */
using System;
using System.Runtime.Serialization;

namespace BraleTra.ServiceTypes
{
    [Serializable]
    public class BraleTraException : Exception
    {
        public BraleTraException(string message, Exception innerException) : base(message, innerException)
        {
        }

        public BraleTraException(string message) : base(message)
        {
        }

        /// <summary>
        /// Serializers call this constructor when restoring the exception from SerializationInfo.
        /// </summary>
        protected BraleTraException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
