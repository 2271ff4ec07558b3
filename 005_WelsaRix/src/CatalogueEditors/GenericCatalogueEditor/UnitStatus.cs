/*
 * Holds a unit's status as one of three values and converts it to and from its display name.
 * GetStatusString and GetStatus are inverses for the three names, and each throws
 * ArgumentException for anything else. ToString returns the name of the current Status.
 */
using System;

namespace WelsaRix.Units
{
    internal class UnitStatus
    {
        public enum StatusType { Active, Pending, Discontinued };
        public StatusType Status;

        internal static string GetStatusString(StatusType status)
        {
            switch (status)
            {
                case StatusType.Active:
                    return "Active";
                case StatusType.Pending:
                    return "Pending";
                case StatusType.Discontinued:
                    return "Discontinued";
                default:
                    throw new ArgumentException("Unrecognised status type");
            }
        }

        public static StatusType GetStatus(string status)
        {
            // Matching is exact and case-sensitive: "active" throws, and null also falls to the
            // default case and throws.
            switch (status)
            {
                case "Active":
                    return StatusType.Active;
                case "Pending":
                    return StatusType.Pending;
                case "Discontinued":
                    return StatusType.Discontinued;
                default:
                    throw new ArgumentException(@"Unrecognised status string """ + status + @"""");
            }
        }

        public override string ToString()
        {
            return GetStatusString(Status);
        }
    }
}
