using System;
using System.IO;
using System.Linq;
using CatalogueBasedPricing.PublicAccess;

namespace CatalogueBasedPricing.NonJalnetixPricing
{
    /// <summary>
    /// A pricing type of the room system's pricing types file: a name, and the component it prices.
    /// The file has one type a line: <c>Name[,ComponentType]</c>; blank lines and lines starting with ';' are skipped.
    /// </summary>
    public class SimplePricingTypeDefinition
    {
        public string Name { get; }
        public ComponentType ComponentType { get; }

        public SimplePricingTypeDefinition(string name, ComponentType componentType = ComponentType.Complete)
        {
            Name = name;
            ComponentType = componentType;
        }

        public static SimplePricingTypeDefinition[] ReadPricingTypesFile(string filePath)
        {
            return File.ReadAllLines(filePath)
                       .Select(line => line.Trim())
                       .Where(line => line.Length > 0 && !line.StartsWith(";"))
                       .Select(line =>
                       {
                           var pieces = line.Split(',');
                           var componentType = ComponentType.Complete;
                           if (pieces.Length > 1)
                               Enum.TryParse(pieces[1].Trim(), true, out componentType);
                           return new SimplePricingTypeDefinition(pieces[0].Trim(), componentType);
                       })
                       .ToArray();
        }

        public override string ToString() => Name;
    }
}
