using System;

namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// Marks a stored property whose value is kept as XML text.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class XmlFieldAttribute : Attribute
    {
    }
}
