/*
 * Enum description attribute that looks up its text on a resource type, falling back to the key
 * given to the constructor.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace BraleTra.ServiceTypes
{
    public class LocalizedEnumAttribute : DescriptionAttribute
    {
        PropertyInfo _nameProperty;
        Type _resourceType;

        public LocalizedEnumAttribute(string displayNameKey) : base(displayNameKey)
        {

        }

        public Type NameResourceType
        {
            get
            {
                return _resourceType;
            }
            set
            {
                _resourceType = value;
                // On the first set, Description still returns the constructor key, so the property
                // is looked up by that key; a null value throws.
                _nameProperty = _resourceType.GetProperty(Description);
            }
        }

        public override string Description
        {
            get
            {
                if (_nameProperty == null)
                    return base.Description;

                // For a static property the target argument is ignored, and the value is cast to
                // string.
                return (string)_nameProperty.GetValue(_nameProperty.DeclaringType, null);
            }
        }
    }
}
