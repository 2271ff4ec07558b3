/*
 * Merges several sets of property overrides into one view per property keyword and index. Init
 * seeds one entry for every definition slot of a unit. AddOverrideSet is then called once per
 * override set and collects each distinct override string. The getters report, per slot, the
 * default definition, the collected overrides and whether some set left the slot at its default.
 */
using System.Collections.Generic;
using System.Linq;
using WelsaRix.Units;
namespace WelsaRix.UnitProperties
{
    /// <summary>
    /// One property slot: keyword, zero-based index within that keyword's definitions, the unit's
    /// default definition, and the distinct override strings gathered from all sets.
    /// </summary>
    class CombinedGenericPropertyOverride
    {
        public string Property { get; }
        public int Index { get; }
        public string DefaultDefinition { get; }
        /// <summary>
        /// A set, so identical override text from several sets is stored once.
        /// </summary>
        public HashSet<string> OverrideDefinitions { get; }
        public CombinedGenericPropertyOverride(string property, int index, string defaultDefinition)
        {
            Property = property;
            Index = index;
            DefaultDefinition = defaultDefinition;
            OverrideDefinitions = new HashSet<string>();
        }
        public CombinedGenericPropertyOverride(CombinedGenericPropertyOverride other)
        {
            Property = other.Property;
            Index = other.Index;
            DefaultDefinition = other.DefaultDefinition;
            OverrideDefinitions = new HashSet<string>();
            // Fills a new set, so the copy's overrides can change without touching the original's.
            foreach (var overrideDef in other.OverrideDefinitions) OverrideDefinitions.Add(overrideDef);
        }

        public override string ToString()
        {
            var s1 = $"{Property} {Index}: ";
            string s2;
            // More than one distinct override shows as "[Various]", none as "[None]".
            if (OverrideDefinitions.Count > 1) s2 = "[Various]";
            else s2 = OverrideDefinitions.FirstOrDefault() ?? "[None]";
            return s1 + s2;
        }
    }

    class CombinedGenericPropertyOverrides
    {
        /// <summary>
        /// Built afresh on each read from the map keys; entries compare by reference, since the
        /// entry class does not override Equals.
        /// </summary>
        private CombinedGenericPropertyOverride[] Overrides => _overrideMap.Keys.ToArray();
        /// <summary>
        /// A true value means at least one added override set did not override that slot, so the
        /// default still applies for some sets.
        /// </summary>
        private readonly Dictionary<CombinedGenericPropertyOverride, bool> _overrideMap;

        public CombinedGenericPropertyOverrides()
        {
            _overrideMap = new Dictionary<CombinedGenericPropertyOverride, bool>();
        }

        public CombinedGenericPropertyOverrides(CombinedGenericPropertyOverrides other)
        {
            // Each key is duplicated with the copy constructor, so the new map holds its own
            // entries and flags.
            _overrideMap = other._overrideMap.ToDictionary(o => new CombinedGenericPropertyOverride(o.Key), o => o.Value);
        }
        internal void Init(UnitDefinition unitDefinition)
        {
            // Re-seeding discards every earlier entry and override; a null unit leaves the map
            // empty.
            _overrideMap.Clear();
            if (unitDefinition == null) return;
            foreach (var kvp in unitDefinition.AllProperties)
            {
                var property = kvp.Key;
                var definitions = kvp.Value;
                // The index is the position within that keyword's list of definitions, so a unit
                // with two bool definitions gets bool 0 and bool 1.
                for (var propertyIndex = 0; propertyIndex < definitions.Count; propertyIndex++)
                {
                    var defintion = definitions[propertyIndex];
                    var newOverride = new CombinedGenericPropertyOverride(property, propertyIndex, defintion);
                    _overrideMap.Add(newOverride, false);
                }
            }
        }

        public void AddOverrideSet(GenericPropertyOverride[] propertyOverrides)
        {
            // Tracks which existing slots this set names; the slots it never names are flagged in
            // the map afterwards.
            var skipSet = _overrideMap.ToDictionary(o => o.Key, o => false);
            foreach (var propertyOverride in propertyOverrides)
            {
                // SingleOrDefault throws if two entries share a keyword and index.
                var combo = Overrides
                    .SingleOrDefault(o => o.Property == propertyOverride.Property && o.Index == propertyOverride.Index);
                // A slot without a seeded default gets a new entry whose DefaultDefinition is the
                // override text itself.
                if (combo == null)
                {
                    //Add new key
                    var newOverride = new CombinedGenericPropertyOverride(propertyOverride.Property,
                        propertyOverride.Index, propertyOverride.OverrideDefinition);
                    _overrideMap.Add(newOverride, false);
                    skipSet.Add(newOverride, false);
                    combo = newOverride;
                }

                skipSet[combo] = true;
                combo.OverrideDefinitions.Add(propertyOverride.OverrideDefinition);
            }

            // Example: Init seeds wid 0; set one overrides it to 600, set two has none. After set
            // two, wid 0 is flagged true, meaning the sets are mixed.
            foreach (var overrideToClear in skipSet.Where(o => o.Value == false))
            {
                _overrideMap[overrideToClear.Key] = true;
            }
        }

        public PropertyOverrideInstructions InitialiseOverrideInstructions()
        {
            var instructions = new PropertyOverrideInstructions();
            // Calls InitInstruction once for each keyword and each of its indexes in ascending
            // order.
            foreach (var prop in GetProperties())
                foreach (var index in GetPropertyIndexes(prop)) instructions.InitInstruction(prop, index);
            return instructions;
        }

        public string[] GetProperties()
        {
            return Overrides.Select(o => o.Property).Distinct().ToArray();
        }

        public int[] GetPropertyIndexes(string property)
        {
            var indexes = Overrides.Where(o => o.Property == property).Select(o => o.Index).ToList();
            // Sorted so indexes come back ascending whatever the dictionary order.
            indexes.Sort();
            return indexes.ToArray();
        }

        public string GetPropertyIndexDefaultDefinition(string property, int index)
        {
            var combo = Overrides.SingleOrDefault(o => o.Property == property && o.Index == index);
            // Null when the slot is unknown.
            return combo?.DefaultDefinition;
        }

        public string[] GetPropertyIndexOverrideDefinitions(string property, int index)
        {
            var overrideCombo = Overrides.SingleOrDefault(o => o.Property == property && o.Index == index);
            // Null for an unknown slot, an empty array for a known slot with no overrides.
            if (overrideCombo == null) return null;
            var definitions = overrideCombo.OverrideDefinitions.ToList();
            // A trailing null stands for the default when some set kept it; e.g. overrides {"600"}
            // with the flag set give ["600", null].
            if (definitions.Any() && _overrideMap[overrideCombo])
                definitions.Add(null); //if instructions are included for this property index, add null to be the default value
            return definitions.ToArray();
        }

        public override string ToString()
        {
            // Lists only keywords with an override, as keyword: index=value with one-based
            // indexes; a slot with several values, counting the null default marker, shows
            // [Various]. Example: wid 0 = 600 with no mixed default gives "wid: 1=600".
            return string.Join("; ", GetProperties().Where(prop => Overrides.Any(o => o.Property == prop && o.OverrideDefinitions.Count >= 1))
                .Select(prop => prop +": "+string.Join(",", GetPropertyIndexes(prop).Where(index=> GetPropertyIndexOverrideDefinitions(prop,index).Length>=1)
                .Select(index => (index+1).ToString()+"="+(GetPropertyIndexOverrideDefinitions(prop, index).Length>1?"[Various]":GetPropertyIndexOverrideDefinitions(prop,index).First())))));
        }
    }
}
