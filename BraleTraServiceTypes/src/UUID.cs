using System;
using System.Runtime.Serialization;

namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// Identifier of receivers, connections, accounts, files and subscriptions. Two instances are
    /// equal when they hold the same value, so a UUID that came over the wire finds its twin as a
    /// dictionary key, with == and in List.Contains. ToString gives the text that Parse reads back.
    /// </summary>
    [DataContract]
    public class UUID
    {
        [DataMember]
        private Guid _value;

        /// <summary>
        /// The empty identifier: "none" or "this hub".
        /// </summary>
        public static readonly UUID Zero = new UUID(Guid.Empty);

        /// <summary>
        /// A new, unique identifier.
        /// </summary>
        public UUID() : this(Guid.NewGuid())
        {
        }

        public UUID(string value) : this(new Guid(value))
        {
        }

        public UUID(UUID uuid) : this(uuid._value)
        {
        }

        private UUID(Guid value)
        {
            _value = value;
        }

        public static UUID Random()
        {
            return new UUID();
        }

        public static UUID Parse(string value)
        {
            return new UUID(value);
        }

        public override bool Equals(object obj)
        {
            var other = obj as UUID;
            return !ReferenceEquals(other, null) && other._value == _value;
        }

        public override int GetHashCode()
        {
            return _value.GetHashCode();
        }

        public static bool operator ==(UUID left, UUID right)
        {
            return ReferenceEquals(left, null) ? ReferenceEquals(right, null) : left.Equals(right);
        }

        public static bool operator !=(UUID left, UUID right)
        {
            return !(left == right);
        }

        public override string ToString()
        {
            return _value.ToString();
        }
    }
}
