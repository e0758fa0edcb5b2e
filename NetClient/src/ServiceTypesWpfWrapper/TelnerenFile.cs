/*
 * Holds a file's UUID, name and size as settable properties.
 */
using BraleTra.ServiceTypes;

namespace NetClient.ServiceTypesWpfWrapper
{
    public class TelnerenFile 
    {
        public UUID Uuid { get; set; }

        public string Name { get; set; }
        public long Size { get; set; }
    }
}
