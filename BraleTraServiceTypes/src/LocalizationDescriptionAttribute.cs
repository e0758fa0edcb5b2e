using System;
using System.ComponentModel;

namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// Description of a whole enum, as LocalizedEnumAttribute is of one member.
    /// </summary>
    [AttributeUsage(AttributeTargets.Enum)]
    public class LocalizationDescriptionAttribute : DescriptionAttribute
    {
        public LocalizationDescriptionAttribute(string description) : base(description)
        {
        }
    }
}
