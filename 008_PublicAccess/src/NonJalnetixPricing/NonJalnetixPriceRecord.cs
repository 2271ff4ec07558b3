namespace CatalogueBasedPricing.NonJalnetixPricing
{
    /// <summary>
    /// A price record found for a design item, with the catalogue it came from.
    /// </summary>
    public class NonJalnetixPriceRecord
    {
        private readonly object _record;

        public object Catalogue { get; }

        public NonJalnetixPriceRecord(object catalogue, object record)
        {
            Catalogue = catalogue;
            _record = record;
        }

        public object GetRecordObject() => _record;

        public override string ToString() => _record?.ToString() ?? "";
    }
}
