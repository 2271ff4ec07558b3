/*
 * Converts the door hinging option between its enum value, the single letter L, R, N or A used in
 * definitions, and a display name, and keeps one shared DoorHinging object per value. Omit marks
 * an absent option and is written as "[Omit]". Reading a letter is strict and case-sensitive.
 */
using System;
using System.Linq;

namespace WelsaRix.Doors
{
    class DoorHinging
    {
        /// <summary>
        /// Omit is the first member and so the default of any DoorHingingType field.
        /// </summary>
        public enum DoorHingingType { Omit, Left, Right, None, Automatic }
        public DoorHingingType HingingType;
        /// <summary>
        /// Exactly one instance per enum member, handed out by GetHingingObject.
        /// </summary>
        private static readonly DoorHinging[] HingingSingletons = {
            new DoorHinging { HingingType = DoorHingingType.Omit  },
            new DoorHinging { HingingType = DoorHingingType.Left   },
            new DoorHinging { HingingType = DoorHingingType.Right  },
            new DoorHinging { HingingType = DoorHingingType.None  },
            new DoorHinging { HingingType = DoorHingingType.Automatic  },
        };

        /// <summary>
        /// Protected, so only this class and its subclasses can construct instances.
        /// </summary>
        protected DoorHinging()
        {
        }

        public override String ToString()
        {
            // Display text; Omit reuses the "[Omit]" marker.
            switch (HingingType)
            {
                case DoorHingingType.Omit:
                    {
                        return GetDoorHingingString(HingingType);
                    }
                case DoorHingingType.Left:
                    {
                        return "Left";
                    }
                case DoorHingingType.Right:
                    {
                        return "Right";
                    }
                case DoorHingingType.None:
                    {
                        return "None";
                    }
                case DoorHingingType.Automatic:
                    {
                        return "Automatic";
                    }
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
        // To string
        internal static String GetDoorHingingString(DoorHingingType doorHinging)
        {
            // Inverse of GetDoorHinging: converting any of the five members to text and back
            // returns the same member; other values throw.
            switch (doorHinging)
            {
                case DoorHingingType.Omit:
                    {
                        return "[Omit]";
                    }
                case DoorHingingType.Left:
                    {
                        return "L";
                    }
                case DoorHingingType.Right:
                    {
                        return "R";
                    }
                case DoorHingingType.None:
                    {
                        return "N";
                    }
                case DoorHingingType.Automatic:
                    {
                        return "A";
                    }
                default:
                    throw new ArgumentException("Unrecognised door hinging type");
            }
        }
        // From string
        public static DoorHingingType GetDoorHinging(String doorHinging)
        {
            // Matching is exact, so "l" throws; DoorArrangementPropertyDefinition.Parse
            // upper-cases first and only passes the four letters. Any other text, such as a
            // DoorHinging XML node with unexpected content, throws here rather than falling back
            // to Omit.
            switch (doorHinging)
            {
                case "[Omit]":
                    {
                        return DoorHingingType.Omit;
                    }
                case "L":
                    {
                        return DoorHingingType.Left;
                    }
                case "R":
                    {
                        return DoorHingingType.Right;
                    }
                case "N":
                    {
                        return DoorHingingType.None;
                    }
                case "A":
                    {
                        return DoorHingingType.Automatic;
                    }
                default:
                    {
                        throw new ArgumentException("Unrecognised door hinging string \"" + doorHinging + "\"");
                    }
            }
        }
        // Retrieves the Singleton for the specified hinging type
        public static DoorHinging GetHingingObject(DoorHingingType type)
        {
            // Single throws when no singleton has the given type.
            return HingingSingletons.Single(h => h.HingingType == type);
        }
    }
}
