namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// Values are explicit from 62722. A member inserted without a value takes the previous value
    /// plus one and collides with the next code.
    /// </summary>
    public enum EventCode
    {
        ConnectionTimeout = 62722,
        CasterTimeout = 62723,
        BaseStopped = 62724,
        RoverStopped = 62725,
        ReceiverConnected = 62726,
        ModemConnected = 62727,
        ModemError = 62728,
        ModemNotPaired = 62729
    }

    public interface IRcEvent
    {
        void SetEvent(string eventModuleName, EventCode code, string message);
    }
}
