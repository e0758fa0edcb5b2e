/*
 * Connects a WPF client to a WCF service for task-status and NTRIP updates. Each subscribe method
 * first stores the subscriber in Data and then asks WcfClient to start the subscription. Later
 * server callbacks are passed to that stored subscriber or to Data. The task callbacks work only
 * after TaskStatuseSubscribe has set the subscriber.
 */
using System.Linq;
using BraleTra.ServiceTypes;
using BraleTra.ServiceTypes.Ntrip;
using NetClient;
using NetClient.Subscribers;

namespace NetHubControls
{
	public class HubClient : Client
	{
		public HubClient(System.Windows.Threading.Dispatcher dispatcher) : base(dispatcher)
		{
		}

		public override void TaskStatuseSubscribe(ITaskStatusSubscriber taskStatusesSubscriber)
		{
			// The subscriber is stored before the WCF call, so any callback that arrives during
			// the call already has a target.
			Data.TaskStatusSubscriber = taskStatusesSubscriber;
            WcfClient.TasksStatusSubscribe(0, default(System.DateTime), 0);
		}

		public override void FileTaskInfoAdd(GroupTaskInfo fileTasks)
		{
			// Relies on TaskStatuseSubscribe having set TaskStatusSubscriber. Otherwise this call
			// is on a null reference.
			Data.TaskStatusSubscriber.FileTaskInfoAdd(fileTasks);
		}

		public override void FileTaskInfoUpdate(FileElement[] updatedInfo)
		{
			Data.TaskStatusSubscriber.FileTaskInfoUpdate(updatedInfo);
		}

		public override void SubTaskInfoAdd(SubTaskUpdate subTask)
		{
			Data.TaskStatusSubscriber.SubTaskInfoAdd(subTask);
		}

		public override void SubTaskInfoUpdate(SubTaskUpdate[] updatedInfo)
		{
			Data.TaskStatusSubscriber.SubTaskInfoUpdate(updatedInfo);
		}

        public override void NtripClientSubscribe(INtripSubscriber ntripSubscriber)
        {
            Data.NtripSubcriber = ntripSubscriber;
            WcfClient.NtripClientSubscribe();
        }

		public override void NtripClientStatusUpdate(NtripClientUpdate[] ntripClientUpdate)
		{
			Data.NtripClientStatusUpdate(ntripClientUpdate);
		}

		public override void NtripClientsAdded(NtripClient[] ntripClients)
		{
			Data.NtripClientAdded(ntripClients);
		}

		public override void CasterEventUpdate(CasterEventInfo[] events)
		{
            // One batch is split by event code into three arrays, and any of them may be empty.
            // Events with any other code are dropped.
            Data.CasterEventUpdate(events.Where(e => e.Code == EventCode.NTR_RTCM_MSG_CORRUPTED).ToArray());
			Data.CasterGgaUpdate(events.Where(e => e.Code == EventCode.CASTER_CASTER_GGA_UPDATE).ToArray());
			Data.CasterGgaRemove(events.Where(e => e.Code == EventCode.CASTER_GGA_ERR).ToArray());
		}
	}
}
