using System;
using System.Collections.Generic;
using System.Linq;

namespace CatalogueBasedPricing.UserInterfaceHelperClasses.UnitSelectionFilter
{
    /// <summary>
    /// A JALNETIX type key (Type, Class, ...) with its description.
    /// </summary>
    public class KeyWithDescription
    {
        public enum TypeKeyType
        {
            Type,
            Class,
            SubClass,
            Style,
            Range
        }

        public TypeKeyType KeyType;
        public string Key;
        public string Description;

        public override string ToString() => string.IsNullOrEmpty(Description) ? Key : Key + " - " + Description;
    }

    /// <summary>
    /// Which JALNETIX type key lists are shown or available in the unit chooser.
    /// </summary>
    public class TypeKeyVisibleListsSpecification
    {
        private readonly List<KeyWithDescription.TypeKeyType> _keys = new List<KeyWithDescription.TypeKeyType>();

        public KeyWithDescription.TypeKeyType[] Keys => _keys.ToArray();

        public void AddKey(KeyWithDescription.TypeKeyType key)
        {
            if (!_keys.Contains(key))
                _keys.Add(key);
        }

        public void IncludeAllKeys()
        {
            foreach (KeyWithDescription.TypeKeyType key in Enum.GetValues(typeof(KeyWithDescription.TypeKeyType)))
                AddKey(key);
        }

        public bool Includes(KeyWithDescription.TypeKeyType key) => _keys.Contains(key);
    }

    /// <summary>
    /// Type keys a JALNETIX unit must have; "all" lets every unit through.
    /// </summary>
    public class UnitTypeKeyFilterSpecification
    {
        public readonly string[] TypeKeys;

        public UnitTypeKeyFilterSpecification(params string[] typeKeys)
        {
            TypeKeys = typeKeys;
        }

        public bool PermitsAll => TypeKeys.Any(k => string.Equals(k, "all", StringComparison.OrdinalIgnoreCase));

        public override string ToString() => string.Join(", ", TypeKeys);
    }

    /// <summary>
    /// The JALNETIX part of a unit chooser's filter: the type keys searched first, those searched when nothing is found,
    /// and which key lists are shown.
    /// </summary>
    public class JalnetixUnitChooserTypeKeyFilterData
    {
        public readonly List<UnitTypeKeyFilterSpecification> UnitTypeKeyFilterSpecifications = new List<UnitTypeKeyFilterSpecification>();
        public readonly List<UnitTypeKeyFilterSpecification> AlternativeUnitTypeKeyFilterSpecifications = new List<UnitTypeKeyFilterSpecification>();
        public TypeKeyVisibleListsSpecification VisibleLists = new TypeKeyVisibleListsSpecification();
        public TypeKeyVisibleListsSpecification AvailableLists = new TypeKeyVisibleListsSpecification();
    }
}
