/*
 * Builds and parses a receiver static-info query. In StaticInfoPacket every item carries a %key%
 * tag. ParseStaticInfo takes one reply tagged the same way and stores its value in the matching
 * RcSettings member. Each reply needs its own call, and the return value tells whether the key was
 * recognized and stored.
 */
using System;
using System.Globalization;
using System.Linq;

namespace BraleTra.ServiceTypes
{
  public static class StandardGreisPacket {
    public static bool ParseStaticInfo(RcSettings info, string answer)
    {
      // Empty pieces are dropped, so "%model%X" splits into "model" and "X". A reply with no value
      // after the tag fails the length check and returns false.
      string[] infoParams = answer.Split(new[] { '%' }, StringSplitOptions.RemoveEmptyEntries);

      if (infoParams.Length < 2) return false;

      string data = infoParams[1].Trim();

      switch (infoParams[0])
      {
        case "id": //идентификационный номер            
          info.ID = data;
          return true;
        case "board":
          info.BoardVer = data;
          return true;
        case "ver":
          info.FWVersion = data;
          return true;
        case "model":
          info.Model = data;
          return true;
        case "hw":
          {
            int n;
            // A value that does not parse leaves Hw unchanged, yet the reply still counts as
            // handled.
            if (Int32.TryParse(data, NumberStyles.Any, CultureInfo.CurrentCulture, out n))
              info.Hw = n;
            return true;
          }
        case "ven":
          // The vendor test ignores case and matches the text anywhere in the value; anything else
          // maps to OTHER.
          info.Vendor = (data.ToUpper(CultureInfo.InvariantCulture).Contains("DRAVIRIX")) ? Vendor.DRAVIRIX : Vendor.OTHER;
          return true;
        case "ser":
          info.Serial = data;
          return true;
        default:
          return false;
      }
    }

    public static string StaticInfoPacket = "#\n%id%print,rcv/id;"
                                          + "%board%print,rcv/ver/board\r\n;"
                                          + "%ver%print,rcv/ver/main\r\n;"
                                          + "%model%print,rcv/model\r\n;"
                                          + "%hw%print,rcv/ver/hw\r\n;"
                                          + "%ven%print,rcv/vendor\r\n;"
                                          + "%ser%print,rcv/sn\r\n;";
  }
}
