namespace CatalogueBasedPricing.PublicAccess
{
    /// <summary>
    /// A price given for a made-to-measure item in place of its catalogue record's price.
    /// </summary>
    public interface IMadeToMeasurePriceOverride
    {
        /// <summary>
        /// The catalogue record whose price is overridden.
        /// </summary>
        INonJalnetixPriceDataRecord Record { get; }

        /// <summary>
        /// The price, in cents, to use for the record.
        /// </summary>
        long PriceInCents { get; }
    }
}
