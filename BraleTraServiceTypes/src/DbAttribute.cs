using System;

namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// Marks a property that the hub keeps in its store.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class DbAttribute : Attribute
    {
    }
}
