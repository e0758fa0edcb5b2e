namespace SpectrumControls
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using BraleTra.ServiceTypes;

    /// <summary>
    /// The chart of one band's spectrum (Tag = the band's name): level against frequency in MHz,
    /// with the AGC minimum, the band's mid frequency and the harmonics as lines that can be shown
    /// or hidden, and an optional filter that takes the mean, maximum or minimum of every
    /// "resolution" points.
    /// </summary>
    public class SpectrumC1ChartControl : FrameworkElement
    {
        private const double Margin = 40;
        private readonly List<DoubleOption> _harmonics = new List<DoubleOption>();
        private SpectrumData _data;
        private int _nAver;
        private bool _showAgc = true;
        private bool _showHarm = true;
        private bool _showMid = true;
        private SpectrumMode _filterMode = SpectrumMode.Live;
        private int _resolution = 1;
        private double _minY, _maxY;

        public void Init(SpectrumData spectrumData, int nAver)
        {
            if (_data != null)
                _data.SpectrumPoints.CollectionChanged -= PointsChanged;
            _data = spectrumData;
            _nAver = nAver;
            if (_data != null)
                _data.SpectrumPoints.CollectionChanged += PointsChanged;
            InvalidateVisual();
        }

        /// <summary>
        /// Scales the level axis to the levels shown.
        /// </summary>
        public void SetMax()
        {
            var levels = Points().SelectMany(p => _showAgc ? new[] { p.Spec, p.AgsMin } : new[] { p.Spec }).ToList();
            _minY = levels.Count == 0 ? 0 : Math.Floor(levels.Min());
            _maxY = levels.Count == 0 ? 0 : Math.Ceiling(levels.Max());
            InvalidateVisual();
        }

        /// <summary>
        /// Run once a spectrum is complete: scales the axis to it.
        /// </summary>
        public void PostProcess()
        {
            SetMax();
        }

        public void ShowAGC(bool visibility)
        {
            _showAgc = visibility;
            InvalidateVisual();
        }

        public void ShowHarm(bool visibility)
        {
            _showHarm = visibility;
            InvalidateVisual();
        }

        public void ShowMid(bool visibility)
        {
            _showMid = visibility;
            InvalidateVisual();
        }

        public void ClearPlotter()
        {
            Init(null, 0);
        }

        public void AddHarmonic(DoubleOption harmonic)
        {
            _harmonics.Add(harmonic);
            InvalidateVisual();
        }

        public void ApplyFilter(SpectrumMode mode, int resolution)
        {
            _filterMode = mode;
            _resolution = Math.Max(1, resolution);
            InvalidateVisual();
        }

        public void ClearFilters()
        {
            ApplyFilter(SpectrumMode.Live, 1);
        }

        /// <summary>
        /// Saves the chart as folder\name.png.
        /// </summary>
        public void SavePlot(string folder, string name)
        {
            var width = ActualWidth > 0 ? ActualWidth : 800;
            var height = ActualHeight > 0 ? ActualHeight : 500;
            var visual = new DrawingVisual();
            using (var dc = visual.RenderOpen())
            {
                dc.DrawRectangle(Brushes.White, null, new Rect(0, 0, width, height));
                Draw(dc, new Size(width, height));
            }
            var bitmap = new RenderTargetBitmap((int)width, (int)height, 96, 96, PixelFormats.Pbgra32);
            bitmap.Render(visual);
            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmap));
            using (var file = File.Create(Path.Combine(folder, name + ".png")))
                encoder.Save(file);
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            Draw(drawingContext, RenderSize);
        }

        private void PointsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Dispatcher.BeginInvoke(new Action(InvalidateVisual));
        }

        // The points shown: every point, or one per "resolution" points through the filter.
        private List<SpectrumPoint> Points()
        {
            var points = _data == null ? new List<SpectrumPoint>() : _data.SpectrumPoints.ToList();
            if (_filterMode == SpectrumMode.Live || _resolution <= 1)
                return points;
            Func<IEnumerable<double>, double> aggregate = _filterMode == SpectrumMode.max ? Enumerable.Max
                : _filterMode == SpectrumMode.min ? (Func<IEnumerable<double>, double>)Enumerable.Min : Enumerable.Average;
            return Enumerable.Range(0, (points.Count + _resolution - 1) / _resolution)
                .Select(i => points.Skip(i * _resolution).Take(_resolution).ToList())
                .Select(w => new SpectrumPoint { Number = w[0].Number, Spec = aggregate(w.Select(p => p.Spec)), AgsMin = aggregate(w.Select(p => p.AgsMin)) })
                .ToList();
        }

        private void Draw(DrawingContext dc, Size size)
        {
            var plot = new Rect(Margin, 10, Math.Max(1, size.Width - Margin - 10), Math.Max(1, size.Height - Margin - 10));
            var axis = new Pen(Brushes.Gray, 1);
            dc.DrawRectangle(null, axis, plot);
            var points = Points();
            if (_data == null || points.Count == 0)
                return;
            double minX = Frequency(points.Min(p => p.Number)), maxX = Frequency(points.Max(p => p.Number));
            if (minX > maxX)
            {
                var swap = minX;
                minX = maxX;
                maxX = swap;
            }
            double minY = _minY, maxY = _maxY;
            if (maxY <= minY)
            {
                minY = Math.Floor(points.Min(p => p.Spec));
                maxY = Math.Max(minY + 1, Math.Ceiling(points.Max(p => p.Spec)));
            }
            Func<double, double> x = f => plot.Left + (maxX > minX ? (f - minX) / (maxX - minX) : 0.5) * plot.Width;
            Func<double, double> y = v => plot.Bottom - (Math.Max(minY, Math.Min(maxY, v)) - minY) / (maxY - minY) * plot.Height;
            dc.PushClip(new RectangleGeometry(plot));
            if (_showAgc)
                DrawLine(dc, points.Select(p => new Point(x(Frequency(p.Number)), y(p.AgsMin))), Brushes.Orange);
            DrawLine(dc, points.Select(p => new Point(x(Frequency(p.Number)), y(p.Spec))), Brushes.Blue);
            if (_showMid && _data.MidFreq > 0)
                dc.DrawLine(new Pen(Brushes.Green, 1), new Point(x(_data.MidFreq), plot.Top), new Point(x(_data.MidFreq), plot.Bottom));
            if (_showHarm)
            {
                foreach (var harmonic in _harmonics.Where(h => h.Checked))
                    dc.DrawLine(new Pen(Brushes.Red, 1) { DashStyle = DashStyles.Dash }, new Point(x(harmonic.Value), plot.Top), new Point(x(harmonic.Value), plot.Bottom));
            }
            dc.Pop();
            DrawText(dc, maxY.ToString(CultureInfo.CurrentCulture), new Point(2, plot.Top));
            DrawText(dc, minY.ToString(CultureInfo.CurrentCulture), new Point(2, plot.Bottom - 12));
            DrawText(dc, minX.ToString("0.##", CultureInfo.CurrentCulture), new Point(plot.Left, plot.Bottom + 4));
            DrawText(dc, maxX.ToString("0.##", CultureInfo.CurrentCulture) + " MHz", new Point(plot.Right - 70, plot.Bottom + 4));
            DrawText(dc, string.Format(CultureInfo.CurrentCulture, "{0}  n_aver {1}", _data.Title, _nAver), new Point(plot.Left + 4, plot.Top + 2));
        }

        private double Frequency(int number)
        {
            return _data.MinFreq + number * _data.FreqStep;
        }

        private static void DrawLine(DrawingContext dc, IEnumerable<Point> points, Brush brush)
        {
            var list = points.ToList();
            var figure = new PathFigure(list[0], list.Skip(1).Select(p => (PathSegment)new LineSegment(p, true)), false);
            dc.DrawGeometry(null, new Pen(brush, 1), new PathGeometry(new[] { figure }));
        }

        private static void DrawText(DrawingContext dc, string text, Point at)
        {
            dc.DrawText(new FormattedText(text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Segoe UI"), 10, Brushes.Black), at);
        }
    }
}
