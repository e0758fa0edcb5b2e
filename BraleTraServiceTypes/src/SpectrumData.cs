/*
 * Holds the spectrum plot data for one band, along with the values derived from that band. The two
 * point collections are created in the constructor and handed out by reference, so callers fill
 * and clear them in place. Band, MinFreqRaw and LastNum are plain auto-properties that raise no
 * notification. Only replacing Statistic or Summary raises PropertyChanged. The sign of MinFreqRaw
 * carries the step direction, while MinFreq gives its magnitude. BandFromRow turns incoming text
 * codes into the Bands value that drives MidFreq, Title, Is2SignalBand and IsWideBand.
 */
namespace BraleTra.ServiceTypes {
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;
    
    /// <summary>
    /// Данные отображаемые на графиках спектра
    /// </summary>
    public class SpectrumData : object, System.ComponentModel.INotifyPropertyChanged {
        
        private SpectrumStatistic _statistic;
        
        private SpectrumSummary _summary;
        
        /// <summary>
        /// Collection of point in first signal
        /// </summary>
        protected SmartCollection<SpectrumPoint> SpectrumPointsFiled;
        
        /// <summary>
        /// Collection of point in second signal for double signal systems
        /// </summary>
        protected SmartCollection<SpectrumPoint> SpectrumWidePointsFiled;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            // The handler is copied to a local first, so a listener unsubscribing between the null
            // check and the call cannot cause a null invocation.
            var propertyChanged = this.PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Band the spectrum analyzer daa
        /// </summary>
        public Bands Band { get; set; }
        
        /// <summary>
        /// Минимальная частота Бенда в МГц (может быть отрецательной для AmplitudeOn data)
        /// </summary>
        public double MinFreqRaw { get; set; }
        
        /// <summary>
        /// Кол-во элементов в SpectrumPoints (шт) (не используется)
        /// </summary>
        public int LastNum { get; set; }
        /// <summary>
        ///  Спектрум статистика
        /// </summary>
        public SpectrumStatistic Statistic
        {
            get
            {
                return this._statistic;
            }
            set
            {
                this._statistic = value;
                // The event is raised after the assignment, so handlers that read Statistic see
                // the new object. Assigning the same instance again still raises it.
                this.RaisePropertyChanged("Statistic");
            }
        }
        
        /// <summary>
        /// Сумирика спектрум данных и статистики
        /// </summary>
        public SpectrumSummary Summary
        {
            get
            {
                return this._summary;
            }
            set
            {
                this._summary = value;
                this.RaisePropertyChanged("Summary");
            }
        }

        /// <summary>
        /// Шаг по точкам в MHz
        /// </summary>
        public double FreqStep {
            get {
                // Only the sign of MinFreqRaw matters here. For example, MinFreqRaw = -1570.0
                // gives a step of -0.01 and a MinFreq of 1570.0, while MinFreqRaw = 0 gives +0.01.
                return this.MinFreqRaw < 0 ? -0.01 : 0.01;
            }
        }
        
        /// <summary>
        /// Минимальная Частота Бэнда в МГц
        /// </summary>
        public double MinFreq {
            get {
                // Magnitude of the raw value, so positive and negative raw minima give the same
                // band start.
                return Math.Abs(this.MinFreqRaw);
            }
        }
        
        /// <summary>
        /// Средняя частота Бэнда в МГц
        /// </summary>
        public double MidFreq {
            get {
                // Bands with no case here, such as W1, W5, W6 and Unknown, get 0 instead of a mid
                // frequency. GloL3 reads the GlnL3Mid constant.
                switch (this.Band) {
                    case Bands.GpsL1:
                        return SpectrumConstants.GpsL1Mid;
                    case Bands.GpsL2:
                        return SpectrumConstants.GpsL2Mid;
                    case Bands.GpsL5:
                        return SpectrumConstants.GpsL5Mid;
                    case Bands.GlnL1:
                        return SpectrumConstants.GlnL1Mid;
                    case Bands.GlnL2:
                        return SpectrumConstants.GlnL2Mid;
                    case Bands.GloL3:
                        return SpectrumConstants.GlnL3Mid;
                    case Bands.GalE5B:
                        return SpectrumConstants.GalE5BMid;
                    case Bands.GalE5:
                        return SpectrumConstants.GalE5Mid;
                    case Bands.GalE6:
                        return SpectrumConstants.GalE6Mid;
                    case Bands.BeiB1:
                        return SpectrumConstants.BeiB1Mid;
                    case Bands.BeiB3:            
                        return SpectrumConstants.BeiB3Mid;
                    default: 
                        return 0;
                }
            }
        }

