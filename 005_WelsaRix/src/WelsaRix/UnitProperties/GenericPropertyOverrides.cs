/*
 * Keeps a flat list of overrides, each tied to a property name and an index, and lets them be
 * added, removed, queried, merged and saved. Override applies a PropertyOverrideInstructions
 * batch, visiting only entries whose instruction is not NoChange, and each one adds, replaces or
 * removes the matching override. Lookups by property and index use SingleOrDefault, so at most one
 * override per pair is expected, and two matches make the lookup throw. ImportFromXml and
 * ExportToXml read and write the same child elements named Override, whose content
 * GenericPropertyOverride handles.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelsaRix.UnitProperties
{
    class GenericPropertyOverrides
    {
        private readonly List<GenericPropertyOverride> _overrides;

        public GenericPropertyOverrides()
        {
            _overrides = new List<GenericPropertyOverride>();
        }

        /// <summary>
        /// Builds a new list holding a new GenericPropertyOverride made from each of other's
        /// entries, so adding to or removing from either list leaves the other unchanged.
        /// </summary>
        public GenericPropertyOverrides(GenericPropertyOverrides other)
        {
            _overrides = other._overrides
                .Select(o => new GenericPropertyOverride(o))
                .ToList();
        }

        /// <summary>
        /// Appends as given; nothing here checks whether the property and index pair already has an
        /// override.
        /// </summary>
        public void AddOverride(GenericPropertyOverride propertyOverride)
        {
            _overrides.Add(propertyOverride);
        }

        public void Override(PropertyOverrideInstructions overrideInstructions)
        {
            var propertiesThatReferToChanges = overrideInstructions.GetPropertiesThatReferToChanges();
            foreach (var property in propertiesThatReferToChanges)
            {
                var indexesThatReferToChanges = overrideInstructions.GetIndexesThatReferToChanges(property);
                foreach (var index in indexesThatReferToChanges)
                {
                    var instruction = overrideInstructions.GetInstruction(property, index);
                    if (instruction.Type == PropertyOverrideInstruction.InstructionType.NoChange)
                        throw new Exception("Override Instruction illogically typed as No Change.");
                    // A Remove instruction for a pair with no existing override is ignored, and
                    // NewOverride on an existing pair replaces its definition in place rather than
                    // adding a second entry.
                    var existingOverride = _overrides.SingleOrDefault(o => o.Property == property && o.Index == index);
                    if (existingOverride == null)
                    {
                        if (instruction.Type == PropertyOverrideInstruction.InstructionType.NewOverride)
                            _overrides.Add(new GenericPropertyOverride(property, index, instruction.Override));
                    }
                    else
                    {
                        if (instruction.Type == PropertyOverrideInstruction.InstructionType.Remove)
                            _overrides.Remove(existingOverride);
                        else
                            existingOverride.OverrideDefinition = instruction.Override;
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing when the pair has no override.
        /// </summary>
        public void Remove(string property, int index)
        {
            var existingOverride = _overrides.SingleOrDefault(o => o.Property == property && o.Index == index);
            if (existingOverride != null)
                _overrides.Remove(existingOverride);
        }

        public string[] GetProperties()
        {
            return _overrides
                .Select(o => o.Property)
                .Distinct()
                .ToArray();
        }

        /// <summary>
        /// Indexes come back in ascending order, e.g. overrides added for indexes 3, 0, 2 yield [0,
        /// 2, 3]; an unknown property gives an empty array.
        /// </summary>
        public int[] GetPropertyIndexes(string property)
        {
            var indexes = _overrides
                .Where(o => o.Property == property)
                .Select(o => o.Index)
                .ToList();

            indexes.Sort();

            return indexes.ToArray();
        }

        /// <summary>
        /// Returns null when the pair has no override.
        /// </summary>
        public string GetPropertyIndexOverride(string property, int index)
        {
            return _overrides
                .SingleOrDefault(o => o.Property == property && o.Index == index)
                ?.OverrideDefinition;
        }

        public void AddOverridesToCombinedOverrides(CombinedGenericPropertyOverrides combinedGenericPropertyOverrides)
        {
            combinedGenericPropertyOverrides.AddOverrideSet(_overrides.ToArray());
        }

        public void ImportFromXml(System.Xml.XmlNode node)
        {
            // Existing overrides are cleared first, so a node with no Override children leaves the
            // set empty.
            _overrides.Clear();

            var overrideNodes = node.SelectNodes("Override");
            if (overrideNodes == null) return;

            foreach (System.Xml.XmlNode overrideNode in overrideNodes)
                _overrides.Add(new GenericPropertyOverride(overrideNode));
        }

        /// <summary>
        /// Writes only the Override elements; the caller supplies any enclosing element.
        /// </summary>
        public void ExportToXml(System.Xml.XmlWriter xmlWriter)
        {
            foreach (var propertyOverride in _overrides)
            {
                xmlWriter.WriteStartElement("Override");
                propertyOverride.ExportToXml(xmlWriter);
                xmlWriter.WriteEndElement();
            }
        }

        /// <summary>
        /// Groups by property in the order GetProperties returns, with indexes in list order rather
        /// than sorted, e.g. "Colour: 2=Red,0=Blue; Size: 1=Big".
        /// </summary>
        public override string ToString()
        {
            return string.Join("; ",
                GetProperties().Select(prop =>
                    prop + ": " + string.Join(",",
                        _overrides
                            .Where(o => o.Property == prop)
                            .Select(o => o.Index + "=" + o.OverrideDefinition))));
        }
    }
}
