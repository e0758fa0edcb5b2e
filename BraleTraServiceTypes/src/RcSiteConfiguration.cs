/*
 * Holds the editable settings of a site and of a user, plus per-task run flags, and gives them a
 * reflection-based copy through EditedSettings. A subclass overrides CopySettings by passing a new
 * instance of its own type to CopySettingProperties. That method walks the public properties and
 * copies string-keyed dictionaries entry by entry and arrays element by element. It copies direct
 * EditedSettings children through their own CopySettings and assigns any other writable value.
 * RcSiteConfiguration also formats its antenna values into two text forms.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace BraleTra.ServiceTypes
{
    [DataContract]
    public class EditedSettings
    {
        /// <summary>
        /// The base version returns null, so a type that does not override it becomes null wherever
        /// it is copied as a nested setting.
        /// </summary>
        public virtual EditedSettings CopySettings()
        {
            return null;
        }

        /// <summary>
        /// The target must be a new instance of exactly the same runtime type. Properties are
        /// matched by name, and each source property is handled by the first branch its type fits.
        /// </summary>
        protected EditedSettings CopySettingProperties(EditedSettings copySettings)
        {
            // Full type names must be equal, so a base or derived type is rejected; copying an
            // RcSiteConfiguration into an RcUserSettings throws ArgumentException.
            if (copySettings.GetType().FullName != GetType().FullName)
                throw new ArgumentException("copySettings type mismatches.");

            var properties = copySettings.GetType().GetProperties();
            var sourceProperties = GetType().GetProperties();

            foreach (var propertyInfo in sourceProperties)
            {
                foreach (var info in properties)
                {
                    if (propertyInfo.Name != info.Name) continue;
                    // Any Dictionary<,> passes this name test, but only Dictionary<string,string>
                    // survives the cast; a null source or another key/value type is skipped. The
                    // target's dictionary must already exist or CopyDictionary throws, and entries
                    // are added to whatever it already holds.
                    if (propertyInfo.PropertyType.Name == "Dictionary`2")
                    {
                        var dictionary = propertyInfo.GetValue(this, null) as Dictionary<string, string>;
                        if (dictionary == null) break;
                        var dict = info.GetValue(copySettings, null) as Dictionary<string, string>;
                        CopyDictionary(dictionary, dict);
                    }
                    else if (propertyInfo.PropertyType.BaseType.FullName == "System.Array")
                    {
                        var array = propertyInfo.GetValue(this, null) as Array;
                        if (array == null) break;
                        var arrayCopy = info.GetValue(copySettings, null) as Array;
                        if (arrayCopy == null)
                        {
                            arrayCopy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                            info.SetValue(copySettings, arrayCopy, null);
                        }
                        CopyArray(array, arrayCopy);
                    }
                    else if (propertyInfo.PropertyType.BaseType.FullName == "BraleTra.ServiceTypes.EditedSettings")
                    {
                        var editedSettings = propertyInfo.GetValue(this, null) as EditedSettings;
                        if (editedSettings == null) break;
                        info.SetValue(copySettings, editedSettings.CopySettings(), null);
                    }
                    else if (info.CanWrite)
                    {
                        // Every other property with a setter is assigned by reference; strings and
                        // value types are then independent, but other reference types stay shared.
                        info.SetValue(copySettings, propertyInfo.GetValue(this, null), null);
                    }

                    // Names are unique within one type, so the search stops after the first
                    // matching property.
                    break;
                }
            }

            return copySettings;
        }

        /// <summary>
        /// Adds each source entry to the target; a key the target already holds makes
        /// Dictionary.Add throw ArgumentException.
        /// </summary>
        private static void CopyDictionary(Dictionary<string, string> dict, Dictionary<string, string> dictCopy)
        {
            if (dict == null) throw new ArgumentNullException("dict");
            if (dictCopy == null) throw new ArgumentNullException("dictCopy");

            foreach (var key in dict.Keys)
            {
                dictCopy.Add(key, dict[key]);
            }
        }

        /// <summary>
        /// Each non-null element is replaced in the target by its own CopySettings result; a null
        /// element leaves that target slot as it was.
        /// </summary>
        private static void CopySettingsArray(EditedSettings[] array, EditedSettings[] arrayCopy)
        {
            if (array == null) throw new ArgumentNullException("array");
            if (arrayCopy == null) throw new ArgumentNullException("arrayCopy");
            if (array.Length != arrayCopy.Length)
                throw new ArgumentException("Destination array was not long enough.");
            for (var i = 0; i < array.Length; i++)
            {
                var editedSettings = array.GetValue(i) as EditedSettings;
                if (editedSettings != null)
                    arrayCopy.SetValue(editedSettings.CopySettings(), i);
            }
        }

        /// <summary>
        /// Both arrays must have equal length. EditedSettings arrays get a copy of every element;
        /// any other array is copied with Array.Copy, so reference-type elements end up shared by
        /// source and copy.
        /// </summary>
        private static void CopyArray(Array array, Array arrayCopy)
        {
            if (array == null) throw new ArgumentNullException("array");
            if (arrayCopy == null) throw new ArgumentNullException("arrayCopy");

            if (array.Length != arrayCopy.Length)
                throw new ArgumentException("Destination array was not long enough.");

            var settingsArray = array as EditedSettings[];
            if (settingsArray != null)
                CopySettingsArray(settingsArray, arrayCopy as EditedSettings[]);
            else
                Array.Copy(array, arrayCopy, array.Length);
        }
    }

    /// <summary>
    /// Run flags for one task, serialized through its private fields. It does not derive from
    /// EditedSettings, and ToString returns Name, which is null until a name is set.
    /// </summary>
    [DataContract]
    public class UserTaskSettings
    {
        [DataMember]
        private string _name;
        [DataMember]
        private string _uuid;
        [DataMember]
        private bool _isAutoRun;
        [DataMember]
        private bool _isAutoRun_b;
        [DataMember]
        private bool _daily;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Uuid
        {
            get { return _uuid; }
            set { _uuid = value; }
        }

        public bool IsAutoRun
        {
            get { return _isAutoRun; }
            set { _isAutoRun = value; }
        }

        public bool IsAutoRun_b
        {
            get { return _isAutoRun_b; }
            set { _isAutoRun_b = value; }
        }

        public bool Daily
        {
            get { return _daily; }
            set { _daily = value; }
        }

        public override string ToString()
        {
            return Name;
        }
    }

    [DataContract]
    public class RcSiteConfiguration : EditedSettings
    {
        [DataMember]
        private string _name;

        [DataMember]
        private RcAntennaStatus _antennaStatus;

        /// <summary>
        /// Height, easting and northing are kept as text and start as "0", the invariant form of
        /// 0.0; AntennaRinexString compares against that exact text.
        /// </summary>
        [DataMember]
        private string _antennaHeight = 0.0.ToString(CultureInfo.InvariantCulture);

        [DataMember]
        private string _antennaType;

        [DataMember]
        private bool _antennaSlant;

        [DataMember]
        private string _antennaEasting = 0.0.ToString(CultureInfo.InvariantCulture);

        [DataMember]
        private string _antennaNorthing = 0.0.ToString(CultureInfo.InvariantCulture);

        [DataMember]
        private string _profilePath;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public RcAntennaStatus AntennaStatus
        {
            get { return _antennaStatus; }
            set { _antennaStatus = value; }
        }

        public string AntennaHeight
        {
            get { return _antennaHeight; }
            set { _antennaHeight = value; }
        }

        public string AntennaType
        {
            get { return _antennaType; }
            set { _antennaType = value; }
        }

        public bool AntennaSlant
        {
            get { return _antennaSlant; }
            set { _antennaSlant = value; }
        }

        public string AntennaEasting
        {
            get { return _antennaEasting; }
            set { _antennaEasting = value; }
        }

        public string AntennaNorthing
        {
            get { return _antennaNorthing; }
            set { _antennaNorthing = value; }
        }

        public string ProfilePath
        {
            get { return _profilePath; }
            set { _profilePath = value; }
        }

        /// <summary>
        /// The new RcSiteConfiguration receives every writable property. AntennaString and
        /// AntennaRinexString have no setter and are recomputed from the copied values.
        /// </summary>
        public override EditedSettings CopySettings()
        {
            return CopySettingProperties(new RcSiteConfiguration());
        }

        public string AntennaString
        {
            get
            {
                // Example: type "ABC", height "1.5" and a slanted antenna give "ABC H:1.5s";
                // without slant the suffix is empty.
                return string.Format(CultureInfo.CurrentCulture, "{0} H:{1}{2}", AntennaType, AntennaHeight,
                    AntennaSlant ? "s" : string.Empty);
            }
        }

        public string AntennaRinexString
        {
            get
            {
                // The result is empty only when there is no type and all three offsets are exactly
                // "0". Text such as "0.0" does not count as zero, so a height of "0.0" yields
                // ";0.0;0;0".
                if (string.IsNullOrEmpty(AntennaType))
                {
                    if (AntennaHeight == 0.0.ToString(CultureInfo.InvariantCulture) &&
                        AntennaEasting == 0.0.ToString(CultureInfo.InvariantCulture) &&AntennaNorthing == 0.0.ToString(CultureInfo.InvariantCulture))
                        return string.Empty;
                }

                return string.Format(CultureInfo.InvariantCulture, "{0};{1};{2};{3}", AntennaType,
                    AntennaHeight, AntennaEasting, AntennaNorthing);
            }
        }
    }

    /// <summary>
    /// Array properties are copied into the arrays of the new instance; a target built with null
    /// arrays receives new arrays of the source's length.
    /// </summary>
    [DataContract]
    public class RcUserSettings : EditedSettings
    {
        [DataMember]
        private string _name;

        [DataMember]
        private RcResourcePriority _resourcePriority;

        [DataMember]
        private UUID[] _autoRunTemplates;

        [DataMember]
        private UUID[] _autoRunTemplates_b;

        [DataMember]
		private UserTaskSettings[] _taskSettings;

		[DataMember]
		private string[] _protectedChannels;

        [DataMember]
        private bool _orderAcs;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public RcResourcePriority ResourcePriority
        {
            get { return _resourcePriority; }
            set { _resourcePriority = value; }
        }

        /// <summary>
        /// True when at least one template is listed, so the array must not be null when this is
        /// read. XmlIgnore keeps the derived flag out of XML serialization.
        /// </summary>
        [XmlIgnore]
        public bool AutoRunCaching { get { return AutoRunTemplates.Length > 0; } }

        [XmlIgnore]
        public bool AutoRunCaching_b { get { return AutoRunTemplates_b.Length > 0; } }

        public UUID[] AutoRunTemplates
        {
            get { return _autoRunTemplates; }
            set { _autoRunTemplates = value; }
        }

        public UUID[] AutoRunTemplates_b
        {
            get { return _autoRunTemplates_b; }
            set { _autoRunTemplates_b = value; }
        }

        public bool OrderAcs
        {
            get { return _orderAcs; }
            set { _orderAcs = value; }
        }

		/// <summary>
		/// XmlIgnore keeps TaskSettings out of XmlSerializer output, while the _taskSettings field
		/// is still a data-contract member.
		/// </summary>
		[XmlIgnore]
		public UserTaskSettings[] TaskSettings
		{
			get { return _taskSettings; }
			set { _taskSettings = value; }
		}

		public string[] ProtectedChannels
		{
			get { return _protectedChannels; }
			set { _protectedChannels = value; }
		}

        /// <summary>
        /// TaskSettings elements end up shared with the source, because UserTaskSettings does not
        /// derive from EditedSettings and its array goes through Array.Copy.
        /// </summary>
        public override EditedSettings CopySettings()
        {
            return CopySettingProperties(new RcUserSettings());
        }
    }
}
