using System;

namespace CatalogueBasedPricing.Pricing
{
    public static class PricingCalculator
    {
        /// <summary>
        /// Applies a pricing factors group (a <see cref="PricingFactorSet"/>) to a calculated price: the retail price is
        /// multiplied, then discounted. With no group the discounted price is the retail price.
        /// </summary>
        public static void ApplyPricingFactors(BasicPricingCalculationResult result, object pricingFactorsGroupObject)
        {
            if (result.Status != BasicPricingCalculationStatus.CalculationOk)
                return;
            if (!(pricingFactorsGroupObject is PricingFactorSet factors))
            {
                result.IndividualDiscountedRetail = result.IndividualRetail;
                return;
            }

            result.IndividualRetail = Math.Round(result.IndividualRetail * factors.RetailMultiplier);
            result.IndividualDiscountedRetail = Math.Round(result.IndividualRetail * (1.0 - factors.DiscountPercent / 100.0));
        }
    }
}
