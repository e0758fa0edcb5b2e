/*
 * Describes one outgoing message with its type, message number, rate and phase, and derives a
 * buffer length in bits from the message number. Length works out a byte size for the message
 * number and multiplies it by 8. Fixed-size messages read their size straight from Constants. The
 * others scale with the satellite and signal counts in Constants. Any MsgID not listed, null
 * included, matches no case and gives 0.
 */
using System.Xml.Serialization;

namespace BraleTra.ServiceTypes.Messages
{
  public class OutMsg
  {
    public MessageType Type;
    public string MsgID;
    public bool IsDefaultRate;
    public string DefaultRate;
    public string Rate;
    public string Phase;

    public int Length {
      get {
        int length = 0;
        switch(MsgID)
        {
          case "1003":
            // The byte size can be fractional, and the cast truncates only after multiplying by 8.
            // For example, if MaxGps were 12, this gives (8 + 151.5) * 8 = 1276 bits.
            length = (int)((8.0 + 12.625 * Constants.MaxGps) * 8);
            break;
          case "1004":
            length = (int)((8.0 + 15.625 * Constants.MaxGps) * 8);
            break;
          case "1005":
            length = Constants.RTCM31005 * 8;
            break;
          case "1006":
            length = Constants.RTCM31006 * 8;
            break;
          case "1007":
            length = Constants.RTCM31007 * 8;
            break;
          case "1008":
            length = Constants.RTCM31008 * 8;
            break;          
          case "1011":
            length = (int)((7.625 + 13.375 * Constants.MaxGlo) * 8);
            break;
          case "1012":
            length = (int)((7.625 + 16.25 * Constants.MaxGlo) * 8);
            break;
          case "1013":
            length = (int)((8.75 + 3.625 * Constants.SystemParameters) * 8);
            break;         
          case "1019":
            length = Constants.GpsEph * 8;
            break;
          case "1020":
            length = Constants.GloEph * 8;
            break;
          case "1033":
            length = (Constants.StringPar + Constants.RTCM31008 + Constants.StringPar + Constants.StringPar + 9) * 8;
            break;
          case "1074":
            // Each satellite takes 18 bytes plus 49 per signal, and 169 bytes are added once. For
            // example, with 2 signals and 10 satellites: (18 + 98) * 10 + 169 = 1329 bytes, or
            // 10632 bits.
            length = ((18 + 49 * Constants.GpsSig) * Constants.MaxGps + 169) * 8;
            break;
          case "1084":
            length = ((18 + 49 * Constants.GloSig) * Constants.MaxGlo + 169) * 8;
            break;
          case "1094":
            length = ((18 + 49 * Constants.GalSig) * Constants.MaxGal + 169) * 8;
            break;            
          case "1104":
            length = ((18 + 49 * Constants.QzssSig) * Constants.MaxQzss + 169) * 8;
            break;
          case "1114":
            length = ((18 + 49 * Constants.BeidouSig) * Constants.MaxBeidou + 169) * 8;
            break;
          case "1124":
            length = ((18 + 49 * Constants.SbasSig) * Constants.MaxSbas + 169) * 8;
            break;
        }
        return length;
      }
    }
  }
}
