/*
 * Holds one device's serializable state: a DeviceType symbol paired with a DeviceState, which
 * starts as unavailable rather than the enum's zero value, unknown.
 */
namespace BraleTra.ServiceTypes
{
    public enum DeviceState
    {
        unknown = 0,
        unavailable = 1,
        idle = 2,
        active = 3,
        busy = 4,
        mixed = 5
    }

    [System.Runtime.Serialization.DataContract]
    public class Device
    {
        /// <summary>
        /// The serializer writes the private fields, so renaming them changes the serialized member
        /// names.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        private DeviceState _state = DeviceState.unavailable;
        [System.Runtime.Serialization.DataMember]
        private DeviceType _symbol;

        public DeviceType symbol
        {
            get { return _symbol; }
            set { _symbol = value; }
        }

        public DeviceState state
        {
            get { return _state; }
            set { _state = value; }
        }

        /// <summary>
        /// Builds a new Device with the same symbol and state.
        /// </summary>
        public Device Copy()
        {
            return new Device {symbol = symbol, state = state};
        }
    }
}
