/*
 * Bindable panel for starting, continuing and stopping receiver log files on ports a and b. It
 * holds a CurrentLogFile with the new file's settings. Commands go through LogFilesUtilities with
 * the navigation client and receiver id. Stop and start requests go to the parent
 * ViewReceiverFiles, which calls back StartFile or ContinueFile. Remote queries run on the thread
 * pool, and their results are applied through the Dispatcher.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using AuxControls;
using BraleTra.ServiceTypes;

namespace NetControlLibrary.Views.Controls
{
	public partial class CurrentFile : INotifyPropertyChanged
	{
		#region INotifyPropertyChanged
		public event PropertyChangedEventHandler PropertyChanged;
		protected void RaisePropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion

		#region ViewModel
		private string _fileA = "";
		public string FileA
		{
			get
			{
				return _fileA;
			}
			set
			{
				_fileA = value;
				RaisePropertyChanged("FileA");
			}
		}

		private string _fileB = "";
		public string FileB
		{
			get
			{
				return _fileB;
			}
			set
			{
				_fileB = value;
				RaisePropertyChanged("FileB");
			}
		}

		private string _statusInfo = "";
		public string StatusInfo
		{
			get
			{
				return _statusInfo;
			}
			set
			{
				_statusInfo = value;
				RaisePropertyChanged("StatusInfo");
			}
		}

		private bool _portEnabled = true;
		public bool PortEnabled
		{
			get
			{
				return _portEnabled;
			}
			set 
			{
				_portEnabled = value;
				RaisePropertyChanged("PortEnabled");
			}
		}

		public string AntennaString
		{
			get
			{
				return _antennaString;
			}
			set
			{
				_antennaString = value;
				RaisePropertyChanged("AntennaString");
			}
		}

		public bool AntennaEvents
		{
			get
			{
				// Reads and writes the shared config directly and raises no change notification.
				return Config.Instance.AntennaFreeEvents;
			}
			set
			{
				Config.Instance.AntennaFreeEvents = value;
			}
		}

		public CurrentLogFile NewFile { get; set; }

		#endregion

		private readonly NavigateParams _nav;
		private readonly ViewReceiverFiles _parentControl;

		private string _antennaString;

		public CurrentFile(NavigateParams nav, ViewReceiverFiles viewReceiverFiles)
		{
			_nav = nav;
			_parentControl = viewReceiverFiles;
			// NewFile exists before InitializeComponent so that XAML bindings to it resolve.
			NewFile = new CurrentLogFile ();
			InitializeComponent();
			// A new file defaults to port b when file A is already recording, otherwise to port a.
			if (ReceiverStatusInfo != null)
				NewFile.Port = !String.IsNullOrEmpty(ReceiverStatusInfo.StatusInfo.FileA) ? 'b' : 'a';
		}

		
		private void UserControlLoaded(object sender, RoutedEventArgs e)
		{
			StatusInfo = "";
			// The site configuration is loaded off the UI thread; on failure the error is logged
			// and AntennaString keeps its old value.
			System.Threading.ThreadPool.QueueUserWorkItem(a =>
			{
				try
				{

					AntennaString = _nav.Client.RcSiteConfigurationLoad(_nav.ReceiverInfo.Uuid).AntennaString;
				}
				catch (Exception ex)
				{
					Log.Write(ex);
				}
			});
		}

		public NetClient.ClientDataReceiver ReceiverStatusInfo
		{
			get
			{
				return _nav.ReceiverInfo;
			}
		}

		private void StopFileAButtonClick(object sender, RoutedEventArgs e)
		{
			_parentControl.StopFile('a');

		}

		private void StopFileBButtonClick(object sender, RoutedEventArgs e)
		{
			_parentControl.StopFile('b');
		}

		private void StartNewFileButtonClick(object sender, RoutedEventArgs e)
		{
			FileAction result = GetFileAction();

			// None means no file name was given, so nothing is sent.
			if (result == FileAction.None)
				return;

			_parentControl.StartNewFile(result);

		}

		/// <summary>
		/// if no file name is given return none
		/// if file not exist return stop
		/// if file exist return in box what to do
		/// </summary>
		private FileAction GetFileAction()
		{
			if (String.IsNullOrEmpty(NewFile.Name))
			{
				return FileAction.None;
			}

			// A missing file yields Stop, so the parent starts a new file without asking.
			if (!LogFilesUtilities.FileExists(_nav.Client, NewFile.Name, _nav.ReceiverInfo.Uuid))
			{
				return FileAction.Stop;
			}

			// An existing file opens a modal dialog, and the user's choice there is returned.
			var messagebox = new NetMessageBox(NewFile.Name);
			messagebox.ShowDialog();

			return messagebox.FileAppendResult;
		}

		public void StartFile()
		{
			// Any port other than 'a' is treated as port B.
			if (NewFile.Port == 'a')
			{
				// The interval is stored as a double and sent as a float.
				LogFilesUtilities.StartFileACommand(_nav.Client, _nav.ReceiverInfo.Uuid, NewFile.Name, NewFile.ElevationMaskA, (float)NewFile.RecIntervalA);
			}
			else
			{
				LogFilesUtilities.StartFileBCommand(_nav.Client, _nav.ReceiverInfo.Uuid, NewFile.Name, NewFile.ElevationMaskB, (float)NewFile.RecIntervalB);

			}
		}

		public void ContinueFile()
		{
			if (NewFile.Port == 'a')
			{
				LogFilesUtilities.ContinueFileACommand(_nav.Client, _nav.ReceiverInfo.Uuid, NewFile.Name, (float)NewFile.RecIntervalA);
			}
			else
			{
				LogFilesUtilities.ContinueFileBCommand(_nav.Client, _nav.ReceiverInfo.Uuid, NewFile.Name, (float)NewFile.RecIntervalB);
			}
		}

		public void GetFilesParams()
		{
			System.Threading.ThreadPool.QueueUserWorkItem(a =>
			{
				try
				{
					// Both queries run on a worker thread; index 0 is used for port A and 1 for
					// port B, so each array needs at least two entries.
					int[] elms = LogFilesUtilities.GetLogElevationMasks(_nav.Client, _nav.ReceiverInfo.Uuid);
					double[] periods = LogFilesUtilities.GetLogPeriods(_nav.Client, _nav.ReceiverInfo.Uuid);
					// NewFile is bound to the UI, so its setters run on the dispatcher thread.
					Dispatcher.Invoke(new Action(() =>
					{
						NewFile.ElevationMaskA = elms[0];
						NewFile.ElevationMaskB = elms[1];
						NewFile.RecIntervalA = periods[0];
						NewFile.RecIntervalB = periods[1];
					}));
				}
				catch (Exception e)
				{
					// Failures, including arrays that are too short, are only logged, and the
					// previous values remain.
					Log.Write(e);
				}
			});
		}
	}
}
