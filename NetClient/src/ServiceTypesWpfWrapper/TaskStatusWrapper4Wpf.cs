/*
 * Wraps a TaskStatusInfo for WPF binding, with finished state, speed, remaining time and percent
 * progress derived from it. Each setter raises PropertyChanged. Update replaces the status and
 * recomputes the values in a fixed order, because GetSpeed reads IsFinished and GetElapsedTime
 * reads both Speed and IsFinished. The constructor does not set Progress or TaskState, so they
 * stay at their defaults until the first Update.
 */
using System;
using System.ComponentModel;
using BraleTra.ServiceTypes;
using LocalResources.Properties;

namespace NetClient.ServiceTypesWpfWrapper
{
	public class TaskStatusWrapper4Wpf : INotifyPropertyChanged
	{
		#region Implement INotifyPropertyChanged
		public event PropertyChangedEventHandler PropertyChanged;
		protected void raisePropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
		#endregion Implement INotifyPropertyChanged

		public TaskStatusWrapper4Wpf(TaskStatusInfo taskStatusInfo, long fileSize)
		{
			TaskStatusInfo = taskStatusInfo;
			FileSize = fileSize;
			IsFinished = GetFinishedState();
			Speed = GetSpeed();
			ElapsedTime = GetElapsedTime();
		}

		public void Update(TaskStatusInfo taskStatusInfo)
		{
			TaskStatusInfo = taskStatusInfo;
			TaskState = TaskStatusInfo.State;
			IsFinished = GetFinishedState();
			Speed = GetSpeed();
			ElapsedTime = GetElapsedTime();
			Progress = GetProgress();
		}

		private long GetProgress()
		{
			// Multiplies by 100 before dividing to keep integer precision: offset 250 of 1000
			// gives 25. A zero file size gives 0.
			return _fileSize == 0 ? 0 : 100L * TaskStatusInfo.Offset / _fileSize;
		}

		private TimeSpan GetElapsedTime()
		{
			// Despite the name, this holds the estimated remaining seconds: (1000−250)/50 gives 15
			// seconds. It is zero when finished or when the speed is 0.
			if (Speed == 0 || IsFinished)
				return new TimeSpan(0, 0, 0, 0);
			return new TimeSpan(0, 0, 0, (int)((_fileSize - TaskStatusInfo.Offset) / Speed));
		}

		private bool GetFinishedState()
		{
			// None and Faulted count as finished, along with Finished.
			return TaskStatusInfo.State == TaskStatus.Finished ||
				   TaskStatusInfo.State == TaskStatus.None ||
				   TaskStatusInfo.State == TaskStatus.Faulted;
		}

		private int GetSpeed()
		{
			// A finished task uses its own start and finish times; a running one is measured
			// against the current UTC time. For example, offset 6000 after 120 seconds gives a
			// speed of 50 per second, and zero seconds gives 0.
			double seconds = IsFinished
						? (TaskStatusInfo.FinishedTime - TaskStatusInfo.StartedTime).TotalSeconds
						: (DateTime.Now.ToUniversalTime() - TaskStatusInfo.StartedTime).TotalSeconds;
			return seconds == 0 ? 0 : (int)(TaskStatusInfo.Offset / seconds);
		}

		#region Wpf properties

		public TaskStatusInfo TaskStatusInfo
		{
			get { return _taskStatusInfo; }
			set
			{
				_taskStatusInfo = value;
				raisePropertyChanged("TaskStatusInfo");
			}
		}

		public long FileSize
		{
			get { return _fileSize; }
			private set
			{
				_fileSize = value;
				raisePropertyChanged("FileSize");
			}
		}

		public bool IsFinished
		{
			get { return _isFinished; }
			private set
			{
				_isFinished = value;
				raisePropertyChanged("IsFinished");
			}
		}

		public TimeSpan ElapsedTime
		{
			get { return _elapsedTime; }
			private set
			{
				_elapsedTime = value;
				raisePropertyChanged("ElapsedTime");
			}
		}

		public int Speed
		{
			get { return _speed; }
			private set
			{
				_speed = value;
				raisePropertyChanged("Speed");
			}
		}

		public long Progress
		{
			get { return _progress; }
			private set
			{
				_progress = value;
				raisePropertyChanged("Progress");
			}
		}

		public TaskStatus TaskState
		{
			get { return _state; }
			private set
			{
				_state = value;
				raisePropertyChanged("TaskState");
			}
		}

		/// <summary>
		/// Compares the task type with a localized resource string. IsFtp and IsOffset are worked
		/// out on each read and raise no change event of their own.
		/// </summary>
		public bool IsFtp
		{
			get { return _taskStatusInfo.Type == Resources.FtpUploading; }
		}

		public bool IsOffset
		{
			get { return _taskStatusInfo.Offset > 0; }
		}

		private TaskStatusInfo _taskStatusInfo;
		private long _fileSize;
		private TimeSpan _elapsedTime;
		private bool _isFinished;
		private int _speed;
		private long _progress;
		private TaskStatus _state;
		#endregion Wpf properties
	}
}
