/*
 * Bindable settings for a log file about to be started: name, port, recording intervals and
 * elevation masks for ports a and b. Each setter stores the value and raises PropertyChanged, even
 * when the value is unchanged. Port defaults to 'a'.
 */
using System.ComponentModel;

namespace NetControlLibrary.Views.Controls
{
	public class CurrentLogFile : INotifyPropertyChanged
	{
		#region INotifyPropertyChanged
		public event PropertyChangedEventHandler PropertyChanged;
		protected void raisePropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion

		/// <summary>
		/// The list of selectable ports; a new array is built on each read.
		/// </summary>
		public char[] Ports { get { return new[] { 'a', 'b' }; } }

		#region Default value
		private double _recIntervalA;
		public double RecIntervalA
		{
			get
			{
				return _recIntervalA;
			}
			set
			{
				this._recIntervalA = value;
				raisePropertyChanged("RecIntervalA");
			}
		}

	    private double _recIntervalB;
		public double RecIntervalB
		{
			get
			{
				return _recIntervalB;
			}
			set
			{
				this._recIntervalB = value;
				raisePropertyChanged("RecIntervalB");
			}
		}

		private string _name;
		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
				raisePropertyChanged("Name");
			}
		}

		private int _elevationMaskA;

		public int ElevationMaskA
		{
			get
			{
				return _elevationMaskA;
			}
			set
			{
				_elevationMaskA = value;
				raisePropertyChanged("ElevationMaskA");
			}
		}

		private int _elevationMaskB;
		public int ElevationMaskB
		{
			get
			{
				return _elevationMaskB;
			}
			set
			{
				_elevationMaskB = value;
				raisePropertyChanged("ElevationMaskB");
			}
		}

		private char _port;
		public char Port
		{
			get { return _port; }
			set
			{
				_port = value;
				raisePropertyChanged("Port");
			}
		}

		public CurrentLogFile()
		{
			// Set through the property, which raises PropertyChanged, but no one can have
			// subscribed yet.
			Port = 'a';
		}
		
		#endregion

	}
}
