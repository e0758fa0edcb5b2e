/*
 * Declares IRcEvent, whose only method takes a module name, an EventCode and a message.
 */
namespace BraleTra.ServiceTypes
{
    public interface IRcEvent
    {
        void SetEvent(string eventModuleName, EventCode code, string message);
    }
}
