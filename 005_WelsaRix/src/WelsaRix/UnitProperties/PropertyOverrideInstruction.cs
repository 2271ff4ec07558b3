/*
 * Holds one pending change for one indexed property: leave it, remove its override, or set a new
 * override text. The one-argument constructor refuses NewOverride because that type needs text,
 * while the two-argument one accepts any type; ToString gives the text shown by
 * PropertyOverrideInstructions.ToString.
 */
using System;

namespace WelsaRix.UnitProperties
{
    class PropertyOverrideInstruction
    {
        public InstructionType Type;
        public string Override;

        public PropertyOverrideInstruction(InstructionType type)
        {
            if (type == InstructionType.NewOverride)
                throw new Exception("Wrong constructor called - an Override string is needed for PropertyOverrideInstruction.InstructionType NewOverride");
            Type = type;
        }

        public PropertyOverrideInstruction(InstructionType type, string overrideText)
        {
            Type = type;
            Override = overrideText;
        }

        public PropertyOverrideInstruction(PropertyOverrideInstruction other)
        {
            Type = other.Type;
            Override = other.Override;
        }

        public override string ToString()
        {
            switch (Type)
            {
                case InstructionType.NoChange: return "[No Change]";
                case InstructionType.Remove: return "[Removed]";
                case InstructionType.NewOverride: return Override;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public enum InstructionType { NoChange, Remove, NewOverride }
    }
}
