using System.Globalization;
using System.Linq;
using BraleTra.ServiceTypes;
using BraleTra.ServiceTypes.Messages;

namespace BraleTra.Core.Channels
{
    /// <summary>
    /// Reads a message a receiver sent: its body is ",field,...,field@cs", the fields as text and
    /// cs two hex digits, the CRC8 of the id, the length and the body up to '@'. A message of
    /// another form is Refused, one whose cs does not match is ReEr.
    /// </summary>
    public static class NetTelnerenDecoder
    {
        public static DecoderBuffElement Decode(MessageData message)
        {
            var element = new DecoderBuffElement(message.Data) { Header = message.MessageId, DataCode = DecoderDataCode.Refused };
            var body = GreisProtocol.Text(message.Data);
            var at = body.LastIndexOf('@');
            if (!body.StartsWith(",") || at < 0 || at + 3 != body.Length) return element;
            var checkedPart = GreisProtocol.Bytes(message.MessageId + body.Length.ToString("X3", CultureInfo.InvariantCulture) + body.Substring(0, at + 1));
            if (CRC8.ComputeChecksum(checkedPart, checkedPart.Length).ToString("X2", CultureInfo.InvariantCulture) != body.Substring(at + 1).ToUpperInvariant())
            {
                element.DataCode = DecoderDataCode.ReEr;
                return element;
            }
            element.Message = body.Substring(0, at);
            element.Fields = element.Message.Substring(1).Split(',').ToList();
            element.RawFields = element.Fields.Select(GreisProtocol.Bytes).ToList();
            element.DataCode = DecoderDataCode.Telneren;
            return element;
        }
    }
}
