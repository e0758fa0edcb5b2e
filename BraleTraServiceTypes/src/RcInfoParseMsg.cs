/*
 * Turns one epoch of receiver output, given as a dictionary from message code to a decoded
 * element, into a single EpochInfo. Position, velocity, accuracy, time and orientation messages
 * are written straight onto the result. Per-satellite messages are first gathered into parallel
 * string lists, where index i in every list belongs to the i-th satellite, and are merged once the
 * loop ends. The merge runs BuildSXSatellitesInfo when SX entries were found and
 * BuildSatellitesInfo otherwise. Link status text is split into LinkInfo records by
 * ParsLinkStatus, and a failing entry is printed and skipped without stopping the others.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using LocalResources.Properties;

namespace BraleTra.ServiceTypes
{
    public class RcInfoParseMsg
    {
        private static Regex dlRegEx = new Regex("^,(DLINK),(\\d),({.*})*@([0-9a-fA-F]{2})");
        /// <summary>
        /// Lazy match of one brace-delimited group: on "{a,b}{c,d}" it yields two matches, "a,b"
        /// and "c,d", rather than one match spanning "a,b}{c,d".
        /// </summary>
        private static Regex dlRegExIn = new Regex("{(.+?)}");

        /// <summary>
        /// Every case reads from the same element shape: Fields as parsed text, RawFields for SX,
        /// RawData for DL. Fields are indexed by position, so each case depends on the field order
        /// of its message.
        /// </summary>
        public static EpochInfo Parse(Dictionary<String, DecoderBuffElement> epoch)
        {
            // Orientation and Link are created here so the AR, mr and ha cases can write into
            // Orientation directly, and Link stays an empty list when no DL entry is present.
            var ei = new EpochInfo
            {
                Orientation = new OrientationInfo(),
                Link = new List<LinkInfo>()
            };
            // These lists are filled during the loop and handed to one of the two builders after
            // it; they must stay aligned by position, which is why converters below add a
            // placeholder instead of skipping bad values.
            var listSiSvId = new List<int>();
            var satSx = new List<SatInfo>();
            var listNn = new List<int>();
            var listEl = new List<string>();
            var listAz = new List<string>();
            var listEc = new List<string>();
            var listE1 = new List<string>();
            var listE2 = new List<string>();
            var listE3 = new List<string>();
            var listE5 = new List<string>();
            var listEll = new List<string>();
            var listDc = new List<string>();
            var listTc = new List<string>();
            var listSc = new List<string>();
            var listS2 = new List<string>();
            var listSs = new List<string>();

            // Keys are unique, so each code occurs at most once per epoch; where two codes write
            // the same field (AR and ha both set Heading and Pitch, mr and ha both set Bl1Info)
            // the one enumerated later wins.
            foreach (var epochPair in epoch)
            {
                // The try wraps a single entry, so an entry with too few or unparseable fields
                // throws, is reported by the catch, and the loop moves on to the next code.
                try
                {
                    switch (epochPair.Key)
                    {
                        case "PG": //Geodetic coordinates
                            // Only this case checks the field count first; an incomplete PG entry
                            // is ignored quietly instead of reaching the catch.
                            if (epochPair.Value.Fields != null && epochPair.Value.Fields.Count >= 5)
                            {
                                // Latitude and longitude arrive in radians and are stored in
                                // degrees: 0.5 rad / π * 180 gives about 28.6479.
                                ei.DecLatDouble = Double.Parse(epochPair.Value.Fields[0], CultureInfo.InvariantCulture)/
                                                  Math.PI*180;
                                ei.DecLonDouble = Double.Parse(epochPair.Value.Fields[1], CultureInfo.InvariantCulture)/
                                                  Math.PI*180;
                                // Altitude and its sigma are kept as the text received, with no
                                // parsing or rounding.
                                ei.Alt = epochPair.Value.Fields[2];
                                ei.pSigma = epochPair.Value.Fields[3];
                                ei.Sol = GetSolution(epochPair.Value.Fields[4]);
                                ei.Pg = true;
                            }
                            break;

                        case "PO": //Cartesian coordinates
                            if (epochPair.Value.Fields != null && epochPair.Value.Fields.Count >= 3)
                            {
                                // Joins the three axes as "x,y,z" with no reformatting of the
                                // numbers.
                                ei.CartesianPoint = string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}",
                                    epochPair.Value.Fields[0],
                                    epochPair.Value.Fields[1],
                                    epochPair.Value.Fields[2]);
                            }
                            break;

                        case "VG": //Velocity coordinates
                            var velocity = epochPair.Value.Fields;
                            // Speed is the horizontal magnitude of the first two velocity
                            // components: components 3 and 4 give 5. Any further components are
                            // not read.
                            var speed = Math.Sqrt(
                                Math.Pow(Double.Parse(velocity[0], CultureInfo.InvariantCulture), 2) +
                                Math.Pow(Double.Parse(velocity[1], CultureInfo.InvariantCulture), 2));
                            ei.Vel = Math.Round(speed, 8).ToString(CultureInfo.InvariantCulture);
                            break;

                        case "SG": //RMS
                            var rms = epochPair.Value.Fields;
                            // Position RMS is combined the same way from fields 0 and 1, e.g. 0.3
                            // and 0.4 give 0.5.
                            var distPos = Math.Sqrt(
                                Math.Pow(Double.Parse(rms[0], CultureInfo.InvariantCulture), 2) + 
                                Math.Pow(Double.Parse(rms[1], CultureInfo.InvariantCulture), 2));
                            ei.RmsPos = Math.Round(distPos, 8).ToString(CultureInfo.InvariantCulture);
                            // Velocity RMS uses fields 2 and 3, so an SG entry needs at least four
                            // fields or it throws here after RmsPos is already set.
                            var distVel = Math.Sqrt(Math.Pow(Double.Parse(rms[2], CultureInfo.InvariantCulture), 2) +
                                                    Math.Pow(Double.Parse(rms[3], CultureInfo.InvariantCulture), 2));
                            ei.RmsVel = Math.Round(distVel, 8).ToString(CultureInfo.InvariantCulture);
                            break;

                        case "DP": //Dilution
                            var dilution = epochPair.Value.Fields;

                            var hdop = Double.Parse(dilution[0], CultureInfo.InvariantCulture);
                            var vdop = Double.Parse(dilution[1], CultureInfo.InvariantCulture);
                            ei.Hdop = Math.Round(hdop, 8).ToString(CultureInfo.InvariantCulture);
                            ei.Vdop = Math.Round(vdop, 8).ToString(CultureInfo.InvariantCulture);
                            // PDOP is derived here rather than read: HDOP 1.2 and VDOP 1.6 give
                            // sqrt(1.44 + 2.56) = 2.
                            var pdop = Math.Sqrt(Math.Pow(hdop, 2) + Math.Pow(vdop, 2));
                            ei.Pdop = Math.Round(pdop, 8).ToString(CultureInfo.InvariantCulture);
                            break;

                        case "RT": //Time
                            var time = epochPair.Value.Fields;
                            // The field is milliseconds as an int: 3723500 becomes
                            // "01:02:03.5000000". A value beyond int range throws and leaves RTime
                            // unset.
                            var currentTime = TimeSpan.FromMilliseconds(int.Parse(time[0], CultureInfo.InvariantCulture));
                            ei.RTime = currentTime.ToString();
                            break;

                        case "RD": //Date
                            var date = epochPair.Value.Fields;
                            // The three date fields are joined with dots in the order they arrive,
                            // without padding or reordering.
                            ei.RDate = string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}", date[0], date[1], date[2]);
                            break;

                        case "TO":
                            var clockOffset = epochPair.Value.Fields;
                            var time0 = Double.Parse(clockOffset[0], CultureInfo.InvariantCulture);
                            // Round to 8 decimal places and format with the invariant culture, so
                            // the text uses a dot whatever the machine locale.
                            ei.ClockOffset = Math.Round(time0, 8).ToString(CultureInfo.InvariantCulture);
                            break;

                        case "DO":
                            var oscOffset = epochPair.Value.Fields;
                            // Scaled by 1000 before rounding: 0.0025 is stored as "2.5".
                            var offset = (Double.Parse(oscOffset[0], CultureInfo.InvariantCulture))*1000;
                            ei.OscOffset = Math.Round(offset, 8).ToString(CultureInfo.InvariantCulture);
                            break;

                        #region NavInfo

                        case "SX": //SX
                            // Each raw field pair becomes a SatInfo through FillSatInfo; SX
                            // entries switch the final merge to BuildSXSatellitesInfo.
                            satSx.AddRange(epochPair.Value.RawFields.Select(field => FillSatInfo(field[0], field[1])));
                            break;

                        case "SI": //SI
                            // SI numbers are collected only while no SX satellites exist; if SI
                            // was enumerated before SX, the collected numbers are unused because
                            // satSx is non-empty after the loop.
                            if (satSx.Count == 0)
                                listSiSvId.AddRange(epochPair.Value.Fields.Select(item => int.Parse(item,
                                    CultureInfo.InvariantCulture)));
                            break;

                        case "NN": //NN
                            // int.Parse here uses the current culture and throws on any
                            // non-integer, sending this entry to the catch.
                            listNn.AddRange(epochPair.Value.Fields.Select(int.Parse));
                            break;

                        case "EL": //EL
                            // AddIntValues keeps one entry per input value, so non-numeric values
                            // become empty strings and the satellite order stays aligned.
                            AddIntValues(listEl, epochPair.Value.Fields);
                            break;

                        case "AZ": //AZ
                            AddIntValues(listAz, epochPair.Value.Fields);
                            break;

                        case "EC":
                            AddIntValues(listEc, epochPair.Value.Fields);
                            break;

                        case "E1":
                            AddIntValues(listE1, epochPair.Value.Fields);
                            break;

                        case "E2":
                            AddIntValues(listE2, epochPair.Value.Fields);
                            break;

                        case "E3":
                            AddIntValues(listE3, epochPair.Value.Fields);
                            break;

                        case "E5":
                            AddIntValues(listE5, epochPair.Value.Fields);
                            break;

                        // The string switch is case-sensitive, so "El" is a separate message from
                        // "EL" and feeds Sn6, not Elevation.
                        case "El":
                            AddIntValues(listEll, epochPair.Value.Fields);
                            break;

                        case "DC":
                            AddIntValues(listDc, epochPair.Value.Fields);
                            break;

                        case "TC":
                            foreach (var s in epochPair.Value.Fields)
                            {
                                ushort result;
                                // Values are seconds: 3600 becomes "01:00:00". 65535 or any value
                                // that is not an unsigned 16-bit number is shown as the infinity
                                // track time followed by the hour abbreviation.
                                if (ushort.TryParse(s, out result) && result < 65535)
                                {
                                    listTc.Add(TimeSpan.FromSeconds(result).ToString());
                                }
                                else
                                {
                                    // Unlike the numeric fields, this text is formatted with the
                                    // current culture because it is built from localized
                                    // resources.
                                    listTc.Add(string.Format(CultureInfo.CurrentCulture, "{0}{1}",
                                        Constants.InfinityTrackTime,
                                        Resources.HourShort));
                                }
                            }
                            break;

                        case "SC":
                            foreach (var s in epochPair.Value.Fields)
                            {
                                ushort result;
                                // Cycle slip counts that do not parse as unsigned 16-bit numbers
                                // become "--", keeping the position for the satellite at this
                                // index.
                                listSc.Add(ushort.TryParse(s, out result)
                                    ? result.ToString(CultureInfo.InvariantCulture)
                                    : "--");
                            }
                            break;

                        case "S2":
                            foreach (var s in epochPair.Value.Fields)
                            {
                                ushort result;
                                listS2.Add(ushort.TryParse(s, out result)
                                    ? result.ToString(CultureInfo.InvariantCulture)
                                    : "--");
                            }
                            break;

                        case "SS":
                            AddIntValues(listSs, epochPair.Value.Fields);
                            break;

                        #endregion

                        case "DL": //State link
                            // The raw bytes are read as ASCII and split into one LinkInfo per
                            // brace group; this replaces the empty list set at construction.
                            ei.Link = ParsLinkStatus(Encoding.ASCII.GetString(epochPair.Value.RawData));
                            break;
                        case "GA": //Gps Acmanac
                            var gpsAlmanac = epochPair.Value.Fields;
                            // GPS almanac entries carry only the satellite number, so frequency is
                            // always 0.
                            var sv = int.Parse(gpsAlmanac[0], CultureInfo.InvariantCulture);
                            ei.Almanac.Add(new AcmanacInfo
                            {
                                system = SatSystem.GPS,
                                sv = sv,
                                freq = 0
                            });
                            break;
                        case "NA": //Glonass Acmanac
                            var glonassAlmanac = epochPair.Value.Fields;
                            var svId = int.Parse(glonassAlmanac[0], CultureInfo.InvariantCulture);
                            // GLONASS almanac entries also carry a frequency number in the second
                            // field.
                            var freqId = int.Parse(glonassAlmanac[1], CultureInfo.InvariantCulture);
                            ei.Almanac.Add(new AcmanacInfo
                            {
                                system = SatSystem.GLO,
                                sv = svId,
                                freq = freqId
                            });
                            break;

                        case "AR": //Orientation
                            // Fields are assigned one by one, so an entry that fails partway
                            // leaves the earlier orientation values set and the later ones at
                            // their previous values.
                            var orient = epochPair.Value.Fields;
                            ei.Orientation.Time = int.Parse(orient[0], CultureInfo.InvariantCulture); //Time (seconds)
                            ei.Orientation.Pitch = Double.Parse(orient[1], CultureInfo.InvariantCulture); //Pitch (degrees)
                            ei.Orientation.Roll = Double.Parse(orient[2], CultureInfo.InvariantCulture); //Roll (degrees)
                            ei.Orientation.Heading = Double.Parse(orient[3], CultureInfo.InvariantCulture); //Heading (degrees)
                            ei.Orientation.RmsPitch = Double.Parse(orient[4], CultureInfo.InvariantCulture); //Pitch (rms)
                            ei.Orientation.RmsRoll = Double.Parse(orient[5], CultureInfo.InvariantCulture); //Roll (rms)
                            ei.Orientation.RmsHeading = Double.Parse(orient[6], CultureInfo.InvariantCulture); //Heading (rms)
                            ei.Orientation.Flag = byte.Parse(orient[7], CultureInfo.InvariantCulture); //Solution flag
                            break;

                        case "mr":
                            var bl = epochPair.Value.Fields;
                            // Fields 8 to 10 hold the solution codes of the three baselines;
                            // fields 12 to 20 hold three distances per baseline. Fields 0 to 7 and
                            // 11 are not read.
                            var solType0 = GetSolution2(bl[8]);
                            var solType1 = GetSolution2(bl[9]);
                            var solType2 = GetSolution2(bl[10]);

                            var distReach0 = Double.Parse(bl[12], CultureInfo.InvariantCulture);
                            var distBywider0 = Double.Parse(bl[13], CultureInfo.InvariantCulture);
                            var distHight0 = Double.Parse(bl[14], CultureInfo.InvariantCulture);
                            var distReach1 = Double.Parse(bl[15], CultureInfo.InvariantCulture);
                            var distBywider1 = Double.Parse(bl[16], CultureInfo.InvariantCulture);
                            var distHight1 = Double.Parse(bl[17], CultureInfo.InvariantCulture);
                            var distReach2 = Double.Parse(bl[18], CultureInfo.InvariantCulture);
                            var distBywider2 = Double.Parse(bl[19], CultureInfo.InvariantCulture);
                            var distHight2 = Double.Parse(bl[20], CultureInfo.InvariantCulture);

                            // Each baseline becomes text such as "AB fixed 1.5, 0.2, 0.1",
                            // labelled AB, AC and AD in field order.
                            ei.Orientation.Bl1Info = string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}, {3}, {4}", "AB",
                                solType0, distReach0, distBywider0, distHight0);
                            ei.Orientation.Bl2Info = string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}, {3}, {4}", "AC",
                                solType1, distReach1, distBywider1, distHight1);
                            ei.Orientation.Bl3Info = string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}, {3}, {4}", "AD",
                                solType2, distReach2, distBywider2, distHight2);

                            break;

                        #region CompatibilityOldFirmwares

                        case "ha":
                            var ha = epochPair.Value.Fields;
                            // Old-firmware form: heading comes before pitch, the reverse of the AR
                            // order.
                            ei.Orientation.Heading = Double.Parse(ha[0], CultureInfo.InvariantCulture);
                            ei.Orientation.Pitch = Double.Parse(ha[1], CultureInfo.InvariantCulture);
                            // Here Bl1Info holds only the solution text, with no label or
                            // distances, overwriting any value set by mr.
                            ei.Orientation.Bl1Info = GetSolution2(ha[2]);
                            break;

                            #endregion
                    }
                }
                catch (Exception e)
                {
                    // The exception is printed and the remaining codes are still processed.
                    Console.WriteLine(e);
                }
            }

            // SX entries take priority: with any SX satellites the SI numbers are ignored, without
            // them SI drives the list. Both builders receive the same aligned attribute lists.
            ei.Satellites = satSx.Count == 0
                ? BuildSatellitesInfo(listSiSvId, listNn, listEl, listAz, listEc, listE1, listE2, listE3, listE5, listEll,
                    listDc, listTc, listSc, listS2, listSs)
                : BuildSXSatellitesInfo(satSx, listNn, listEl, listAz, listEc, listE1, listE2, listE3, listE5, listEll,
                    listDc, listTc,
                    listSc, listS2, listSs);

            return ei;
        }

        /// <summary>
        /// One output per input, in order: "12" stays "12" while "n/a" becomes "", so index i still
        /// refers to satellite i.
        /// </summary>
        private static void AddIntValues(ICollection<string> returnList, IEnumerable<string> list)
        {
            foreach (var item in list)
            {
                int result;
                returnList.Add(int.TryParse(item, out result) ? result.ToString(CultureInfo.InvariantCulture) : "");
            }
        }

        /// <summary>
        /// Maps a system code from 1 to 7 to a satellite system; any other code gives UNKN with the
        /// number kept.
        /// </summary>
        private static SatInfo FillSatInfo(int satSys, byte num)
        {
            var info = new SatInfo {Num = num};
            switch (satSys)
            {
                case 1:
                    info.System = SatSystem.GPS;
                    break;

                case 2:
                    info.System = SatSystem.GLO;
                    // For GLONASS the byte is reinterpreted as signed to get the frequency slot,
                    // so 250 becomes -6. Num still holds the raw byte until BuildSXSatellitesInfo
                    // replaces it from NN.
                    info.Freq = (sbyte) num;
                    break;

                case 3:
                    info.System = SatSystem.SBAS;
                    break;

                case 4:
                    info.System = SatSystem.GAL;
                    break;

                case 5:
                    info.System = SatSystem.QZSS;
                    break;

                case 6:
                    info.System = SatSystem.BDS;
                    break;

                case 7:
                    info.System = SatSystem.IRNSS;
                    break;

                default:
                    info.System = SatSystem.UNKN;
                    break;
            }

            return info;
        }

        /// <summary>
        /// Builds one SatInfo per SI number, deriving system and number from the SI range and
        /// filling attributes from the lists at the same index. Lists shorter than SI leave those
        /// fields at their defaults, and extra list entries are ignored.
        /// </summary>
        private static SatInfo[] BuildSatellitesInfo(IList<int> SI, IList<int> NN, IList<string> EL,
            IList<string> AZ, IList<string> EC, IList<string> E1, IList<string> E2, IList<string> E3, IList<string> E5, IList<string> El,
            IList<string> DC, IList<string> TC, IList<string> SC, IList<string> S2, IList<string> SS)
        {
            var satellites = new List<SatInfo>();
            var numGlo = 0;
            for (var i = 0; i < SI.Count; i++)
            {
                var satInfo = new SatInfo();
                var num = SI[i];
                satInfo.System = SatSystem.UNKN;
                satInfo.Num = num;
                // The ranges do not overlap, so at most one block applies. Numbers outside them
                // (0, 143 to 192, 198 to 210, above 247) stay UNKN with the raw number.
                if (num >= 1 && num <= 37)
                {
                    satInfo.System = SatSystem.GPS;
                    satInfo.Num = num;
                }
                if (num >= 38 && num <= 69)
                {
                    satInfo.System = SatSystem.GLO;
                    // GLONASS satellites take their displayed number from NN in the order they
                    // appear. When NN has no entry for this satellite, the SI number is kept.
                    if (numGlo < NN.Count)
                        satInfo.Num = NN[numGlo];
                    numGlo++;
                    // Frequency slot is the SI number minus 45: SI 40 gives -5, SI 45 gives 0, SI
                    // 69 gives 24.
                    satInfo.Freq = num - 45;
                }
                // SI 70 is GLONASS but takes no NN entry and no frequency; it still advances
                // numGlo so later GLONASS satellites read the NN entry matching their position.
                if (num == 70)
                {
                    satInfo.System = SatSystem.GLO;
                    numGlo++;
                }
                // Galileo numbers are offset by 70: SI 100 becomes Galileo 30.
                if (num >= 71 && num <= 119)
                {
                    satInfo.System = SatSystem.GAL;
                    satInfo.Num = num - 70;
                }
                if (num >= 120 && num <= 142)
                {
                    satInfo.System = SatSystem.SBAS;
                    satInfo.Num = num;
                }
                if (num >= 193 && num <= 197)
                {
                    satInfo.System = SatSystem.QZSS;
                    satInfo.Num = num;
                }
                // BeiDou numbers are offset by 210: SI 215 becomes BDS 5.
                if (num >= 211 && num <= 240)
                {
                    satInfo.System = SatSystem.BDS;
                    satInfo.Num = num - 210;
                }
                // IRNSS numbers are offset by 240: SI 243 becomes IRNSS 3.
                if (num >= 241 && num <= 247)
                {
                    satInfo.System = SatSystem.IRNSS;
                    satInfo.Num = num - 240;
                }
                // Each attribute list is read at the same index as SI, so the lists must come from
                // the receiver in the same satellite order.
                if (i < EL.Count)
                {
                    satInfo.Elevation = EL[i];
                }
                if (i < AZ.Count)
                {
                    satInfo.Azimuth = AZ[i];
                }
                if (i < EC.Count)
                {
                    satInfo.Sn1 = EC[i];
                }
                if (i < E1.Count)
                {
                    satInfo.Sn2 = E1[i];
                }
                if (i < E2.Count)
                {
                    satInfo.Sn3 = E2[i];
                }
                if (i < E3.Count)
                {
                    satInfo.Sn4 = E3[i];
                }
                if (i < E5.Count)
                {
                    satInfo.Sn5 = E5[i];
                }
                if (i < El.Count)
                {
                    satInfo.Sn6 = El[i];
                }
                if (i < DC.Count)
                {
                    satInfo.Dopler = DC[i];
                }
                if (i < SS.Count)
                {
                    satInfo.Status = SS[i];
                }
                if (i < TC.Count)
                {
                    satInfo.TrackT = TC[i];
                }
                // Cycle slip counts are attached only to GPS and GLONASS; for other systems the
                // value at this index is skipped but still consumed, keeping alignment.
                if (i < SC.Count)
                {
                    if (satInfo.System == SatSystem.GPS || satInfo.System == SatSystem.GLO)
                    {
                        satInfo.CSlipL1 = SC[i];
                    }
                }
                if (i < S2.Count)
                {
                    if (satInfo.System == SatSystem.GPS || satInfo.System == SatSystem.GLO)
                    {
                        satInfo.CSlipL2 = S2[i];
                    }
                }

                satellites.Add(satInfo);
            }
            return satellites.ToArray();
        }

        /// <summary>
        /// Same merge as BuildSatellitesInfo, but system and number already come from FillSatInfo;
        /// the SatInfo objects from SX are updated and returned as the array.
        /// </summary>
        private static SatInfo[] BuildSXSatellitesInfo(IEnumerable<SatInfo> SX, IList<int> NN, IList<string> EL,
            IList<string> AZ, IList<string> EC, IList<string> E1, IList<string> E2, IList<string> E3, IList<string> E5, IList<string> El,
            IList<string> DC, IList<string> TC, IList<string> SC, IList<string> S2, IList<string> SS)
        {
            var satellites = new List<SatInfo>();
            var numGlo = 0;
            var i = 0;
            // i advances once per SX satellite, so the attribute lists are matched by position in
            // the SX order.
            foreach (var sat in SX)
            {
                if (sat.System == SatSystem.GLO)
                {
                    // In the SX path the channel number that FillSatInfo placed in Num is replaced
                    // by the next NN entry, in the same order. When NN has no entry for this
                    // satellite, the channel number is kept.
                    if (numGlo < NN.Count)
                        sat.Num = NN[numGlo];
                    numGlo++;
                }
                if (i < EL.Count)
                {
                    sat.Elevation = EL[i];
                }
                if (i < AZ.Count)
                {
                    sat.Azimuth = AZ[i];
                }
                if (i < EC.Count)
                {
                    sat.Sn1 = EC[i];
                }
                if (i < E1.Count)
                {
                    sat.Sn2 = E1[i];
                }
                if (i < E2.Count)
                {
                    sat.Sn3 = E2[i];
                }
                if (i < E3.Count)
                {
                    sat.Sn4 = E3[i];
                }
                if (i < E5.Count)
                {
                    sat.Sn5 = E5[i];
                }
                if (i < El.Count)
                {
                    sat.Sn6 = El[i];
                }
                if (i < DC.Count)
                {
                    sat.Dopler = DC[i];
                }
                if (i < SS.Count)
                {
                    sat.Status = SS[i];
                }
                if (i < TC.Count)
                {
                    sat.TrackT = TC[i];
                }
                if (i < SC.Count)
                {
                    if (sat.System == SatSystem.GPS || sat.System == SatSystem.GLO)
                    {
                        sat.CSlipL1 = SC[i];
                    }
                }
                if (i < S2.Count)
                {
                    if (sat.System == SatSystem.GPS || sat.System == SatSystem.GLO)
                    {
                        sat.CSlipL2 = S2[i];
                    }
                }
                satellites.Add(sat);
                i++;
            }
            return satellites.ToArray();
        }

        /// <summary>
        /// Maps the PG solution code to a display label; text that does not parse leaves code at 0,
        /// giving "unknown".
        /// </summary>
        private static string GetSolution(string sol)
        {
            int code;
            int.TryParse(sol, out code);
            switch (code)
            {
                case 1:
                    return "Stand Alone";
                case 2:
                    return "DGPS (Code diff)";
                case 3:
                    return "RTK float (Phase diff)";
                case 4:
                    return "RTK fixed (Phase diff)";
                case 5:
                    return "Fixed";
                default:
                    return "unknown";
            }
        }

        /// <summary>
        /// Shorter labels for baselines; codes 4 and 5 both give "fixed", and unparseable text
        /// gives "unknown".
        /// </summary>
        private static string GetSolution2(string sol)
        {
            int code;
            int.TryParse(sol, out code);
            switch (code)
            {
                case 1:
                    return "standalone";
                case 2:
                    return "code diff";
                case 3:
                    return "float";
                case 4:
                    return "fixed";
                case 5:
                    return "fixed";
                default:
                    return "unknown";
            }
        }

        /// <summary>
        /// Finds every brace group in the message, splits it on commas, and builds a LinkInfo from
        /// each group with at least seven parts.
        /// </summary>
        public static List<LinkInfo> ParsLinkStatus(String message)
        {
            var match = dlRegExIn.Match(message);
            var listLinkInfo = new List<LinkInfo>();
            while (match.Success && match.Groups.Count >= 2)
            {
                var sp = match.Groups[1].Value.Split(',');
                // Seven parts cover port, decoder and the five mandatory values; groups with fewer
                // are skipped.
                if (sp.Count() >= 7)
                {
                    var index = 0;
                    var linkInfo = new LinkInfo();

                    var thetype = sp[index++];
                    // The first part is a one-letter port code turned into a port path; an unknown
                    // letter leaves LinkId unset.
                    switch (thetype)
                    {
                        case "A":
                            linkInfo.LinkId = "/ser/a";
                            break;
                        case "B":
                            linkInfo.LinkId = "/ser/b";
                            break;
                        case "C":
                            linkInfo.LinkId = "/ser/c";
                            break;
                        case "D":
                            linkInfo.LinkId = "/ser/d";
                            break;
                        case "E":
                            linkInfo.LinkId = "/tcp/a";
                            break;
                        case "F":
                            linkInfo.LinkId = "/tcp/b";
                            break;
                        case "G":
                            linkInfo.LinkId = "/tcp/c";
                            break;
                        case "H":
                            linkInfo.LinkId = "/tcp/d";
                            break;
                        case "I":
                            linkInfo.LinkId = "/tcp/e";
                            break;
                        case "P":
                            linkInfo.LinkId = "/tcpcl/a";
                            break;
                        case "U":
                            linkInfo.LinkId = "/usb/a";
                            break;
                        case "L":
                            linkInfo.LinkId = "/blt/a";
                            break;
                        case "g":
                            linkInfo.LinkId = "/can/a";
                            break;
                        case "V":
                            linkInfo.LinkId = "/ser/e";
                            break;
                        case "Q":
                            linkInfo.LinkId = "/tcpcl/b";
                            break;
                        case "K":
                            linkInfo.LinkId = "/blt/b";
                            break;
                    }

                    thetype = sp[index++];
                    // The second part selects the correction format; unknown letters leave both
                    // decoder fields unset.
                    switch (thetype)
                    {
                        case "R":
                            linkInfo.DecoderId = "RTCM";
                            linkInfo.DecoderIdType = "RTCM";
                            break;
                        case "T":
                            linkInfo.DecoderId = "RTCM 3.0";
                            linkInfo.DecoderIdType = "RTCM3";
                            break;
                        case "C":
                            linkInfo.DecoderId = "CMR";
                            linkInfo.DecoderIdType = "CMR";
                            break;
                        case "J":
                            linkInfo.DecoderId = "TELNEREN";
                            linkInfo.DecoderIdType = "TELNEREN";
                            break;
                        case "W":
                            linkInfo.DecoderId = "SISNeT";
                            linkInfo.DecoderIdType = "SISNET";
                            break;
                    }

                    // Parts 2 to 6 are copied as text in fixed order, e.g. "{A,T,0001,5,100,2,98}"
                    // gives port "/ser/a", decoder "RTCM 3.0", station "0001".
                    linkInfo.staionId = sp[index++];
                    linkInfo.lastMessage = sp[index++];
                    linkInfo.Messages = sp[index++];
                    linkInfo.CorrMessages = sp[index++];
                    linkInfo.QualityPersents = sp[index++];
                    // Latency and Other are optional parts 7 and 8, empty when absent; any parts
                    // after the ninth are ignored.
                    linkInfo.Latency = index < sp.Count() ? sp[index++] : string.Empty;
                    linkInfo.Other = index < sp.Count() ? sp[index] : string.Empty;

                    listLinkInfo.Add(linkInfo);
                }
                match = match.NextMatch();
            }
            return listLinkInfo;
        }

        /// <summary>
        /// Splits data at the first delimiter: CutTo("a,b,c", ",") sets cuted to "a" and returns
        /// "b,c".
        /// </summary>
        private static string CutTo(string data, string delimiter, out string cuted)
        {
            var indexOfReplacment = data.IndexOf(delimiter, StringComparison.Ordinal);

            // Without the delimiter, cuted becomes empty and the whole input is returned; an empty
            // delimiter matches at index 0 with the same result.
            if (indexOfReplacment >= 0)
            {
                cuted = data.Substring(0, indexOfReplacment);
                return data.Substring(indexOfReplacment + delimiter.Length);
            }

            cuted = "";
            return data;
        }
    }
}
