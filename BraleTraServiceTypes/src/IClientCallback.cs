/*
 * Callback contract the hub invokes on a logged-in client to push receiver, modem, task, NTRIP,
 * caster, spectrum and connection state. One-way operations return to the hub at once, and an
 * exception in the client's handler is not reported back. The three request-reply operations keep
 * the hub's call waiting until the client's method returns. A handler that blocks in one of those
 * therefore stalls the hub's side of that call.
 */
using System;
using System.ServiceModel;
using BraleTra.ServiceTypes.Messages;
using BraleTra.ServiceTypes.Modem;
using BraleTra.ServiceTypes.Ntrip;

namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// What the hub calls on a logged-in client (the callback contract of IClientPoint). As the
    /// callback of IClientPoint its actions are http://tempuri.org/IClientPoint/&lt;operation&gt;.
    /// All but ConnectForceRead, ConnectionKey and RealTimeExited are one-way.
    /// </summary>
    [ServiceContract]
    public interface IClientCallback
    {
        /// <summary>
        /// Request-reply: the hub waits while the client hands the connection's bytes to its
        /// handlers.
        /// </summary>
        [OperationContract]
        void ConnectForceRead(UUID connection, byte[] data);

        [OperationContract]
        void ConnectionKey(UUID key);

        /// <summary>
        /// The client gets a batch of statuses per call, not one receiver at a time.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void ReceiverInfoUpdate(ReceiverStatusInfo[] infoList);

        [OperationContract(IsOneWay = true)]
        void ReceiverSatInfoUpdate(EpochInfo infoList);

        [OperationContract(IsOneWay = true)]
        void FileTaskInfoAdd(GroupTaskInfo fileTasks);

        [OperationContract(IsOneWay = true)]
        void FileTaskInfoUpdate(FileElement[] updatedInfo);

        [OperationContract(IsOneWay = true)]
        void SubTaskInfoAdd(SubTaskUpdate subTask);

        [OperationContract(IsOneWay = true)]
        void SubTaskInfoUpdate(SubTaskUpdate[] updatedInfo);

        [OperationContract(IsOneWay = true)]
        void ModemInfoUpdate(ModemStatusInfo[] infoList);

        [OperationContract(IsOneWay = true)]
        void ReceiverEventUpdate(ReceiverEventInfo[] events);

        [OperationContract(IsOneWay = true)]
        void ReceiverEpochData(EpochData[] epochDataList);

        [OperationContract(IsOneWay = true)]
        void RealTimeStatisticUpdate(string statistic, UUID connection);

        /// <summary>
        /// Request-reply, so the hub knows the client has marked the real-time session as ended
        /// before it goes on.
        /// </summary>
        [OperationContract]
        void RealTimeExited(UUID connection);

        [OperationContract(IsOneWay = true)]
        void RealTimeStatusUpdate(string status, int counter, UUID connectionUuid);

        [OperationContract(IsOneWay = true)]
        void ReceiverSpectrumUpdate(SpectrumUpdate[] spectrumUpdates);

        [OperationContract(IsOneWay = true)]
        void NtripClientStatusUpdate(NtripClientUpdate[] ntripClientUpdate);

        [OperationContract(IsOneWay = true)]
        void NtripClientsAdded(NtripClient[] ntripClients);

        [OperationContract(IsOneWay = true)]
        void CasterEventUpdate(CasterEventInfo[] events);

        /// <summary>
        /// One call carries a single connection's state, the message text and the time of the
        /// change.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void ConnectionsStatusUpdate(UUID uuid, ConnectionsState state, string message, DateTime time);

        [OperationContract(IsOneWay = true)]
        void ModemSpectrumUpdate(ModemSpectrumUpdate[] modemSpectrumUpdates);
    }
}
