/*
 * Defines a progress bar on top of RangeBase that shows either a determinate state or an animated
 * indeterminate state, picked by the IsIndeterminate property. Setting up the control creates a
 * template-settings object, and any change to it rebuilds the indeterminate storyboard and
 * restarts or stops it. Applying a template picks the visual state, looks up five Border and five
 * Ellipse parts plus the ellipse grid by name, then builds the storyboard. The storyboard moves
 * the grid across the control while each ellipse and border slides in a staggered wave. Changes to
 * IsIndeterminate start or stop that storyboard and switch between the two visual states.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Animation;
using C1.Util.Licensing;
using System.Globalization;
using System.Windows.Shapes;

namespace C1.WPF
{
	/// <summary>
	/// The two TemplateVisualState attributes declare Determinate and Indeterminate in the
	/// CommonStates group, and ChangeVisualStateCommon moves the control between exactly these two
	/// names, so a custom template should define both.
	/// </summary>
	[LicenseProvider]
	[TemplateVisualState(Name="Determinate", GroupName="CommonStates")]
	[TemplateVisualState(Name="Indeterminate", GroupName="CommonStates")]
	public class C1ProgressBar : RangeBase
	{

		/// <summary>
		/// Identifies the IsIndeterminate dependency property.
		/// </summary>
		public static readonly DependencyProperty IsIndeterminateProperty =
			DependencyProperty.Register(
				"IsIndeterminate",
				typeof(bool),
				typeof(C1ProgressBar),
				new PropertyMetadata(OnIsIndeterminatePropertyChanged));
	

		/// <summary>
		/// Identifies the CornerRadius dependency property.
		/// </summary>
		public static readonly DependencyProperty CornerRadiusProperty =
			DependencyProperty.Register(
				"CornerRadius",
				typeof(CornerRadius),
				typeof(C1ProgressBar),
				null);


		/// <summary>
		/// Identifies the IndeterminateForeground dependency property.
		/// </summary>
		public static readonly DependencyProperty IndeterminateForegroundProperty =
			DependencyProperty.Register(
				"IndeterminateForeground",
				typeof(Brush),
				typeof(C1ProgressBar),
				null);
		
		/// <summary>
		/// Created once in SetCustomDefaultValues with this control as its owner; its positions are
		/// read each time the indeterminate storyboard is rebuilt.
		/// </summary>
		private C1ProgressBarTemplateSettings _templateSettings;
		/// <summary>
		/// Template parts B1 to B5 and E1 to E5 become animation targets; each is null when the
		/// template has no part of that name or the part has a different type, because the lookup
		/// uses an as-cast.
		/// </summary>
		private Border _elementB1;
		private Border _elementB2;
		private Border _elementB3;
		private Border _elementB4;
		private Border _elementB5;
		private Ellipse _elementE1;
		private Ellipse _elementE2;
		private Ellipse _elementE3;
		private Ellipse _elementE4;
		private Ellipse _elementE5;
		/// <summary>
		/// Replaced with a new instance on every rebuild; stays null until
		/// CreateIndeterminateStoryboard has run at least once.
		/// </summary>
		private System.Windows.Media.Animation.Storyboard _indeterminateStoryboard;
		private Grid _elementEllipseGrid;
		/// <summary>
		/// Set to true in OnApplyTemplate right after the base template is applied.
		/// </summary>
		internal bool _isLoaded;

		/// <summary>
		/// Runs from the constructor, so TemplateSettings is already non-null before any template
		/// is applied or bound to it.
		/// </summary>
		private void SetCustomDefaultValues()
		{
			LicenseHelper.License(typeof(C1ProgressBar), this);
			_templateSettings = new C1ProgressBarTemplateSettings(this);
			// The keyframe values are copied out of the settings as plain doubles when the
			// storyboard is built, so a settings change needs a full rebuild followed by an update
			// to restart or stop the new storyboard.
			_templateSettings.PropertyChanged += delegate
				{
					CreateIndeterminateStoryboard();
					UpdateIndeterminateStoryboard();
				};
		}

		/// <summary>
		/// Must run after base.OnApplyTemplate, because GetTemplateChild only finds parts of a
		/// template that has already been applied.
		/// </summary>
		private void OnAfterApplyTemplate()
		{

			// Each lookup uses an as-cast, so a missing or wrongly typed part leaves its field
			// null and no exception is thrown here.
			_elementEllipseGrid = (GetTemplateChild("EllipseGrid")) as Grid;
			_elementB1 = (GetTemplateChild("B1")) as Border;
			_elementB2 = (GetTemplateChild("B2")) as Border;
			_elementB3 = (GetTemplateChild("B3")) as Border;
			_elementB4 = (GetTemplateChild("B4")) as Border;
			_elementB5 = (GetTemplateChild("B5")) as Border;
			_elementE1 = (GetTemplateChild("E1")) as Ellipse;
			_elementE2 = (GetTemplateChild("E2")) as Ellipse;
			_elementE3 = (GetTemplateChild("E3")) as Ellipse;
			_elementE4 = (GetTemplateChild("E4")) as Ellipse;
			_elementE5 = (GetTemplateChild("E5")) as Ellipse;
			// The template parts are fetched first so that the rebuilt storyboard targets the
			// elements of the current template and not those of an earlier one.
			CreateIndeterminateStoryboard();
			UpdateIndeterminateStoryboard();
		}

		/// <summary>
		/// Gets the templateSettings property that is given to each ControlTemplate.
		/// </summary>
		public C1ProgressBarTemplateSettings TemplateSettings
		{
			get
			{
				// Exposed so that the control template can bind to the computed animation
				// positions.
				return _templateSettings;
			}
		}

		

		/// <summary>
		/// Only refreshes the storyboard; the visual state switch is done separately by the static
		/// change callback afterwards.
		/// </summary>
		private void OnIsIndeterminateChanged(bool oldValue)
		{
			UpdateIndeterminateStoryboard();
		}

		private void UpdateIndeterminateStoryboard()
		{
			// The storyboard is null until the first rebuild runs, so the animation starts either
			// after the template is applied or after a template setting changes, and only when
			// IsIndeterminate is true. When IsIndeterminate becomes false, a running animation is
			// stopped.
			if (_indeterminateStoryboard != null && IsIndeterminate)
			{
				// Passing true makes the storyboard controllable, which the later Stop(this) call
				// needs in order to take effect; Begin starts it again from time zero.
				_indeterminateStoryboard.Begin(this, true);
			}
			else if (_indeterminateStoryboard != null)
			{
				// Stopping the clocks removes the animated TranslateTransform values, so the parts
				// go back to their base positions in the determinate state.
				_indeterminateStoryboard.Stop(this);
			}
		}


		/// <summary>
		/// Builds eleven child animations that all start together; the staggering comes only from
		/// their keyframe times. With RepeatBehavior Forever the cycle length is the longest child,
		/// the 3.917 second container move, so the ellipses and borders finish at 3.667 seconds and
		/// hold their end positions until the cycle restarts.
		/// </summary>
		private void CreateIndeterminateStoryboard()
		{
			_indeterminateStoryboard = new Storyboard();
			_indeterminateStoryboard.RepeatBehavior = RepeatBehavior.Forever;

			// A plain DoubleAnimation with no easing, so the grid moves at a constant speed from
			// the start position to the end position over the whole 3.917 second cycle.
			DoubleAnimation _containerTranslateXAnimation = new DoubleAnimation();
			_containerTranslateXAnimation.Duration = TimeSpan.FromSeconds(3.917);
			_containerTranslateXAnimation.To = TemplateSettings.ContainerAnimationEndPosition;
			_containerTranslateXAnimation.From = TemplateSettings.ContainerAnimationStartPosition;
			// The path needs the target element's RenderTransform to be a TranslateTransform;
			// every animation in this storyboard uses the same path on its own target.
			Storyboard.SetTargetProperty(_containerTranslateXAnimation, new PropertyPath("(UIElement.RenderTransform).(TranslateTransform.X)"));
			Storyboard.SetTarget(_containerTranslateXAnimation, _elementEllipseGrid);

			DoubleAnimationUsingKeyFrames _ellipseTranslateXAnimation = new DoubleAnimationUsingKeyFrames();
			_ellipseTranslateXAnimation.KeyFrames = new DoubleKeyFrameCollection();
			_ellipseTranslateXAnimation.KeyFrames.Add(new LinearDoubleKeyFrame(){Value = 0});
			// KeySpline (0.4, 0, 0.6, 1) eases in and out, so the ellipse starts slowly, speeds up
			// and slows down as it reaches the well position at one second.
			_ellipseTranslateXAnimation.KeyFrames.Add(new SplineDoubleKeyFrame(){Value = TemplateSettings.EllipseAnimationWellPosition, KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromSeconds(1)), KeySpline = new KeySpline(0.4, 0, 0.6, 1)});
			// Holds at the well position from one to two seconds, then the next spline frame eases
			// it to the end position by three seconds.
			_ellipseTranslateXAnimation.KeyFrames.Add(new LinearDoubleKeyFrame(){Value = TemplateSettings.EllipseAnimationWellPosition, KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromSeconds(2))});
			_ellipseTranslateXAnimation.KeyFrames.Add(new SplineDoubleKeyFrame(){Value = TemplateSettings.EllipseAnimationEndPosition, KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromSeconds(3)), KeySpline = new KeySpline(0.4, 0, 0.6, 1)});
			Storyboard.SetTargetProperty(_ellipseTranslateXAnimation, new PropertyPath("(UIElement.RenderTransform).(TranslateTransform.X)"));
			Storyboard.SetTarget(_ellipseTranslateXAnimation, _elementE1);

			DoubleAnimationUsingKeyFrames _ellipseLine2TranslateXAnimation = new DoubleAnimationUsingKeyFrames();
			_ellipseLine2TranslateXAnimation.KeyFrames = new DoubleKeyFrameCollection();
			_ellipseLine2TranslateXAnimation.KeyFrames.Add(new LinearDoubleKeyFrame(){Value = 0});
			// Holding at zero until 0.167 seconds delays this ellipse. Each following ellipse is
			// delayed another 0.167 or so, giving start delays of 0, 0.167, 0.333, 0.5 and 0.667
			// seconds for E1 to E5.
			_ellipseLine2TranslateXAnimation.KeyFrames.Add(new LinearDoubleKeyFrame(){Value = 0, KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0.167))});
			_ellipseLine2TranslateXAnimation.KeyFrames.Add(new SplineDoubleKeyFrame(){Value = TemplateSettings.EllipseAnimationWellPosition, KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromSeconds(1.167)), KeySpline = new KeySpline(0.4, 0, 0.6, 1)});
			_ellipseLine2TranslateXAnimation.KeyFrames.Add(new LinearDoubleKeyFrame(){Value = TemplateSettings.EllipseAnimationWellPosition, KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromSeconds(2.167))});
			_ellipseLine2TranslateXAnimation.KeyFrames.Add(new SplineDoubleKeyFrame(){Value = TemplateSettings.EllipseAnimationEndPosition, KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromSeconds(3.167)), KeySpline = new KeySpline(0.4, 0, 0.6, 1)});
			Storyboard.SetTargetProperty(_ellipseLine2TranslateXAnimation, new PropertyPath("(UIElement.RenderTransform).(TranslateTransform.X)"));
			Storyboard.SetTarget(_ellipseLine2TranslateXAnimation, _elementE2);

			DoubleAnimationUsingKeyFrames _ellipseLine3TranslateXAnimation = new DoubleAnimationUsingKeyFrames();
			_ellipseLine3TranslateXAnimation.KeyFrames = new DoubleKeyFrameCollection();
			_ellipseLine3TranslateXAnimation.KeyFrames.Add(new LinearDoubleKeyFrame(){Value = 0});
			// For example, E3 waits until 0.333, reaches the well at 1.333, holds until 2.333 and
			// reaches the end at 3.333 seconds, the same one-second steps as E1 shifted by 0.333.
			_ellipseLine3TranslateXAnimation.KeyFrames.Add(new LinearDoubleKeyFrame(){Value = 0, KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0.333))});
			_ellipseLine3TranslateXAnimation.KeyFrames.Add(new SplineDoubleKeyFrame(){Value = TemplateSettings.EllipseAnimationWellPosition, KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromSeconds(1.333)), KeySpline = new KeySpline(0.4, 0, 0.6, 1)});
			_ellipseLine3TranslateXAnimation.KeyFrames.Add(new LinearDoubleKeyFrame(){Value = TemplateSettings.EllipseAnimationWellPosition, KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromSeconds(2.333))});
			_ellipseLine3TranslateXAnimation.KeyFrames.Add(new SplineDoubleKeyFrame(){Value = TemplateSettings.EllipseAnimationEndPosition, KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromSeconds(3.333)), KeySpline = new KeySpline(0.4, 0, 0.6, 1)});
			Storyboard.SetTargetProperty(_ellipseLine3TranslateXAnimation, new PropertyPath("(UIElement.RenderTransform).(TranslateTransform.X)"));
			Storyboard.SetTarget(_ellipseLine3TranslateXAnimation, _elementE3);

			DoubleAnimationUsingKeyFrames _ellipseLine4TranslateXAnimation = new DoubleAnimationUsingKeyFrames();
			_ellipseLine4TranslateXAnimation.KeyFrames = new DoubleKeyFrameCollection();
			_ellipseLine4TranslateXAnimation.KeyFrames.Add(new LinearDoubleKeyFrame(){Value = 0});
			_ellipseLine4TranslateXAnimation.KeyFrames.Add(new LinearDoubleKeyFrame(){Value = 0, KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0.5))});
			_ellipseLine4TranslateXAnimation.KeyFrames.Add(new SplineDoubleKeyFrame(){Value = TemplateSettings.EllipseAnimationWellPosition, KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromSeconds(1.5)), KeySpline = new KeySpline(0.4, 0, 0.6, 1)});
			_ellipseLine4TranslateXAnimation.KeyFrames.Add(new LinearDoubleKeyFrame(){Value = TemplateSettings.EllipseAnimationWellPosition, KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromSeconds(2.5))});
			_ellipseLine4TranslateXAnimation.KeyFrames.Add(new SplineDoubleKeyFrame(){Value = TemplateSettings.EllipseAnimationEndPosition, KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromSeconds(3.5)), KeySpline = new KeySpline(0.4, 0, 0.6, 1)});
			Storyboard.SetTargetProperty(_ellipseLine4TranslateXAnimation, new PropertyPath("(UIElement.RenderTransform).(TranslateTransform.X)"));
			Storyboard.SetTarget(_ellipseLine4TranslateXAnimation, _elementE4);

			DoubleAnimationUsingKeyFrames _ellipseLine5TranslateXAnimation = new DoubleAnimationUsingKeyFrames();
			_ellipseLine5TranslateXAnimation.KeyFrames = new DoubleKeyFrameCollection();
			_ellipseLine5TranslateXAnimation.KeyFrames.Add(new LinearDoubleKeyFrame(){Value = 0});
			_ellipseLine5TranslateXAnimation.KeyFrames.Add(new LinearDoubleKeyFrame(){Value = 0, KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0.667))});
			_ellipseLine5TranslateXAnimation.KeyFrames.Add(new SplineDoubleKeyFrame(){Value = TemplateSettings.EllipseAnimationWellPosition, KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromSeconds(1.667)), KeySpline = new KeySpline(0.4, 0, 0.6, 1)});
			_ellipseLine5TranslateXAnimation.KeyFrames.Add(new LinearDoubleKeyFrame(){Value = TemplateSettings.EllipseAnimationWellPosition, KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromSeconds(2.667))});
			_ellipseLine5TranslateXAnimation.KeyFrames.Add(new SplineDoubleKeyFrame(){Value = TemplateSettings.EllipseAnimationEndPosition, KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromSeconds(3.667)), KeySpline = new KeySpline(0.4, 0, 0.6, 1)});
			Storyboard.SetTargetProperty(_ellipseLine5TranslateXAnimation, new PropertyPath("(UIElement.RenderTransform).(TranslateTransform.X)"));
			Storyboard.SetTarget(_ellipseLine5TranslateXAnimation, _elementE5);

			DoubleAnimationUsingKeyFrames _border1Line1TranslateXAnimation = new DoubleAnimationUsingKeyFrames();
			_border1Line1TranslateXAnimation.KeyFrames = new DoubleKeyFrameCollection();
			// Borders use fixed offsets instead of template settings: each starts 50 units to the
			// left, slides linearly to zero, holds, then moves linearly to 100.
			_border1Line1TranslateXAnimation.KeyFrames.Add(new LinearDoubleKeyFrame(){Value = -50});
			// For B1 the slide-in takes 0.5 seconds. It then holds at zero from 0.5 to 2 seconds
			// and reaches 100 at 3 seconds.
			_border1Line1TranslateXAnimation.KeyFrames.Add(new LinearDoubleKeyFrame(){Value = 0, KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0.5))});
			_border1Line1TranslateXAnimation.KeyFrames.Add(new LinearDoubleKeyFrame(){Value = 0, KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromSeconds(2))});
			_border1Line1TranslateXAnimation.KeyFrames.Add(new LinearDoubleKeyFrame(){Value = 100, KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromSeconds(3))});
			Storyboard.SetTargetProperty(_border1Line1TranslateXAnimation, new PropertyPath("(UIElement.RenderTransform).(TranslateTransform.X)"));
			Storyboard.SetTarget(_border1Line1TranslateXAnimation, _elementB1);

			DoubleAnimationUsingKeyFrames _border1Line2TranslateXAnimation = new DoubleAnimationUsingKeyFrames();
			_border1Line2TranslateXAnimation.KeyFrames = new DoubleKeyFrameCollection();
			_border1Line2TranslateXAnimation.KeyFrames.Add(new LinearDoubleKeyFrame(){Value = -50});
			// Each later border shifts all three times by about 0.167 seconds, so B2 arrives at
			// 0.667, holds until 2.167 and reaches 100 at 3.167, matching the delay of E2.
			_border1Line2TranslateXAnimation.KeyFrames.Add(new LinearDoubleKeyFrame(){Value = 0, KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0.667))});
			_border1Line2TranslateXAnimation.KeyFrames.Add(new LinearDoubleKeyFrame(){Value = 0, KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromSeconds(2.167))});
			_border1Line2TranslateXAnimation.KeyFrames.Add(new LinearDoubleKeyFrame(){Value = 100, KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromSeconds(3.167))});
			Storyboard.SetTargetProperty(_border1Line2TranslateXAnimation, new PropertyPath("(UIElement.RenderTransform).(TranslateTransform.X)"));
			Storyboard.SetTarget(_border1Line2TranslateXAnimation, _elementB2);

			DoubleAnimationUsingKeyFrames _border1Line3TranslateXAnimation = new DoubleAnimationUsingKeyFrames();
			_border1Line3TranslateXAnimation.KeyFrames = new DoubleKeyFrameCollection();
			_border1Line3TranslateXAnimation.KeyFrames.Add(new LinearDoubleKeyFrame(){Value = -50});
			_border1Line3TranslateXAnimation.KeyFrames.Add(new LinearDoubleKeyFrame(){Value = 0, KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0.833))});
			_border1Line3TranslateXAnimation.KeyFrames.Add(new LinearDoubleKeyFrame(){Value = 0, KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromSeconds(2.333))});
			_border1Line3TranslateXAnimation.KeyFrames.Add(new LinearDoubleKeyFrame(){Value = 100, KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromSeconds(3.333))});
			Storyboard.SetTargetProperty(_border1Line3TranslateXAnimation, new PropertyPath("(UIElement.RenderTransform).(TranslateTransform.X)"));
			Storyboard.SetTarget(_border1Line3TranslateXAnimation, _elementB3);

			DoubleAnimationUsingKeyFrames _border1Line4TranslateXAnimation = new DoubleAnimationUsingKeyFrames();
			_border1Line4TranslateXAnimation.KeyFrames = new DoubleKeyFrameCollection();
			_border1Line4TranslateXAnimation.KeyFrames.Add(new LinearDoubleKeyFrame(){Value = -50});
			_border1Line4TranslateXAnimation.KeyFrames.Add(new LinearDoubleKeyFrame(){Value = 0, KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromSeconds(1))});
			_border1Line4TranslateXAnimation.KeyFrames.Add(new LinearDoubleKeyFrame(){Value = 0, KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromSeconds(2.5))});
			_border1Line4TranslateXAnimation.KeyFrames.Add(new LinearDoubleKeyFrame(){Value = 100, KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromSeconds(3.5))});
			Storyboard.SetTargetProperty(_border1Line4TranslateXAnimation, new PropertyPath("(UIElement.RenderTransform).(TranslateTransform.X)"));
			Storyboard.SetTarget(_border1Line4TranslateXAnimation, _elementB4);

			DoubleAnimationUsingKeyFrames _border1Line5TranslateXAnimation = new DoubleAnimationUsingKeyFrames();
			_border1Line5TranslateXAnimation.KeyFrames = new DoubleKeyFrameCollection();
			_border1Line5TranslateXAnimation.KeyFrames.Add(new LinearDoubleKeyFrame(){Value = -50});
			// B5 has the largest shift: in place at 1.167, leaving at 2.667 and done at 3.667
			// seconds, the same moment E5 reaches its end position.
			_border1Line5TranslateXAnimation.KeyFrames.Add(new LinearDoubleKeyFrame(){Value = 0, KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromSeconds(1.167))});
			_border1Line5TranslateXAnimation.KeyFrames.Add(new LinearDoubleKeyFrame(){Value = 0, KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromSeconds(2.667))});
			_border1Line5TranslateXAnimation.KeyFrames.Add(new LinearDoubleKeyFrame(){Value = 100, KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromSeconds(3.667))});
			Storyboard.SetTargetProperty(_border1Line5TranslateXAnimation, new PropertyPath("(UIElement.RenderTransform).(TranslateTransform.X)"));
			Storyboard.SetTarget(_border1Line5TranslateXAnimation, _elementB5);

			// The order of adding does not change timing, because all children begin together when
			// the storyboard begins.
			_indeterminateStoryboard.Children.Add(_containerTranslateXAnimation);
			_indeterminateStoryboard.Children.Add(_ellipseTranslateXAnimation);
			_indeterminateStoryboard.Children.Add(_ellipseLine2TranslateXAnimation);
			_indeterminateStoryboard.Children.Add(_ellipseLine3TranslateXAnimation);
			_indeterminateStoryboard.Children.Add(_ellipseLine4TranslateXAnimation);
			_indeterminateStoryboard.Children.Add(_ellipseLine5TranslateXAnimation);
			_indeterminateStoryboard.Children.Add(_border1Line1TranslateXAnimation);
			_indeterminateStoryboard.Children.Add(_border1Line2TranslateXAnimation);
			_indeterminateStoryboard.Children.Add(_border1Line3TranslateXAnimation);
			_indeterminateStoryboard.Children.Add(_border1Line4TranslateXAnimation);
			_indeterminateStoryboard.Children.Add(_border1Line5TranslateXAnimation);
		}

		
		
		/// <summary>
		/// Change to the correct visual state for the ProgressBar.
		/// </summary>
		/// <param name="useTransitions">
		/// True to use transitions when updating the visual state, false to
		/// snap directly to the new visual state.
		/// </param>
		protected void ChangeVisualStateCommon(bool useTransitions)
		{
			// Handle the Determinate and Indeterminate States
			if (!IsIndeterminate)
			{
				// The two checks exclude each other, so each call requests exactly one of the two
				// CommonStates states.
				VisualStateHelper.GoToState(this, "Determinate", useTransitions);
			}

			if (IsIndeterminate)
			{
				VisualStateHelper.GoToState(this, "Indeterminate", useTransitions);
			}
		}


		/// <summary>
		/// When false, the control shows the current progress as a proportion of its total range.
		/// When true, the control shows generic progress using an animation.  The default is false.
		/// </summary>
		public bool IsIndeterminate
		{
			get { return (bool)GetValue(IsIndeterminateProperty); }
			set { SetValue(IsIndeterminateProperty, value); }
		}

		/// <summary>
		/// The property is registered only on C1ProgressBar, so d is always an instance of it here.
		/// </summary>
		private static void OnIsIndeterminatePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			C1ProgressBar source = d as C1ProgressBar;
			bool oldValue = (bool)e.OldValue;
			// The storyboard is started or stopped first, then the visual state changes with
			// transitions, because this is a runtime change and not the initial load.
			source.OnIsIndeterminateChanged(oldValue);
			source.ChangeVisualStateCommon(true);
		
		}

		/// <summary>
		/// CornerRadius dependency property
		/// </summary>
		public CornerRadius CornerRadius
		{
			// Registered with no metadata, so the default is the zero CornerRadius until a style
			// or caller sets it.
			get { return (CornerRadius)GetValue(CornerRadiusProperty); }
			set { SetValue(CornerRadiusProperty, value); }
		}


		/// <summary>
		/// IndeterminateForeground dependency property
		/// </summary>
		public Brush IndeterminateForeground
		{
			// Registered with no metadata, so the default is null until a style or the template
			// supplies a brush.
			get { return (Brush)GetValue(IndeterminateForegroundProperty); }
			set { SetValue(IndeterminateForegroundProperty, value); }
		}



		/// <summary>
		/// The C1ProgressBar control is an indicator of the progress of an operation.
		/// </summary>
		public C1ProgressBar()
		{
			
			
			// Attach to the Loaded and IsEnabledChanged events 
			Loaded += delegate { ChangeVisualStateCommon(false); };
			// The chosen state depends only on IsIndeterminate, so an enabled change asks for the
			// same state again, with transitions.
			IsEnabledChanged += (s, a) => ChangeVisualStateCommon(true);


			// Set the default
			DefaultStyleKey = typeof (C1ProgressBar);
			
			// Runs after DefaultStyleKey is set and before any template is applied, so the
			// settings object and its rebuild handler exist by the time OnApplyTemplate calls
			// OnAfterApplyTemplate.
			SetCustomDefaultValues();
		}

		public override void OnApplyTemplate()
		{
			string _loadErrorMessage = string.Empty;
			
			base.OnApplyTemplate();
			// Set before the visual state is chosen and before the template parts are read.
			_isLoaded = true;
			
			if (!string.IsNullOrEmpty(_loadErrorMessage))
			{
				_isLoaded = false;
				//Control can not be loaded correctly
				if (this.Template == null)
					return;
				if (!PlatformIndependent.IsInDesignMode(this))
				{
					throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Template cannot be applied to C1ProgressBar.\nDetails: {0}", new object[] { _loadErrorMessage }));
				}
				return;
			}
			// Load the visual appearance
			ChangeVisualStateCommon(false);
			
			// The visual state is set without transitions first; the parts are then looked up and
			// the storyboard is built and started if IsIndeterminate is already true.
			OnAfterApplyTemplate();
		}
	}
}
