// Stand-in for the vendor library C1.WPF: its licence check. No licence is held, so the check
// grants nothing: every call refuses.
using System;
using System.ComponentModel;

namespace C1.Util.Licensing
{
    internal static class LicenseHelper
    {
        internal static void License(Type type, object instance)
        {
            throw new LicenseException(type, instance, "No licence is held for " + type.Name + ".");
        }
    }
}
