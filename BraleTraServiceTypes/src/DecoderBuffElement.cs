/*
 * Holds one received byte chunk for a decoder, with the fields, data code, header and message
 * taken from it.
 */
using System.Collections.Generic;
using System.Linq;

namespace BraleTra.ServiceTypes
{
    public class DecoderBuffElement
    {
        public byte[] RawData;
        public List<string> Fields = new List<string>();
        public List<byte[]> RawFields = new List<byte[]>();
        public DecoderDataCode DataCode;
        public string Header;
        public string Message;

        public DecoderBuffElement(byte[] data)
        {
            RawData = data;
        }

        /// <summary>
        /// Each call copies the old bytes and data into a new array.
        /// </summary>
        public void AddRawData(byte[] data)
        {
            RawData = RawData.Concat(data).ToArray();
        }
    }
}
