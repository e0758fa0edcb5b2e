/*
 * Hosts a C1 map whose tile source follows two user choices: the provider held in Basemap and the
 * layer kind chosen in cbBaseLayer. Over it sit rover points, spectrum layers and optional KML/KMZ
 * geodata. Init must run before GgaPoints is read, because that property reads through the
 * NavigateParams that Init stores; Init also centres the map on a receiver that has a non-zero
 * position. Both the radio-button and combo-box handlers end in SetBasemap, which rebuilds
 * C1Maps1.Source. KML import and removal share the KmlLayer property, whose change notice, like
 * FreqVisibility's, lets bindings follow it.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using C1.WPF.Maps;
using NetClient;
using NetControlLibrary;
using System.ComponentModel;
using System.Collections.ObjectModel;

namespace NetHubControls
{
   public partial class C1MapControl : UserControl, INotifyPropertyChanged
    {
       public event PropertyChangedEventHandler PropertyChanged;
       protected void RaisePropertyChanged(string propertyName)
       {
          if (PropertyChanged != null)
             PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
       }

       /// <summary>
       /// Plain auto-property with no change notice; RadioButtonChecked copies the checked button's
       /// Tag into it before SetBasemap reads it.
       /// </summary>
       public BaseMap Basemap { get; set; }

       Visibility _freqVisibility;
       /// <summary>
       /// Visible while at least one of the seven frequency toggles checked in FreqChecked is on,
       /// otherwise Collapsed.
       /// </summary>
       public Visibility FreqVisibility
       {
          get
          {
             return _freqVisibility;
          }
          set
          {
             _freqVisibility = value;
             RaisePropertyChanged("FreqVisibility");
          }
       }

       /// <summary>
       /// Null until Init runs.
       /// </summary>
       private NavigateParams _nav;

       C1VectorLayer _kmlLayer;
    	public C1VectorLayer KmlLayer {
    		get {
    			return _kmlLayer;
    		}
    		set {
    			_kmlLayer = value;
                RaisePropertyChanged("KmlLayer");
    		}
    	}

        public ObservableCollection<RoverPoint> GgaPoints { get { return _nav.Client.Data.GgaPoints; } }
       
        public C1MapControl()
        {
            InitializeComponent();
            
            SetBasemap();

            C1Maps1.Zoom = 10;

            // Starts from the configured flag; SpectrumLayersVisibility flips it later.
            spectrumLayers.Visibility = Config.Instance.MetricsVisible
                                           ? Visibility.Visible
                                           : Visibility.Collapsed;
        }

        public void Init(NavigateParams nav)
        {
            _nav = nav;
            // The rover layer's binding can read GgaPoints from here on.
            RaisePropertyChanged("GgaPoints");

            // Takes the first receiver whose X or Y differs from zero and returns at once, so
            // later receivers are not looked at; a receiver at exactly (0, 0) counts as having no
            // position and is skipped.
            foreach (var rec in _nav.Client.Data.Receivers.Where(rec =>Math.Abs(rec.StaticInfo.RcSettings.GeoPoint.Point.X - 0) > double.Epsilon || Math.Abs(rec.StaticInfo.RcSettings.GeoPoint.Point.Y - 0) > double.Epsilon))
            {
               C1Maps1.TargetCenter = rec.StaticInfo.RcSettings.GeoPoint.Point;
               return;
            }
            // Reached only when no receiver has a position: the map zooms out to 2 instead of
            // keeping the constructor's 10.
            C1Maps1.Zoom = 2;
        }

       #region Maps

       private void RadioButtonChecked(object sender, RoutedEventArgs e)
       {
          var rb = sender as RadioButton;
             if (rb == null)
             return;
          Basemap = (BaseMap) rb.Tag;
          // Basemap is stored before this guard, so a check that arrives while either named
          // element is still null is not lost; the next SetBasemap call uses it.
          if (C1Maps1 == null || cbBaseLayer == null)
             return;

          SetBasemap();
       }

       private void ComboBoxSelectionChanged(object sender, SelectionChangedEventArgs e)
       {
          if (C1Maps1 == null || cbBaseLayer == null)
             return;
          SetBasemap();
       }

    	/// <summary>
    	/// Any BaseMap value other than Google and Bing leaves the current Source as it is.
    	/// </summary>
    	void SetBasemap()
    	{
    		switch (Basemap)
    		{
    			case BaseMap.Google:
    				SetGoogleBaseMap();
    				break;
			case BaseMap.Bing:
					SetBingBaseMap();
				break;
    		}
    	}
       void SetBingBaseMap()
       {
          // Any BaseLayer other than Satillite and Hybrid falls back to the road source.
          switch ((BaseLayer) cbBaseLayer.SelectedItem)
          {
             case BaseLayer.Satillite:
                C1Maps1.Source = new VirtualEarthAerialSource();
                break;
             case BaseLayer.Hybrid:
                C1Maps1.Source = new VirtualEarthHybridSource();
                break;
             default:
                C1Maps1.Source = new VirtualEarthRoadSource();
                break;
          }
       }

       void SetGoogleBaseMap()
       {
          // Makes the same choice as SetBingBaseMap, mapped to a Google tile source by the string
          // code each case passes.
          switch ((BaseLayer) cbBaseLayer.SelectedItem)
          {
             case BaseLayer.Satillite:
                C1Maps1.Source = new GoogleTilesSource("s");
                break;
             case BaseLayer.Hybrid:
                C1Maps1.Source = new GoogleTilesSource("y");
                break;
			 default:
                C1Maps1.Source = new GoogleTilesSource("m");
                break;
          }
       }
       #endregion

        private void FreqChecked(object sender, RoutedEventArgs e)
        {
            if ((gps1.IsChecked == true) ||
                (gps2.IsChecked == true) ||
                (gps5.IsChecked == true) ||
                (glo1.IsChecked == true) ||
                (glo2.IsChecked == true) ||
                (glo3.IsChecked == true) ||
                (max.IsChecked == true))
                FreqVisibility = Visibility.Visible;
            else
                FreqVisibility = Visibility.Collapsed;
        }

        // Сдвиг слоя маршрута при прокручивании карты по горизонтали
        // Необходимо из-за артефактов при масштабировании одновременно со скроллингом
        private void SizeChangedHandler(object sender, SizeChangedEventArgs e)
        {
            roverLayer.Width = C1Maps1.ActualWidth;
        }

       #region Операции с треком

       /// <summary>
       /// Writes the rover's GGA sentences, one a line, to a file the user chooses.
       /// </summary>
       private void SaveTrack(object sender, RoutedEventArgs e)
       {
          var btn = sender as FrameworkElement;
          if (btn == null)
             return;
          var rPoint = btn.DataContext as RoverPoint;
          if (rPoint == null)
             return;
          var fileName = AuxControls.UIUtilities.GetSaveFilePath(rPoint.Login + ".nmea", "Save Track",
             Environment.GetFolderPath(Environment.SpecialFolder.Personal), "NMEA files (*.nmea)|*.nmea|All files (*.*)|*.*");
          if (string.IsNullOrEmpty(fileName))
             return;

          // Joins the track entries with line breaks and adds one more at the end, so three
          // entries give three lines that each end in a newline; an empty track writes a single
          // newline.
          var track = string.Join(Environment.NewLine, rPoint.Track) + Environment.NewLine;

          SaveTrack(track, fileName);
       }

       private static void SaveTrack(string track, string fileName)
       {
          // File.CreateText replaces any existing file of that name.
          using (TextWriter tw = File.CreateText(fileName))
             tw.Write(track);
       }

       #endregion


       private void PopupOpen(object sender, RoutedEventArgs e)
       {
          // The popup is found by name inside the nearest StackPanel that contains the clicked
          // element, so the button and a child named popup must share that panel.
          var sp = AuxControls.UiHelper.FindVisualParent<StackPanel>((DependencyObject) sender);
          if (sp == null) return;
          var popup = AuxControls.UiHelper.FindChild<System.Windows.Controls.Primitives.Popup>(sp, "popup");
          if (popup == null) return;
          popup.IsOpen = true;
       }

       private void Close(object sender, RoutedEventArgs e)
       {
          // Walks up to the nearest Border and treats its logical parent as the popup, so the
          // close button must sit inside a Border that is the popup's direct content.
          var sp = AuxControls.UiHelper.FindVisualParent<Border>((DependencyObject) sender);
          if (sp == null) return;
          var popup = LogicalTreeHelper.GetParent(sp) as System.Windows.Controls.Primitives.Popup;
          if (popup == null) return;
          popup.IsOpen = false;
       }

       private void UserControlLoaded(object sender, RoutedEventArgs e)
       {
       }

       private void UserControlUnloaded(object sender, RoutedEventArgs e)
       {
       }

       /// <summary>
       /// Sets Center as well as TargetCenter, while Init sets only TargetCenter.
       /// </summary>
       public void CenterToPoint(Point center)
       {
          C1Maps1.Center = center;
          C1Maps1.TargetCenter = center;
       }

       public void SpectrumLayersVisibility()
       {
          spectrumLayers.Visibility = spectrumLayers.Visibility == Visibility.Visible ? Visibility.Collapsed : Visibility.Visible;
       }

       #region KML

    	private void KmlImportClick(object sender, RoutedEventArgs e)
    	{

    		var fd = new System.Windows.Forms.OpenFileDialog
    		         	{
    		         		Filter = "KML/KMZ geodata files (*.kml;*.kmz)|*.kml;*.kmz"
    		         	};

    		if (fd.ShowDialog() != System.Windows.Forms.DialogResult.OK)
    			return;

    		// The file stream stays open only while KmlReader.Read parses it.
    		using(var fr = File.Open(fd.FileName, FileMode.Open))
    		{
    			// Each import builds a fresh layer and adds it to the map; KmlRemoveClick removes
    			// only the layer that KmlLayer holds at that moment.
    			KmlLayer = new C1VectorLayer();
                
    			var list = KmlReader.Read(fr);

                foreach (var c in list)
                {
                    KmlLayer.Children.Add(c);
                }
                C1Maps1.Layers.Add(_kmlLayer);

                if (KmlLayer != null && KmlLayer.Children != null && KmlLayer.Children.Count > 0)
                {
                    var vectorItemBase = KmlLayer.Children[0];
                    // Centres on the bottom-right corner of the first imported item's bounds; a
                    // file with no items adds an empty layer and leaves the view where it is.
                    CenterToPoint(vectorItemBase.Bounds.BottomRight);
                }
    		}
    	}

    	private void KmlRemoveClick(object sender, RoutedEventArgs e)
    	{
    		if (KmlLayer != null)
    			C1Maps1.Layers.Remove(KmlLayer);

    		// Cleared even when it was already null, so the change notice is raised either way.
    		KmlLayer = null;
    	}

       #endregion
    }
}
