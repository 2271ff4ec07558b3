/*
 * Collects pending override instructions in a two-level map from property name to index to
 * instruction, ready for GenericPropertyOverrides.Override. InitInstruction must create a slot,
 * set to NoChange, before SetInstruction or GetInstruction can use it; otherwise the indexers
 * throw KeyNotFoundException. The query methods skip NoChange entries, so only slots actually
 * changed are reported.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelsaRix.UnitProperties
{
    class PropertyOverrideInstructions
    {
        private readonly Dictionary<string, Dictionary<int, PropertyOverrideInstruction>> _instructions;

        public PropertyOverrideInstructions()
        {
            _instructions = new Dictionary<string, Dictionary<int, PropertyOverrideInstruction>>();
        }

        public PropertyOverrideInstructions(PropertyOverrideInstructions other)
        {
            // Inner dictionaries are new, so adding or replacing slots in one copy does not affect
            // the other, but both initially refer to the same instruction objects.
            _instructions = other._instructions.ToDictionary(i => i.Key, i => new Dictionary<int, PropertyOverrideInstruction>(i.Value));
        }

        public void InitInstruction(string property, int index)
        {
            Dictionary<int, PropertyOverrideInstruction> indexedInstructions;
            if (_instructions.ContainsKey(property))
                indexedInstructions = _instructions[property];
            else
            {
                indexedInstructions = new Dictionary<int, PropertyOverrideInstruction>();
                _instructions.Add(property, indexedInstructions);
            }
            
            // Calling this again for an existing slot resets it to NoChange, discarding any
            // instruction set earlier.
            if (indexedInstructions.ContainsKey(index))
                indexedInstructions[index] = new PropertyOverrideInstruction(PropertyOverrideInstruction.InstructionType.NoChange);
            else
                indexedInstructions.Add(index, new PropertyOverrideInstruction(PropertyOverrideInstruction.InstructionType.NoChange));
        }

        public void SetInstruction(string property, int index, PropertyOverrideInstruction instruction)
        {
            // Stores a copy, so later changes to the caller's instruction object are not seen
            // here.
            _instructions[property][index] = new PropertyOverrideInstruction(instruction);
        }

        public PropertyOverrideInstruction GetInstruction(string property, int index)
        {
            return _instructions[property][index];
        }

        public string[] GetPropertiesThatReferToChanges()
        {
            // A property is listed if any of its slots is not NoChange, e.g. slots {0: NoChange,
            // 2: Remove} list the property and GetIndexesThatReferToChanges returns [2].
            return _instructions.Keys
                .Where(prop => _instructions[prop].Any(indexedProp => indexedProp.Value.Type != PropertyOverrideInstruction.InstructionType.NoChange))
                .ToArray();
        }

        public int[] GetIndexesThatReferToChanges(string property)
        {
            // Indexes follow the inner dictionary's enumeration order, not sorted order, and an
            // unknown property throws KeyNotFoundException.
            return _instructions[property]
                .Where(indexedProp => indexedProp.Value.Type != PropertyOverrideInstruction.InstructionType.NoChange)
                .Select(indexedProp => indexedProp.Key)
                .ToArray();
        }

        public override string ToString()
        {
            return string.Join("; ",
                        GetPropertiesThatReferToChanges().Select(prop =>
                            prop + ": " + string.Join(",",
                                       GetIndexesThatReferToChanges(prop).Select(index => 
                                           index + "=" + GetInstruction(prop, index)))));
        }
    }
}
