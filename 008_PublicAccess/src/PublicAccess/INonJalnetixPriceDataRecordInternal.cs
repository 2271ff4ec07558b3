namespace CatalogueBasedPricing.PublicAccess
{
    /// <summary>
    /// Represents a price data record with dimensions, prices and pricing options.
    /// </summary>
    public interface INonJalnetixPriceDataRecordInternal
    {
        /// <summary>
        /// The internal code held for this record
        /// </summary>
        string InternalCode { get; }
    }
}
