namespace SpectrumControls
{
    using System;
    using System.Windows.Controls;
    using AuxControls;
    using BraleTra.ServiceTypes;

    /// <summary>
    /// The radio spectrum of a receiver's modem, drawn by a SpectrumC1ChartControl: the current
    /// scan as its points arrive, with the highest and the mean level of each point over the scans
    /// once the scan's parameters are known; above it the scan's start, the date and a status.
    /// </summary>
    public partial class RadioSpectrumPlot : UserControl
    {
        private SmartCollection<SpectrumPoint> _points;
        private RadioParams _radioParams;

        public RadioSpectrumPlot()
        {
            InitializeComponent();
            chart.ShowAGC(false);
        }

        public DateTime StartDate
        {
            set { startDate.Text = value.ToString(); }
        }

        /// <summary>
        /// Plots the scan's points; the frequency axis is the last parameters given to InitDyn.
        /// </summary>
        public void Init(SmartCollection<SpectrumPoint> spectrumPoints)
        {
            _points = spectrumPoints;
            chart.InitRadio(_radioParams, _points);
        }

        public void InitDyn(RadioParams radioParams, SmartCollection<SpectrumPoint> maxSpectrum, SmartCollection<SpectrumPoint> meanSpectrum)
        {
            _radioParams = radioParams;
            chart.InitRadio(_radioParams, _points, maxSpectrum, meanSpectrum);
        }

        public void SetStatus(string message)
        {
            status.Text = message;
        }

        public void SetDate(DateTime dateTime)
        {
            date.Text = dateTime.ToString();
        }

        /// <summary>
        /// Scales the level axis to the levels shown.
        /// </summary>
        public void SetMaxY()
        {
            chart.SetMax();
        }

        /// <summary>
        /// Shows a spectrum loaded from a cache file.
        /// </summary>
        public void ShowPlots(ReceiverRadioSpectrum radioSpectrum)
        {
            var points = new SmartCollection<SpectrumPoint>();
            points.AddRange(radioSpectrum.Spectrums);
            Init(points);
            SetMaxY();
        }

        /// <summary>
        /// Saves the plot as name.png in a folder the user chooses; does nothing when nothing is
        /// shown or no folder is chosen.
        /// </summary>
        public void SavePlots(string name)
        {
            if (_points == null)
            {
                return;
            }
            var folder = UIUtilities.GetNewSaveFolderPath(Environment.SpecialFolder.MyPictures.ToString());
            if (String.IsNullOrEmpty(folder))
            {
                return;
            }
            chart.SavePlot(folder, name);
        }

        public void Clear()
        {
            _points = null;
            chart.ClearPlotter();
            startDate.Text = date.Text = status.Text = string.Empty;
        }
    }
}
