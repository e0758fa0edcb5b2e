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
    /// "resolution" points. It also draws a modem's radio spectrum (InitRadio), which has no band.
    /// </summary>
    public class SpectrumC1ChartControl : FrameworkElement
    {
        private const double Margin = 40;
        private static readonly Brush[] LineBrushes = { Brushes.Red, Brushes.Green };
        private readonly List<DoubleOption> _harmonics = new List<DoubleOption>();
        private readonly List<SmartCollection<SpectrumPoint>> _lines = new List<SmartCollection<SpectrumPoint>>();
        private SpectrumData _data;
        private RadioParams _radioParams;
        private SmartCollection<SpectrumPoint> _points;
        private int _nAver;
        private bool _showAgc = true;
        private bool _showHarm = true;
        private bool _showMid = true;
        private SpectrumMode _filterMode = SpectrumMode.Live;
        private int _resolution = 1;
        private double _minY, _maxY;

        public void Init(SpectrumData spectrumData, int nAver)
        {
            _data = spectrumData;
            _radioParams = null;
            _nAver = nAver;
            Plot(_data == null ? null : _data.SpectrumPoints);
        }

        /// <summary>
        /// Plots a modem's radio spectrum: the scan's levels, then each further line (its highest
        /// and mean levels) in its own colour; point n lies at MinFreq + n * Step MHz, or at n
        /// while the parameters are not known.
        /// </summary>
        public void InitRadio(RadioParams radioParams, SmartCollection<SpectrumPoint> points, params SmartCollection<SpectrumPoint>[] lines)
        {
            _data = null;
            _radioParams = radioParams;
            _nAver = 0;
            Plot(points, lines);
        }

        private void Plot(SmartCollection<SpectrumPoint> points, params SmartCollection<SpectrumPoint>[] lines)
        {
            foreach (var old in _lines.Concat(new[] { _points }).Where(l => l != null))
                old.CollectionChanged -= PointsChanged;
            _points = points;
            _lines.Clear();
            _lines.AddRange(lines.Where(l => l != null));
            foreach (var line in _lines.Concat(new[] { _points }).Where(l => l != null))
                line.CollectionChanged += PointsChanged;
            InvalidateVisual();
        }

        /// <summary>
        /// Scales the level axis to the levels shown.
        /// </summary>
        public void SetMax()
        {
            var levels = Levels(Points());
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

        /// <summary>
        /// A harmonic of the same name added before (the view reads them anew on each load) is
        /// replaced, so the chart draws each harmonic as it is now.
        /// </summary>
        public void AddHarmonic(DoubleOption harmonic)
        {
            _harmonics.RemoveAll(h => h.Description == harmonic.Description);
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
            var points = _points == null ? new List<SpectrumPoint>() : _points.ToList();
            if (_filterMode == SpectrumMode.Live || _resolution <= 1)
                return points;
            Func<IEnumerable<double>, double> aggregate = _filterMode == SpectrumMode.max ? Enumerable.Max
                : _filterMode == SpectrumMode.min ? (Func<IEnumerable<double>, double>)Enumerable.Min : Enumerable.Average;
            return Enumerable.Range(0, (points.Count + _resolution - 1) / _resolution)
                .Select(i => points.Skip(i * _resolution).Take(_resolution).ToList())
                .Select(w => new SpectrumPoint { Number = w[0].Number, Spec = aggregate(w.Select(p => p.Spec)), AgsMin = aggregate(w.Select(p => p.AgsMin)) })
                .ToList();
        }

        // The levels the axis is scaled to: the points' (with the AGC minima when shown) and the
        // further lines'.
        private List<double> Levels(List<SpectrumPoint> points)
        {
            return points.SelectMany(p => _showAgc ? new[] { p.Spec, p.AgsMin } : new[] { p.Spec })
                .Concat(_lines.SelectMany(l => l.Select(p => p.Spec))).ToList();
        }

        private void Draw(DrawingContext dc, Size size)
        {
            var plot = new Rect(Margin, 10, Math.Max(1, size.Width - Margin - 10), Math.Max(1, size.Height - Margin - 10));
            var axis = new Pen(Brushes.Gray, 1);
            dc.DrawRectangle(null, axis, plot);
            var points = Points();
            if (points.Count == 0)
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
                var levels = Levels(points);
                minY = Math.Floor(levels.Min());
                maxY = Math.Max(minY + 1, Math.Ceiling(levels.Max()));
            }
            Func<double, double> x = f => plot.Left + (maxX > minX ? (f - minX) / (maxX - minX) : 0.5) * plot.Width;
            Func<double, double> y = v => plot.Bottom - (Math.Max(minY, Math.Min(maxY, v)) - minY) / (maxY - minY) * plot.Height;
            dc.PushClip(new RectangleGeometry(plot));
            if (_showAgc)
                DrawLine(dc, points.Select(p => new Point(x(Frequency(p.Number)), y(p.AgsMin))), Brushes.Orange);
            DrawLine(dc, points.Select(p => new Point(x(Frequency(p.Number)), y(p.Spec))), Brushes.Blue);
            for (var i = 0; i < _lines.Count; i++)
            {
                if (_lines[i].Count > 0)
                    DrawLine(dc, _lines[i].Select(p => new Point(x(Frequency(p.Number)), y(p.Spec))), LineBrushes[i % LineBrushes.Length]);
            }
            if (_showMid && _data != null && _data.MidFreq > 0)
                dc.DrawLine(new Pen(Brushes.Green, 1), new Point(x(_data.MidFreq), plot.Top), new Point(x(_data.MidFreq), plot.Bottom));
            if (_showHarm)
            {
                // A harmonic of frequency F is drawn at each multiple of F within the band.
                foreach (var harmonic in _harmonics.Where(h => h.Checked && h.Value > 0))
                {
                    for (var k = Math.Ceiling(minX / harmonic.Value); k * harmonic.Value <= maxX; k++)
                        dc.DrawLine(new Pen(Brushes.Red, 1) { DashStyle = DashStyles.Dash }, new Point(x(k * harmonic.Value), plot.Top), new Point(x(k * harmonic.Value), plot.Bottom));
                }
            }
            dc.Pop();
            DrawText(dc, maxY.ToString(CultureInfo.CurrentCulture), new Point(2, plot.Top));
            DrawText(dc, minY.ToString(CultureInfo.CurrentCulture), new Point(2, plot.Bottom - 12));
            DrawText(dc, minX.ToString("0.##", CultureInfo.CurrentCulture), new Point(plot.Left, plot.Bottom + 4));
            DrawText(dc, maxX.ToString("0.##", CultureInfo.CurrentCulture) + " MHz", new Point(plot.Right - 70, plot.Bottom + 4));
            if (_data != null)
                DrawText(dc, string.Format(CultureInfo.CurrentCulture, "{0}  n_aver {1}", _data.Title, _nAver), new Point(plot.Left + 4, plot.Top + 2));
        }

        private double Frequency(int number)
        {
            if (_radioParams != null)
                return _radioParams.MinFreq + number * _radioParams.Step;
            return _data == null ? number : _data.MinFreq + number * _data.FreqStep;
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
