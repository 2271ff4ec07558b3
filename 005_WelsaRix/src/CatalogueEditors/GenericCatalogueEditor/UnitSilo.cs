/*
 * Converts a silo type to and from its display string. GetSiloString and GetSilo must use the same
 * three strings so that a value survives a round trip. Anything unrecognised in either direction
 * throws ArgumentException.
 */
using System;

namespace WelsaRix.Units
{
    internal class UnitSilo
    {
        public enum SiloType { BaseUnits, WallUnits, Undefined };
        public SiloType Silo;

        internal static string GetSiloString(SiloType silo)
        {
            switch (silo)
            {
                case SiloType.BaseUnits:
                    return "Base Units";
                case SiloType.WallUnits:
                    return "Wall Units";
                case SiloType.Undefined:
                    return "Undefined";
                // Reached only for an integer cast to SiloType that matches none of the three
                // members.
                default:
                    throw new ArgumentException("Unrecognised silo type");
            }
        }

        /// <summary>
        /// The match is exact and case-sensitive: "base units" throws. A null string also falls to
        /// the default branch, and its message shows empty quotes.
        /// </summary>
        public static SiloType GetSilo(string silo)
        {
            switch (silo)
            {
                case "Base Units":
                    return SiloType.BaseUnits;
                case "Wall Units":
                    return SiloType.WallUnits;
                case "Undefined":
                    return SiloType.Undefined;
                default:
                    throw new ArgumentException(@"Unrecognised silo string """ + silo + @"""");
            }
        }

        public override string ToString()
        {
            return GetSiloString(Silo);
        }
    }
}
