/*
 * Pairs a satellite system with a signal and decides which pairs are valid. IsSignalForSystem is
 * the single table of valid combinations, and GenerateForAllSignals walks every system and signal
 * value, keeping the pairs that table accepts. ToString writes a pair as the system and signal
 * names joined by a slash. GetFromString reads a system name followed directly by a signal name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Globalization;

namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// Class provides operations with system and signal
    /// </summary>
	public class SysSignal
    {
        #region Properties
        /// <summary>
        /// System
        /// </summary>
		public SatSystem System { get; set; }
        /// <summary>
        /// Signal
        /// </summary>
		public Signal Signal { get; set; }
        #endregion

        /// <summary>
        /// Checks the signal to system accordance
        /// </summary>
        /// <param name="system">System</param>
        /// <param name="signal">Signal</param>
        /// <returns>True if accordance, otherwise false</returns>
		public static bool IsSignalForSystem(SatSystem system, Signal signal)
        {
            // Each case returns true only for its listed signals and otherwise breaks to the final
            // false; a signal such as P1 is valid for both GPS and GLO.
            switch (system)
            {
                case SatSystem.GPS:
                    if (signal == Signal.CA
                        || signal == Signal.P1
                        || signal == Signal.P2
                        || signal == Signal.L2C
                        || signal == Signal.L5
                        || signal == Signal.L1C)
                    {
                        return true;
                    }

                    break;
                case SatSystem.GLO:
                    if (signal == Signal.CAL1
                        || signal == Signal.P1
                        || signal == Signal.P2
                        || signal == Signal.CAL2
                        || signal == Signal.L3)
                    {
                        return true;
                    }

                    break;
                // COMPASS and BDS share one list, so both accept B1, B2 and B3.
                case SatSystem.COMPASS:
                case SatSystem.BDS:
                    if (signal == Signal.B1
                        || signal == Signal.B2
                        || signal == Signal.B3)
                    {
                        return true;
                    }

                    break;
                case SatSystem.GAL:
                    if (signal == Signal.E1
                        || signal == Signal.E5
                        || signal == Signal.E5B
                        || signal == Signal.E6
                        || signal == Signal.E5A)
                    {
                        return true;
                    }

                    break;
                case SatSystem.QZSS:
                    if (signal == Signal.CA
                        || signal == Signal.LEX
                        || signal == Signal.L2C
                        || signal == Signal.L5
                        || signal == Signal.SAIF
                        || signal == Signal.L1C)
                    {
                        return true;
                    }

                    break;
                case SatSystem.SBAS:
                    if (signal == Signal.L1
                        || signal == Signal.L5)
                    {
                        return true;
                    }

                    break;
                case SatSystem.IRNSS:
                    if (signal == Signal.L5)
                    {
                        return true;
                    }

                    break;
                // UNKN and ALL are accepted as input but match no signal, while any system value
                // not named in a case throws.
                case SatSystem.UNKN:
                case SatSystem.ALL:
                    return false;
                default:
                    throw new Exception("Unsupported Systems");
            }

            return false;
        }

        /// <summary>
        /// Generates all posible system and signal pairs
        /// </summary>
		public static IEnumerable<SysSignal> GenerateForAllSignals()
        {
            var result = new List<SysSignal>();
            // Enum.GetValues returns a typed SatSystem array, so the cast yields the values in the
            // order GetValues returns them; the null checks only guard the cast.
            var systems = Enum.GetValues(typeof(SatSystem)) as IEnumerable<SatSystem>;
            if (systems != null)
            {
                // Skipping COMPASS avoids repeating the BDS pairs, since both share one signal
                // list; ALL is still visited but adds no pairs because IsSignalForSystem returns
                // false for it.
                var visibleSystems = systems.Where(s => s != SatSystem.COMPASS && s != SatSystem.UNKN);
                foreach (var sys in visibleSystems)
                {
                    var signals = Enum.GetValues(typeof(Signal)) as IEnumerable<Signal>;
                    if (signals != null)
                    {
                        // For GPS this adds CA, P1, P2, L2C, L5 and L1C, in the order
                        // Enum.GetValues returns the signals.
                        result.AddRange(
                            signals.Where(signal => IsSignalForSystem(sys, signal))
                                   .Select(signal => new SysSignal { Signal = signal, System = sys }));
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Converts pair of system and signal to string
        /// </summary>
		public override string ToString()
        {
            // Produces text such as GPS/CA from the two enum names.
            return String.Format(CultureInfo.CurrentCulture, "{0}/{1}", System, Signal);
        }

        /// <summary>
        /// Converts string to pair of system and signal
        /// </summary>
		public static SysSignal GetFromString(string sysSignal)
        {
            // Null or empty text yields null rather than an exception.
            if (string.IsNullOrEmpty(sysSignal))
            {
                return null;
            }

            // System names are tried in enum order, and the first one that prefixes the uppercased
            // text wins; for GPSL5 the prefix GPS matches and the remaining L5 is parsed as the
            // signal.
            foreach (var name in Enum.GetNames(typeof(SatSystem)))
            {
                try
                {
                    if (sysSignal.ToUpper().StartsWith(name))
                    {
                        var system = (SatSystem)Enum.Parse(typeof(SatSystem), name);
                        // The signal part starts right after the length of the system name, so for
                        // GALE5B the signal text is E5B; because the text is uppercased, only
                        // uppercase Signal names can match.
                        return new SysSignal
                            {
                                System = system,
                                Signal = (Signal)Enum.Parse(typeof(Signal), sysSignal.ToUpper().Substring(system.ToString().Count()))
                            };
                    }
                }
                catch (Exception e)
                {
                    // An unparsable signal part, such as GPSXX, makes Enum.Parse throw; the error
                    // is written to the console and null is returned without trying later system
                    // names.
                    Console.WriteLine(e);
                    return null;
                }
            }

            // Reached when no system name is a prefix of the text.
            return null;
        }
    }
}
