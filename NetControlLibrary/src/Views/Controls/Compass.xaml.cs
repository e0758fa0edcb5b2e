using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using BraleTra.ServiceTypes;

namespace NetControlLibrary.Views.Controls
{
    /// <summary>
    /// Компас.
    /// </summary>
    public partial class Compass : UserControl
    {
        /// <summary>
        /// Last heading received; it is used to spot a wrap across 0/360 degrees.
        /// </summary>
        private double prevHeading;
        /// <summary>
        /// Net count of full turns crossed, so the rotation angle stays continuous instead of
        /// jumping by 360.
        /// </summary>
        private int headingK;
        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="Compass"/>.
        /// </summary>
        public Compass()
        {
            InitializeComponent();
            // One tick per degree, 360 in all.
            for (int i = 0; i < 360; i++)
            {
                var path = new System.Windows.Shapes.Path
                {
                    Width = 0.5,
                    Height = 8,
                    Fill = Brushes.Black,
                    Stroke = Brushes.Black,
                    Stretch = Stretch.Fill,
                    Data = Geometry.Parse("M0,0 L1,1"),
                };
                if (i % 5 == 0)
                {
                    path.Height = 14;
                }

                // This check must stay after the %5 one: every multiple of 10 is also a multiple
                // of 5, and the later assignment sets the longer tick.
                if (i % 10 == 0)
                {
                    path.Height = 20;
                }

                panel.Children.Add(path);
            }
        }

        private void UserControlDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // A null DataContext is ignored; any other value that is not an OrientationInfo makes the cast throw.
            if (e.NewValue == null)
            {
                return;
            }

            var orientationPacket = (OrientationInfo)e.NewValue;

            var delta = orientationPacket.Heading - prevHeading;

            // Нужно настроить AnimatedRotateTransform.Angle, чтобы было плавное вращение:
            // - дельта более 180 градусов => изменилась от почти нуля до почти 360 => должна уменьшиться от почти нуля до почти -360
            // - дельта меньше -180 градусов => изменилась от почти 360 до почти нуля => должна увеличиться от почти -360 до почти нуля
            if (delta > 180)
            {
                headingK--;
            }

            if (delta < -180)
            {
                headingK++;
            }

            prevHeading = orientationPacket.Heading;
            // Example: heading goes from 350 to 10, so delta is -340 and headingK goes from 0 to
            // 1. The angle becomes -(360+10) = -370, so the dial turns 20 degrees from -350
            // instead of 340 back. The sign is negated so the dial turns against the heading.
            var angle = -1 * (headingK * 360 + orientationPacket.Heading);

            // Делаем анимацию от старой AnimatedRotateTransform.Angle к новой, чтобы сгладить вращение
            var da = new DoubleAnimationUsingKeyFrames
            {
                Duration = TimeSpan.FromSeconds(0.5),
            };
            // With no From value, each animation starts from the current animated angle, so a new
            // heading during a running turn carries on from where the dial is.
            da.KeyFrames.Add(
                new LinearDoubleKeyFrame(
                    angle, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0.5))));
            Storyboard.SetTargetName(da, "AnimatedRotateTransform");
            Storyboard.SetTargetProperty(da, new PropertyPath(RotateTransform.AngleProperty));

            var storyboard = new Storyboard { Children = { da } };
            storyboard.Begin(this);
        }
    }
}
