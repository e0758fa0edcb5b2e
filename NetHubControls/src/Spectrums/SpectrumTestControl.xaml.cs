/*
 * Holds the settings for a series of spectrum tests: a fixed list of nineteen intervals in
 * minutes, the selected interval, the test count and an unlimited flag. Setting TestCount also
 * sets IsUnlimited, so a count of zero means no limit. Each setter raises PropertyChanged under
 * its own property name, so bound views follow every change.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace NetHubControls.Spectrums
{
	/// <summary>
	/// Логика взаимодействия для SpectrumTestControl.xaml
	/// </summary>
	public partial class SpectrumTestControl : UserControl
	{
		public SpectrumTestControl()
		{
			InitializeComponent();
		}
	}

	public class SpectrumTestSettings : INotifyPropertyChanged
	{
		/// <summary>
		/// Values are minutes and Labels are their display text; for example, 90 shows as "1.5
		/// Hour" and 1440 as "1 Day".
		/// </summary>
		private readonly TestInterval[] _availableInterval = {
												new TestInterval { Value = 1, Label = "1 min"},
												new TestInterval { Value = 3, Label = "3 min"},
												new TestInterval { Value = 5, Label = "5 min"},
												new TestInterval { Value = 10, Label = "10 min"},
												new TestInterval { Value = 15, Label = "15 min"},
												new TestInterval { Value = 20, Label = "20 min"},
												new TestInterval { Value = 30, Label = "30 min"},
												new TestInterval { Value = 60, Label = "1 Hour"},
												new TestInterval { Value = 90, Label = "1.5 Hour"},
												new TestInterval { Value = 120, Label = "2 Hour"},
												new TestInterval { Value = 180, Label = "3 Hour"},
												new TestInterval { Value = 300, Label = "5 Hour"},
												new TestInterval { Value = 600, Label = "10 Hour"},
												new TestInterval { Value = 720, Label = "12 Hour"},
												new TestInterval { Value = 840, Label = "14 Hour"},
												new TestInterval { Value = 960, Label = "16 Hour"},
												new TestInterval { Value = 1080, Label = "18 Hour"},
												new TestInterval { Value = 1200, Label = "20 Hour"},
												new TestInterval { Value = 1440, Label = "1 Day"},
         							};

		private int _testCount;

		/// <summary>
		/// Возможные варианты для выбора интервала
		/// </summary>
		public TestInterval[] AvailableInterval
		{
			get { return _availableInterval; }
		}

		/// <summary>
		/// Количество тестов
		/// </summary>
		public int TestCount
		{
			get { return _testCount; }
			set
			{
				_testCount = value;
				RaisePropertyChanged("TestCount");
				// Derived after TestCount's own notice: 0 gives true, and any other value,
				// negatives included, gives false.
				IsUnlimited = _testCount == 0;
			}
		}

		private TestInterval _interval;
		/// <summary>
		/// Выбранный интервал
		/// </summary>
		public TestInterval Interval
		{
			get { return _interval; }
			set
			{
				_interval = value;
				RaisePropertyChanged("Interval");
			}
		}

		public override string ToString()
		{
			// Returns the selected interval's label, which is "15 min" right after construction.
			return Interval.Label;
		}

		private bool _isUnlimited;
		public bool IsUnlimited
		{
			get { return _isUnlimited; }
			set
			{
				_isUnlimited = value;
				RaisePropertyChanged("IsUnlimited");
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;
		protected void RaisePropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}


		public SpectrumTestSettings()
		{
			// Defaults to ten tests and to index 4 of the list, which is the 15-minute entry;
			// TestCount's setter leaves IsUnlimited false.
			TestCount = 10;
			Interval = AvailableInterval[4];
		}
	}

	public class TestInterval
	{
		/// <summary>
		/// Интервал времени между тестами, мин.
		/// </summary>
		public int Value { get; set; }

		public string Label { get; set; }
	}
}
