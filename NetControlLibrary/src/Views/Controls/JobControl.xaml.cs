/*
 * Edits a ScheduleJob held in DataContext. The output path and period setters write through to the
 * job when one is present, and the output path is also remembered in Config as the last folder.
 * Choosing a period option other than Other replaces the numeric period with the one derived by
 * ScheduleJob. Init must run first: it sets the job and syncs the period choice from it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BraleTra.ServiceTypes;

namespace NetControlLibrary.Views.Controls
{
    /// <summary>
    /// Interaction logic for JobControl.xaml
    /// </summary>
    public partial class JobControl : UserControl, INotifyPropertyChanged
    {
        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        public bool BrowseAvailable { get; private set; }

        private readonly List<string> _periods = new List<string>();

        /// <summary>
        /// Every value of the OutputMessages enum, in declaration order.
        /// </summary>
        public Array AvailableMessages
        {
            get { return Enum.GetValues(typeof(OutputMessages)); }
        }

        /// <summary>
        /// Returns a fresh array each time; entries follow the Periods enum order because the
        /// constructor fills them in that order.
        /// </summary>
        public string[] AvailablePeriods
        {
            get { return _periods.ToArray(); }
        }

        public string OutputPath
        {
            get
            {
                var scheduleJob = DataContext as ScheduleJob;
                return scheduleJob == null ? null : scheduleJob.Path;
            }
            // LastRtFolder is updated even without a job, so the next Browse dialog opens at this
            // path.
            set
            {
                var scheduleJob = DataContext as ScheduleJob;
                if (scheduleJob != null)
                {
                    scheduleJob.Path = value;
                }
                Config.Instance.LastRtFolder = value;
                RaisePropertyChanged("OutputPath");
            }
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

        private int _period;
        public int Period
        {
            get { return _period; }
            // The field is updated before the write-through, so Period still holds the value when
            // DataContext is not a ScheduleJob.
            set { _period = value;
                var scheduleJob = DataContext as ScheduleJob;
                if (scheduleJob != null)
                {
                    scheduleJob.Period = value;
                }
                RaisePropertyChanged("Period");
            }
        }

        private Periods _periodWpfWrap;
        public Periods PeriodWpfWrap
        {
            get { return _periodWpfWrap; }
            set
            {
                _periodWpfWrap = value;
                // Other leaves Period unchanged; every other choice replaces it with the derived
                // period.
                if (_periodWpfWrap != Periods.Other)
                {
                    Period = ScheduleJob.PeriodFromPeriodWrap(_periodWpfWrap);
                }

                RaisePropertyChanged("PeriodWpfWrap");
            }
        }

        /// <summary>
        /// Period labels are collected before InitializeComponent. Any exception is shown in a
        /// message box instead of propagating, which can leave the control partly built.
        /// </summary>
        public JobControl()
        {
            try
            {
                foreach (Periods period in Enum.GetValues(typeof(Periods)))
                {
                    _periods.Add(EnumExtender.GetLocalizedDescription(period));
                }

                BrowseAvailable = NetControlLibrary.Core.Controller.IsLocalGui;
                InitializeComponent();
            }
            catch (Exception ex)
            {
                AuxControls.UIUtilities.ShowErrorMessageBox(ex.Message);
            }


        }

        /// <summary>
        /// DataContext is set first so that PeriodWpfWrap, and through it Period, writes into this
        /// job. OutputPath is raised because its getter reads the new DataContext.
        /// </summary>
        public void Init(ScheduleJob job)
        {
            DataContext = job;
            PeriodWpfWrap = job.PeriodEnum;
            RaisePropertyChanged("OutputPath");
        }

        private void BrowseClick(object sender, RoutedEventArgs e)
        {
            var dialog = new System.Windows.Forms.FolderBrowserDialog { SelectedPath = Config.Instance.LastRtFolder };

            // Cancelling leaves both the path and LastRtFolder unchanged.
            if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            OutputPath = dialog.SelectedPath;
        }

        /// <summary>
        /// Unlimited only when the text exactly matches 0.ToString(); "00" or " 0" count as
        /// limited.
        /// </summary>
        private void CountChanged(object sender, TextChangedEventArgs e)
        {
            var textBox = sender as TextBox;
            if (textBox != null)
            {
                IsUnlimited = (textBox.Text == 0.ToString());
            }
        }
    }
}
