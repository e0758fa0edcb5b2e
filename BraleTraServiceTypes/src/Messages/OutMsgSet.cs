/*
 * Describes the correction messages of one BaseCorrectionSet value and turns them into a device
 * command string. The constructor fills the message list, name and description for the chosen set.
 * BuildRequest writes them as "em,dev/<port>,{type/id:rate,...}": entries with a fixed rate keep
 * it, and the rest take the caller's rate. BuildCustomRequest first raises those fixed rates in
 * place, on the same OutMsg objects that GetMessages, Compare and later requests use. Compare
 * checks a message list against the set and recovers the shared rate, and GetDecoder maps a set to
 * a decoder name.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace BraleTra.ServiceTypes.Messages
{
    public class OutMsgSet
    {
        /// <summary>
        /// Name and Description are left null for the two test sets and RTX, because the
        /// constructor accepts those values without filling anything.
        /// </summary>
        public string Name;
        public string Description;

        /// <summary>
        /// List order is the order in which entries appear in the request. Each Type/MsgID pair
        /// must occur only once per set, because Compare builds a dictionary keyed on that pair and
        /// ToDictionary throws on a repeated key.
        /// </summary>
        private readonly List<OutMsg> _messages = new List<OutMsg>();
        /// <summary>
        /// Only the none set turns this on. Every other set, including the two TELNEREN sets that fill
        /// the enabling string, is sent as an explicit message list.
        /// </summary>
        private readonly bool _isDefaultEnabling;
        /// <summary>
        /// Read only by BuildRequest, and only when _isDefaultEnabling is set. It stays null for
        /// every case that does not assign it.
        /// </summary>
        private readonly string _defaultEnablingString;

        public readonly BaseCorrectionSet Type;

        /// <summary>
        /// Each entry added with IsDefaultRate keeps DefaultRate "10" whatever rate BuildRequest is
        /// later given. The "(10)" marks in each Description name exactly those entries. A value
        /// with no case throws ArgumentOutOfRangeException, so a new BaseCorrectionSet member needs
        /// its own case here.
        /// </summary>
        public OutMsgSet(BaseCorrectionSet type)
        {
            Type = type;

            switch (type)
            {
                case BaseCorrectionSet.none:
                    Name = "None";
                    Description = "None";

                    _isDefaultEnabling = true;
                    _defaultEnablingString = @"";
                    break;
                case BaseCorrectionSet.dgps_rtcm_1_31_3:
                    Name = "DGPS RTCM {1,31,3}";
                    Description = "1,31,3(10)";

                    _messages.Add(new OutMsg { Type = MessageType.rtcm, MsgID = "1" });
                    _messages.Add(new OutMsg { Type = MessageType.rtcm, MsgID = "31" }); 
                    _messages.Add(new OutMsg { Type = MessageType.rtcm, MsgID = "3", IsDefaultRate = true, DefaultRate = "10" });
                    break;
                case BaseCorrectionSet.dgps_rtcm_41_3:
                    Name = "DGPS RTCM {41,3}";
                    Description = "41,3(10)";

                    _messages.Add(new OutMsg { Type = MessageType.rtcm, MsgID = "41" });
                    _messages.Add(new OutMsg { Type = MessageType.rtcm, MsgID = "3", IsDefaultRate = true, DefaultRate = "10" });
                    break;
                case BaseCorrectionSet.dgps_rtcm_9_34_3:
                    Name = "DGPS RTCM {9,34,3}";
                    Description = "9,34,3(10)";

                    _messages.Add(new OutMsg { Type = MessageType.rtcm, MsgID = "9" });
                    _messages.Add(new OutMsg { Type = MessageType.rtcm, MsgID = "34" });
                    _messages.Add(new OutMsg { Type = MessageType.rtcm, MsgID = "3", IsDefaultRate = true, DefaultRate = "10" });
                    break;
                case BaseCorrectionSet.rtk_rtcm_18_19_22_3:
                    Name = "RTK RTCM {18,19,22,3}";
                    Description = "18,19,22(10),3(10)";

                    _messages.Add(new OutMsg { Type = MessageType.rtcm, MsgID = "18" });
                    _messages.Add(new OutMsg { Type = MessageType.rtcm, MsgID = "19" });
                    _messages.Add(new OutMsg { Type = MessageType.rtcm, MsgID = "22", IsDefaultRate = true, DefaultRate = "10" });
                    _messages.Add(new OutMsg { Type = MessageType.rtcm, MsgID = "3", IsDefaultRate = true, DefaultRate = "10" });
                    break;
                case BaseCorrectionSet.rtk_rtcm_20_21_22_3:
                    Name = "RTK RTCM {20,21,22,3}";
                    Description = "20,21,22(10),3(10)";

                    _messages.Add(new OutMsg { Type = MessageType.rtcm, MsgID = "20" });
                    _messages.Add(new OutMsg { Type = MessageType.rtcm, MsgID = "21" });
                    _messages.Add(new OutMsg { Type = MessageType.rtcm, MsgID = "22", IsDefaultRate = true, DefaultRate = "10" });
                    _messages.Add(new OutMsg { Type = MessageType.rtcm, MsgID = "3", IsDefaultRate = true, DefaultRate = "10" });
                    break;
                case BaseCorrectionSet.rtk_rtcm_18_19_23_24:
                    Name = "RTK RTCM {18,19,23,24}";
                    Description = "18,19,23(10),24(10)";

                    _messages.Add(new OutMsg { Type = MessageType.rtcm, MsgID = "18" });
                    _messages.Add(new OutMsg { Type = MessageType.rtcm, MsgID = "19" });
                    _messages.Add(new OutMsg { Type = MessageType.rtcm, MsgID = "23", IsDefaultRate = true, DefaultRate = "10" });
                    _messages.Add(new OutMsg { Type = MessageType.rtcm, MsgID = "24", IsDefaultRate = true, DefaultRate = "10" });
                    break;
                case BaseCorrectionSet.rtk_rtcm_20_21_23_24:
                    Name = "RTK RTCM {20,21,23,24}";
                    Description = "20,21,23(10),24(10)";

                    _messages.Add(new OutMsg { Type = MessageType.rtcm, MsgID = "20" });
                    _messages.Add(new OutMsg { Type = MessageType.rtcm, MsgID = "21" });
                    _messages.Add(new OutMsg { Type = MessageType.rtcm, MsgID = "23", IsDefaultRate = true, DefaultRate = "10" });
                    _messages.Add(new OutMsg { Type = MessageType.rtcm, MsgID = "24", IsDefaultRate = true, DefaultRate = "10" });
                    break;
                case BaseCorrectionSet.rtk_rtcm3_GDmin:
                    Name = "RTK RTCM3 GD min";
                    Description = "1003,1006(10),1008(10),1033(10)";

                    // The list order, not the Description order, decides the request order: 1003
                    // is described first here but added last, so it is sent after the three
                    // fixed-rate entries.
                    _messages.Add(new OutMsg { Type = MessageType.rtcm3, MsgID = "1006", IsDefaultRate = true, DefaultRate = "10" });
                    _messages.Add(new OutMsg { Type = MessageType.rtcm3, MsgID = "1008", IsDefaultRate = true, DefaultRate = "10" });
                    _messages.Add(new OutMsg { Type = MessageType.rtcm3, MsgID = "1033", IsDefaultRate = true, DefaultRate = "10" });
                    _messages.Add(new OutMsg { Type = MessageType.rtcm3, MsgID = "1003" });
                    break;
                case BaseCorrectionSet.rtk_rtcm3_GDmax:
                    Name = "RTK RTCM3 GD full";
                    Description = "1004,1006(10),1008(10),1033(10)";
                    
                    _messages.Add(new OutMsg { Type = MessageType.rtcm3, MsgID = "1006", IsDefaultRate = true, DefaultRate = "10" });
                    _messages.Add(new OutMsg { Type = MessageType.rtcm3, MsgID = "1008", IsDefaultRate = true, DefaultRate = "10" });
                    _messages.Add(new OutMsg { Type = MessageType.rtcm3, MsgID = "1033", IsDefaultRate = true, DefaultRate = "10" });
                    _messages.Add(new OutMsg { Type = MessageType.rtcm3, MsgID = "1004" });
                    break;
                case BaseCorrectionSet.rtk_rtcm3_GGDmin:
                    Name = "RTK RTCM3 GGD min";
                    Description = "1003,1011,1006(10),1008(10),1033(10)";
                    
                    _messages.Add(new OutMsg { Type = MessageType.rtcm3, MsgID = "1006", IsDefaultRate = true, DefaultRate = "10" });
                    _messages.Add(new OutMsg { Type = MessageType.rtcm3, MsgID = "1008", IsDefaultRate = true, DefaultRate = "10" });
                    _messages.Add(new OutMsg { Type = MessageType.rtcm3, MsgID = "1033", IsDefaultRate = true, DefaultRate = "10" });
                    _messages.Add(new OutMsg { Type = MessageType.rtcm3, MsgID = "1003" });
                    _messages.Add(new OutMsg { Type = MessageType.rtcm3, MsgID = "1011" });
                    break;
                case BaseCorrectionSet.rtk_rtcm3_GGDmax:
                    Name = "RTK RTCM3 GGD full";
                    Description = "1004,1012,1006(10),1008(10),1033(10)";
                    
                    _messages.Add(new OutMsg { Type = MessageType.rtcm3, MsgID = "1006", IsDefaultRate = true, DefaultRate = "10" });
                    _messages.Add(new OutMsg { Type = MessageType.rtcm3, MsgID = "1008", IsDefaultRate = true, DefaultRate = "10" });
                    _messages.Add(new OutMsg { Type = MessageType.rtcm3, MsgID = "1033", IsDefaultRate = true, DefaultRate = "10" });
                    _messages.Add(new OutMsg { Type = MessageType.rtcm3, MsgID = "1004" });
                    _messages.Add(new OutMsg { Type = MessageType.rtcm3, MsgID = "1012" });
                    break;
                case BaseCorrectionSet.rtk_rtcm3_GGDmax_EPH:
                    Name = "RTK RTCM3 GGD full eph";
                    Description = "1004,1012,1019,1020,1006(10),1008(10),1033(10)";
                    
                    _messages.Add(new OutMsg { Type = MessageType.rtcm3, MsgID = "1006", IsDefaultRate = true, DefaultRate = "10" });
                    _messages.Add(new OutMsg { Type = MessageType.rtcm3, MsgID = "1008", IsDefaultRate = true, DefaultRate = "10" });
                    _messages.Add(new OutMsg { Type = MessageType.rtcm3, MsgID = "1033", IsDefaultRate = true, DefaultRate = "10" });
                    _messages.Add(new OutMsg { Type = MessageType.rtcm3, MsgID = "1004" });
                    _messages.Add(new OutMsg { Type = MessageType.rtcm3, MsgID = "1012" });
                    _messages.Add(new OutMsg { Type = MessageType.rtcm3, MsgID = "1019" });
                    _messages.Add(new OutMsg { Type = MessageType.rtcm3, MsgID = "1020" });
                    break;
                case BaseCorrectionSet.rtk_rtcm3_all_sys:
                    Name = "RTK RTCM3 MSM";
                    Description = "1074,1084,1094,1104,1114,1124,1006(10),1008(10)";

                    _messages.Add(new OutMsg { Type = MessageType.rtcm3, MsgID = "1006", IsDefaultRate = true, DefaultRate = "10" });
                    _messages.Add(new OutMsg { Type = MessageType.rtcm3, MsgID = "1008", IsDefaultRate = true, DefaultRate = "10" });
                    _messages.Add(new OutMsg { Type = MessageType.rtcm3, MsgID = "1074" });
                    _messages.Add(new OutMsg { Type = MessageType.rtcm3, MsgID = "1084" });
                    _messages.Add(new OutMsg { Type = MessageType.rtcm3, MsgID = "1094" });
                    _messages.Add(new OutMsg { Type = MessageType.rtcm3, MsgID = "1104" });
                    _messages.Add(new OutMsg { Type = MessageType.rtcm3, MsgID = "1114" });
                    _messages.Add(new OutMsg { Type = MessageType.rtcm3, MsgID = "1124" });
                    break;
                case BaseCorrectionSet.rtk_rtcm3_0:
                    Name = "RTK RTCM3 3.0";
                    Description = "1003,1011,1005(10),1007(10),1033(10)";
                    
                    _messages.Add(new OutMsg { Type = MessageType.rtcm3, MsgID = "1003" });
                    _messages.Add(new OutMsg { Type = MessageType.rtcm3, MsgID = "1011" });
                    _messages.Add(new OutMsg { Type = MessageType.rtcm3, MsgID = "1005", IsDefaultRate = true, DefaultRate = "10" });
                    _messages.Add(new OutMsg { Type = MessageType.rtcm3, MsgID = "1007", IsDefaultRate = true, DefaultRate = "10" });
                    _messages.Add(new OutMsg { Type = MessageType.rtcm3, MsgID = "1033", IsDefaultRate = true, DefaultRate = "10" });
                    break;
                case BaseCorrectionSet.rtk_cmr_10_0_1:
                    Name = "RTK CMR {10,0,1}";
                    Description = "10, 0, 1(10)";

                    _messages.Add(new OutMsg { Type = MessageType.cmr, MsgID = "10" });
                    _messages.Add(new OutMsg { Type = MessageType.cmr, MsgID = "0" });
                    _messages.Add(new OutMsg { Type = MessageType.cmr, MsgID = "1", IsDefaultRate = true, DefaultRate = "10" });
                    break;
                case BaseCorrectionSet.rtk_cmr_10_0_9:
                    Name = "RTK CMR+ {10,0,9}";
                    Description = "10, 0, 9(10)";

                    _messages.Add(new OutMsg { Type = MessageType.cmr, MsgID = "10" });
                    _messages.Add(new OutMsg { Type = MessageType.cmr, MsgID = "0" });
                    _messages.Add(new OutMsg { Type = MessageType.cmr, MsgID = "9", IsDefaultRate = true, DefaultRate = "10" });
                    break;
                case BaseCorrectionSet.rtk_telneren_min:

                    _defaultEnablingString = @"/msg/rtk/telneren/min";

                    Name = "RTK TELNEREN min";
                    Description = "RT, GT,NT,SX,SI,rc,cp,2r,2p,BI,ET";

                    _messages.Add(new OutMsg { Type = MessageType.telneren, MsgID = "RT" });
                    _messages.Add(new OutMsg { Type = MessageType.telneren, MsgID = "GT" });
                    _messages.Add(new OutMsg { Type = MessageType.telneren, MsgID = "NT" });
                    _messages.Add(new OutMsg { Type = MessageType.telneren, MsgID = "SX" });
                    _messages.Add(new OutMsg { Type = MessageType.telneren, MsgID = "SI" });
                    _messages.Add(new OutMsg { Type = MessageType.telneren, MsgID = "rc" });
                    _messages.Add(new OutMsg { Type = MessageType.telneren, MsgID = "cp" });
                    _messages.Add(new OutMsg { Type = MessageType.telneren, MsgID = "2r" });
                    _messages.Add(new OutMsg { Type = MessageType.telneren, MsgID = "2p" });
                    _messages.Add(new OutMsg { Type = MessageType.telneren, MsgID = "BI" });
                    _messages.Add(new OutMsg { Type = MessageType.telneren, MsgID = "ET" });
                    break;
                case BaseCorrectionSet.rtk_telneren_max:

                    _defaultEnablingString = @"/msg/rtk/telneren/max";

                    Name = "RTK TELNEREN max";
                    Description = "RT, GT,NT,SX,SI,rc,cp,DC,EC,2r,2p,D2,E2,BI,ET";

                    _messages.Add(new OutMsg { Type = MessageType.telneren, MsgID = "RT" });
                    _messages.Add(new OutMsg { Type = MessageType.telneren, MsgID = "GT" });
                    _messages.Add(new OutMsg { Type = MessageType.telneren, MsgID = "NT" });
                    _messages.Add(new OutMsg { Type = MessageType.telneren, MsgID = "SX" });
                    _messages.Add(new OutMsg { Type = MessageType.telneren, MsgID = "SI" });
                    _messages.Add(new OutMsg { Type = MessageType.telneren, MsgID = "rc" });
                    _messages.Add(new OutMsg { Type = MessageType.telneren, MsgID = "cp" });
                    _messages.Add(new OutMsg { Type = MessageType.telneren, MsgID = "DC" });
                    _messages.Add(new OutMsg { Type = MessageType.telneren, MsgID = "EC" });
                    _messages.Add(new OutMsg { Type = MessageType.telneren, MsgID = "2r" });
                    _messages.Add(new OutMsg { Type = MessageType.telneren, MsgID = "2p" });
                    _messages.Add(new OutMsg { Type = MessageType.telneren, MsgID = "D2" });
                    _messages.Add(new OutMsg { Type = MessageType.telneren, MsgID = "E2" });
                    _messages.Add(new OutMsg { Type = MessageType.telneren, MsgID = "BI" });
                    _messages.Add(new OutMsg { Type = MessageType.telneren, MsgID = "ET" });
                    break;
                case BaseCorrectionSet.rtk_rtcm3_all_sys_1230:
                    Name = "RTK RTCM3 MSM Мах";
                    Description = "1074,1084,1094,1114,1124,1230,1005(10),1007(10),1033(10)";
                    _messages.Add(new OutMsg { Type = MessageType.rtcm3, MsgID = "1005", IsDefaultRate = true, DefaultRate = "10" });
                    _messages.Add(new OutMsg { Type = MessageType.rtcm3, MsgID = "1007", IsDefaultRate = true, DefaultRate = "10" });
                    _messages.Add(new OutMsg { Type = MessageType.rtcm3, MsgID = "1033", IsDefaultRate = true, DefaultRate = "10" });
                    _messages.Add(new OutMsg { Type = MessageType.rtcm3, MsgID = "1074" });
                    _messages.Add(new OutMsg { Type = MessageType.rtcm3, MsgID = "1084" });
                    _messages.Add(new OutMsg { Type = MessageType.rtcm3, MsgID = "1094" });
                    _messages.Add(new OutMsg { Type = MessageType.rtcm3, MsgID = "1114" });
                    _messages.Add(new OutMsg { Type = MessageType.rtcm3, MsgID = "1124" });
                    _messages.Add(new OutMsg { Type = MessageType.rtcm3, MsgID = "1230" });
                    break;
                // The test sets and RTX build an empty set with no name, no messages and no
                // enabling string. BuildRequest then gives "em,dev/<port>,{}", and SetMaxLength is
                // 0.
                case BaseCorrectionSet.rtk_cmr_10_0_1_test_1:
                case BaseCorrectionSet.rtk_cmr_10_0_1_test_0:
                case BaseCorrectionSet.RTX:
                    break;
                default:
                    throw new ArgumentOutOfRangeException(@"type");
            }
        }

        /// <summary>
        /// Returns the live list, not a copy. Changes made through it alter this set's requests and
        /// comparisons, and rates changed by BuildCustomRequest show up in it.
        /// </summary>
        public List<OutMsg> GetMessages()
        {
            return _messages;
        }

        /// <summary>
        /// Builds "em,dev/&lt;port&gt;,&lt;messages&gt;". For the none set, the message part is the
        /// enabling string, a colon and rate. For every other set, each entry is written as
        /// type/id:rate inside braces, separated by commas, in list order. Both port and rate are
        /// inserted as given, without parsing. Example: dgps_rtcm_41_3 with port "a" and rate "1"
        /// gives em,dev/a,{T/41:1,T/3:10}, where T is the formatted text of MessageType.rtcm.
        /// </summary>
        public string BuildRequest(string port, string rate)
        {
            var messages = "";

            if (_isDefaultEnabling)
            {
                messages = _defaultEnablingString + @":" + rate;
            }
            else
            {
                messages += @"{";

                // first keeps a comma off the front: a separator goes before every entry except
                // the first.
                bool first = true;
                foreach (var msg in _messages)
                {
                    if (!first)
                        messages += @",";

                    first = false;

                    // A fixed-rate entry ignores the caller's rate. After BuildCustomRequest, its
                    // DefaultRate may no longer be "10".
                    var useRate = msg.IsDefaultRate ? msg.DefaultRate : rate;

                    messages += string.Format(CultureInfo.InvariantCulture, @"{0}/{1}:{2}", msg.Type, msg.MsgID, useRate);
                }

                // A set with no messages still gets both braces, giving "{}".
                messages += @"}";
            }

            return string.Format(CultureInfo.InvariantCulture, @"em,dev/{0},{1}", port, messages);
        }

        /// <summary>
        /// Gives the same command as BuildRequest, but first lets an integer rate replace the fixed
        /// rates it exceeds. The change is stored in the OutMsg objects, so it persists for later
        /// BuildRequest, Compare and GetMessages calls on this instance. A rate that does not parse
        /// as an int, such as "0.5", leaves the fixed rates untouched and is still passed to
        /// BuildRequest as text.
        /// </summary>
        public string BuildCustomRequest(string port, string rate)
        {
            int customRate;
            if (int.TryParse(rate, NumberStyles.Any, CultureInfo.InvariantCulture, out customRate))
            {
                ChangeDefaultRate(customRate);
            }

            return BuildRequest(port, rate);
        }

        /// <summary>
        /// Each fixed-rate entry takes rate when rate is greater than its current DefaultRate;
        /// otherwise it is reset to "10". Example: starting at "10", rate 20 gives "20". A later
        /// call with rate 15 compares 15 against 20 and gives "10", so the value does not stay at
        /// the larger rate. Entries whose DefaultRate does not parse as an int are left as they
        /// are.
        /// </summary>
        private void ChangeDefaultRate(int rate)
        {
            int defaultRate;

            // Only entries with IsDefaultRate are touched. The others keep taking the caller's
            // rate in BuildRequest.
            foreach (var msg in _messages.Where(m => m.IsDefaultRate))
            {
                if (int.TryParse(msg.DefaultRate, NumberStyles.Any, CultureInfo.InvariantCulture, out defaultRate))
                {
                    msg.DefaultRate = rate > defaultRate ? rate.ToString(CultureInfo.InvariantCulture) : "10";
                }
            }
        }

        /// <summary>
        /// Сравнить предоставленный список с сообщениями в наборе.
        /// </summary>
        /// <param name="list">Список для сравнения.</param>
        /// <param name="rate">Общая скорость.</param>
        /// <returns>При совпадении - true.</returns>
        public bool Compare(List<OutMsg> list, out double rate)
        {
            // rate starts at 1 and stays 1 when the list has no entry that takes the shared rate,
            // for example an empty list checked against an empty set. rate is written even when
            // the result is false, holding the first shared rate seen.
            rate = 1;
            bool rateIsSet = false;

            bool isEqual = true;

            // Keys are the type and id joined with "/". The same form is used for list entries, so
            // matching ignores every other field of an OutMsg.
            var actualMsg = _messages.ToDictionary(msg => msg.Type + "/" + msg.MsgID);

            foreach (var msg in list)
            {
                var checkKey = msg.Type + "/" + msg.MsgID;

                // Any list entry that is not in the set fails the comparison at once.
                if (!actualMsg.ContainsKey(checkKey))
                {
                    isEqual = false;
                    break;
                }
                
                // Entries that take the shared rate must all agree: the first one fixes rate and
                // the rest are checked against it. With a tolerance of double.Epsilon this is an
                // exact match in practice, so "1" and "1.0" agree but "1" and "1.0001" do not.
                if (!actualMsg[checkKey].IsDefaultRate)
                {
                    if (!rateIsSet)
                    {
                        // double.Parse throws FormatException when Rate is not a number, so a
                        // malformed entry raises instead of returning false.
                        rate = double.Parse(msg.Rate, CultureInfo.InvariantCulture);
                        rateIsSet = true;
                        continue;
                    }

                    if (Math.Abs(double.Parse(msg.Rate, CultureInfo.InvariantCulture) - rate) > double.Epsilon)
                    {
                        isEqual = false;
                        break;
                    }
                }
                else
                {
                    // A fixed-rate entry must match the set's current DefaultRate, which
                    // BuildCustomRequest may have moved away from 10.
                    if (Math.Abs(double.Parse(msg.Rate, CultureInfo.InvariantCulture) -
                                 double.Parse(actualMsg[checkKey].DefaultRate, CultureInfo.InvariantCulture)) > double.Epsilon)
                    {
                        isEqual = false;
                        break;
                    }
                }
            }

            // The loop only proves that the list is a subset of the set; this count makes it cover
            // every message as well. Distinct collapses repeats, so a duplicate entry with an
            // agreeing rate still matches. Example: against dgps_rtcm_41_3, a list holding only
            // rtcm/41 at "1" passes the loop, but 1 distinct key is not 2, so the result is false.
            // After an early break, the && skips this count.
            if (isEqual && list.Select(m => m.Type + "/" + m.MsgID).Distinct().Count() != actualMsg.Count)
                isEqual = false;

            return isEqual;
        }

        /// <summary>
        /// Maps a set to the name of the decoder that reads its stream. The test sets, none and any
        /// other unlisted value return "none".
        /// </summary>
        public static string GetDecoder(BaseCorrectionSet type)
        {
            switch (type)
            {
                case BaseCorrectionSet.dgps_rtcm_1_31_3:
                case BaseCorrectionSet.dgps_rtcm_9_34_3:
                case BaseCorrectionSet.dgps_rtcm_41_3:
                case BaseCorrectionSet.rtk_rtcm_18_19_22_3:
                case BaseCorrectionSet.rtk_rtcm_20_21_22_3:
                case BaseCorrectionSet.rtk_rtcm_18_19_23_24:
                case BaseCorrectionSet.rtk_rtcm_20_21_23_24:
                    return "rtcm";
                case BaseCorrectionSet.rtk_rtcm3_GDmin:
                case BaseCorrectionSet.rtk_rtcm3_GDmax:
                case BaseCorrectionSet.rtk_rtcm3_GGDmin:
                case BaseCorrectionSet.rtk_rtcm3_GGDmax:
                case BaseCorrectionSet.rtk_rtcm3_GGDmax_EPH:
                case BaseCorrectionSet.rtk_rtcm3_0:
                case BaseCorrectionSet.rtk_rtcm3_all_sys:
                case BaseCorrectionSet.rtk_rtcm3_all_sys_1230:
                    return "rtcm3";
                case BaseCorrectionSet.rtk_cmr_10_0_1:
                case BaseCorrectionSet.rtk_cmr_10_0_9:
                    return "cmr";
                case BaseCorrectionSet.rtk_telneren_min:
                case BaseCorrectionSet.rtk_telneren_max:
                    return "telneren";
                default:
                    return "none";
            }
        }

        /// <summary>
        /// Only corrSet.CorrectionSet decides the result; the other members of corrSet have no
        /// effect.
        /// </summary>
        public static string GetDecoder(BaseCorrectionSetFreq corrSet)
        {
            return GetDecoder(corrSet.CorrectionSet);
        }

        /// <summary>
        /// Adds up Length over every message in the set. The result is 0 for the none, test and RTX
        /// sets, which hold no messages.
        /// </summary>
        public int SetMaxLength
        {
            get
            {
                return _messages.Sum(message => message.Length);
            }
        }

    }
}
