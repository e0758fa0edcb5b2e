// Stand-in for the vendor library C1.WPF: the positions that C1ProgressBar's indeterminate
// animation runs between, worked out from the bar's width whenever it changes.
using System.ComponentModel;

namespace C1.WPF
{
    public class C1ProgressBarTemplateSettings : INotifyPropertyChanged
    {
        private double _containerStart, _containerEnd, _wellPosition, _endPosition;

        internal C1ProgressBarTemplateSettings(C1ProgressBar bar)
        {
            bar.SizeChanged += (s, e) =>
            {
                double width = e.NewSize.Width;
                Set(ref _containerStart, -width / 10, "ContainerAnimationStartPosition");
                Set(ref _containerEnd, width / 10, "ContainerAnimationEndPosition");
                Set(ref _wellPosition, width / 3, "EllipseAnimationWellPosition");
                Set(ref _endPosition, width * 2 / 3, "EllipseAnimationEndPosition");
            };
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public double ContainerAnimationStartPosition { get { return _containerStart; } }

        public double ContainerAnimationEndPosition { get { return _containerEnd; } }

        public double EllipseAnimationWellPosition { get { return _wellPosition; } }

        public double EllipseAnimationEndPosition { get { return _endPosition; } }

        private void Set(ref double field, double value, string name)
        {
            if (field == value)
                return;
            field = value;
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }
    }
}
