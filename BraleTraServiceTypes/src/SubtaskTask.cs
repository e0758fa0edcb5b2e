/*
 * Gives each SubTask a display string, chosen by its Type and read at run time from the resource
 * class by key. Only Type is a DataMember, so EnumName is not sent over the wire and is recomputed
 * on every read. The keys in the EnumName switch repeat the LocalizedEnum keys on SubTaskType, so
 * changing a key means changing it in both places.
 */
using LocalResources;
using System;
using System.Runtime.Serialization;

namespace BraleTra.ServiceTypes
{
    [DataContract]
    public class SubTask
    {
        [DataMember]
        public SubTaskType Type { get; set; }

        /// <summary>
        /// Maps each of the eight SubTaskType members to its key; a Type outside them, such as
        /// (SubTaskType)8, falls through to null, while a key missing from the resources gives an
        /// empty string instead.
        /// </summary>
        public string EnumName
        {
            get
            {
                switch (Type)
                {
                    case SubTaskType.Cashing:
                        return GenerateString("Window221");
                    case SubTaskType.Converting:
                        return GenerateString("RinexConverting");
                    case SubTaskType.Hatanaka:
                        return GenerateString("HatanakaString");
                    case SubTaskType.Compress:
                        return GenerateString("CheckBox7");
                    case SubTaskType.Zipping:
                        return GenerateString("CompressingString");
                    case SubTaskType.Storing:
                        return GenerateString("Saving");
                    case SubTaskType.Uploading:
                        return GenerateString("FtpUploading");
                    case SubTaskType.RunBatch:
                        return GenerateString("PerformingBatchFileString");
                }

                return null;
            }
        }

        private string GenerateString(string resourceKey)
        {
            // Looks the key up by reflection as a property of the resource type, reads it with a
            // null target, as for a static property, and casts the value to string.
            Type resourceType = typeof (LocalResources.Properties.Resources);
            var property = resourceType.GetProperty(resourceKey);
            if (property != null)
            {
                return (string)property.GetValue(null);
            }

            return string.Empty;
        }
    }

    public enum SubTaskType
    {
        [LocalizedEnum("Window221", NameResourceType = typeof(LocalResources.Properties.Resources))]
        Cashing,
        [LocalizedEnum("RinexConverting", NameResourceType = typeof(LocalResources.Properties.Resources))]
        Converting,
        [LocalizedEnum("HatanakaString", NameResourceType = typeof(LocalResources.Properties.Resources))]
        Hatanaka,
        [LocalizedEnum("CheckBox7", NameResourceType = typeof(LocalResources.Properties.Resources))] 
        Compress,
        [LocalizedEnum("CompressingString", NameResourceType = typeof(LocalResources.Properties.Resources))]
        Zipping,
        [LocalizedEnum("Saving", NameResourceType = typeof(LocalResources.Properties.Resources))]
        Storing,
        [LocalizedEnum("FtpUploading", NameResourceType = typeof(LocalResources.Properties.Resources))]
        Uploading,
        [LocalizedEnum("PerformingBatchFileString", NameResourceType = typeof(LocalResources.Properties.Resources))] 
        RunBatch
    }
}