        /// <summary>
        /// Создаёт тип бэнда из приходящего значения
        /// </summary>
        /// <param name="rawBand">Значение пришедшее из ESP (или других не .Net платформ)</param>
        public static Bands BandFromRow(string rawBand) {
            // Matching is exact and case-sensitive, so "GPS1" yields Unknown. A null string also
            // falls to default. GPS L1/L2/L5 and GLONASS L1/L2 accept both a short and a long
            // code, whereas "glo3" has only the short form.
            switch (rawBand) {
                case "gps1":
                case "gpsL1":
                    return Bands.GpsL1;

                case "gps2":
                case "gpsL2":
                    return Bands.GpsL2;

                case "gps5":
                case "gpsL5":
                    return Bands.GpsL5;

                case "glo1":
                case "gloL1":
                    return Bands.GlnL1;

                case "glo2":
                case "gloL2":
                    return Bands.GlnL2;

                case "glo3":
                    return Bands.GloL3;

                case "galE5B":
                    return Bands.GalE5B;

                case "galE5":
                    return Bands.GalE5;

                case "galE6":
                    return Bands.GalE6;

                case "beiB1":
                    return Bands.BeiB1;

                case "beiB3":        
                    return Bands.BeiB3;
                
                case "W1":
                    return Bands.W1;

                case "W5":
                    return Bands.W5;

                case "W6":
                    return Bands.W6;
                
                default:
                    return Bands.Unknown;
            }
        }

        public SpectrumData() 
        {
            // Both collections are created here, and the Bands constructor chains to this one, so
            // SpectrumPoints and SpectrumWidePoints are non-null for objects built through either
            // constructor.
            this.SpectrumPointsFiled = new SmartCollection<SpectrumPoint>();
            this.SpectrumWidePointsFiled = new SmartCollection<SpectrumPoint>();
        }
        
        /// <summary>
        /// Конструктор установки типа сигнала
        /// </summary>
        public SpectrumData(Bands bands) : this() {
            // Only the band is set, and MinFreqRaw stays 0, so FreqStep is +0.01 until the caller
            // assigns it.
            this.Band = bands;
        }
        
        /// <summary>
        /// Collection of point in first signal
        /// </summary>
        public SmartCollection<SpectrumPoint> SpectrumPoints {
            get {
                // Returns the live instance rather than a copy, and there is no setter, so the
                // collection object stays the same for the whole life of this SpectrumData.
                return this.SpectrumPointsFiled;
            }
        }
        
        /// <summary>
        /// Collection of point in second signal for double signal systems
        /// </summary>
        public SmartCollection<SpectrumPoint> SpectrumWidePoints {
            get {
                return this.SpectrumWidePointsFiled;
            }
        }

        public string Title {
            // The text comes from the band value itself, so an Unknown band gets whatever
            // description that value has.
            get { return this.Band.GetLocalizedDescription(); }
        }

        public bool Is2SignalBand {
            get {
                // GLONASS L1, L2 and L3 plus GPS L2 count as two-signal bands. Among the shown
                // bands, none is both two-signal and wide.
                return this.Band == Bands.GlnL1 || this.Band == Bands.GlnL2 || this.Band == Bands.GloL3 || this.Band == Bands.GpsL2;
            }
        }

        public bool IsWideBand
        {
            get
            {
                // GalE5 and the three W bands are wide. The W bands also fall to 0 in MidFreq.
                switch (Band)
                {
                    case Bands.GalE5:
                    case Bands.W1:
                    case Bands.W5:
                    case Bands.W6:
                        return true;
                    default: return false;
                }
            }
        }
    }
}
