namespace CatalogueBasedPricing.Pricing
{
    public enum BasicPricingCalculationStatus
    {
        CalculationOk,
        NoPrice,
        RangeNotPriced
    }

    /// <summary>
    /// The price of one item, in cents: the retail price, and that price after the pricing factors.
    /// </summary>
    public class BasicPricingCalculationResult
    {
        public string Code;
        public string Range;
        public BasicPricingCalculationStatus Status = BasicPricingCalculationStatus.NoPrice;
        public double IndividualRetail;
        public double IndividualDiscountedRetail;

        /// <summary>
        /// Says why the item could not be priced, naming the code and range given, or else the result's own.
        /// </summary>
        public string GetStatusReport(string code, string range)
        {
            code = code ?? Code;
            range = range ?? Range;
            switch (Status)
            {
                case BasicPricingCalculationStatus.CalculationOk: return "OK";
                case BasicPricingCalculationStatus.RangeNotPriced: return $"No price for {code} in range {range}";
                default: return $"No price for {code}";
            }
        }
    }
}
