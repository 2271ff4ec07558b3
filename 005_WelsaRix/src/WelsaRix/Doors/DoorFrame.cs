/*
 * Maps the door frame option between its enum value, the digit used after F in definitions, and a
 * display name, and hands out one shared DoorFrame object per value. Omit stands for an absent
 * option and is written as "[Omit]".
 */
using System;
using System.Linq;

namespace WelsaRix.Doors
{
    class DoorFrame
    {
        /// <summary>
        /// Omit is the first member, so it is also the default value of any DoorFrameType field.
        /// </summary>
        public enum DoorFrameType { Omit, Default, ForceOn, ForceOff }
        public DoorFrameType FrameType;

        /// <summary>
        /// One instance per enum member; GetFrameObject returns these instead of creating new ones.
        /// </summary>
        private static readonly DoorFrame[] FrameSingletons = {
            new DoorFrame { FrameType = DoorFrameType.Omit },
            new DoorFrame { FrameType = DoorFrameType.Default },
            new DoorFrame { FrameType = DoorFrameType.ForceOn },
            new DoorFrame { FrameType = DoorFrameType.ForceOff }
        };

        /// <summary>
        /// Protected, so only this class and its subclasses can construct instances.
        /// </summary>
        protected DoorFrame()
        {
        }
        internal static String GetDoorFrameString(DoorFrameType doorFrame)
        {
            // Throws for a value outside the four members, for example an integer cast to the
            // enum.
            switch (doorFrame)
            {
                case DoorFrameType.Omit:
                    {
                        return "[Omit]";
                    }
                case DoorFrameType.Default:
                    {
                        return "0";
                    }
                case DoorFrameType.ForceOn:
                    {
                        return "1";
                    }
                case DoorFrameType.ForceOff:
                    {
                        return "2";
                    }
                default:
                    throw new ArgumentException("Unrecognised door frame type");
            }
        }
        // From string
        public static DoorFrameType GetDoorFrame(String doorFrame)
        {
            // Unlike the hinging converter, an unknown or null string does not throw but falls
            // back to Omit, so an unrecognised F suffix is dropped.
            switch (doorFrame)
            {
                case "[Omit]":
                    {
                        return DoorFrameType.Omit;
                    }
                case "0":
                    {
                        return DoorFrameType.Default;
                    }
                case "1":
                    {
                        return DoorFrameType.ForceOn;
                    }
                case "2":
                    {
                        return DoorFrameType.ForceOff;
                    }
                default:
                    {
                        return DoorFrameType.Omit;
                    }
            }
        }
        public override String ToString()
        {
            // Display text; Omit reuses the "[Omit]" marker.
            switch (FrameType)
            {
                case DoorFrameType.Omit:
                    {
                        return GetDoorFrameString(FrameType);
                    }
                case DoorFrameType.Default:
                    {
                        return "Default";
                    }
                case DoorFrameType.ForceOn:
                    {
                        return "Force On";
                    }
                case DoorFrameType.ForceOff:
                    {
                        return "Force Off";
                    }
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
        // Retrieves the Singleton for the specified frame type
        public static DoorFrame GetFrameObject(DoorFrameType type)
        {
            // Single throws if the type matches no singleton.
            return FrameSingletons.Single(h => h.FrameType == type);
        }

    }
}
