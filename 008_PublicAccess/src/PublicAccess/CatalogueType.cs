namespace CatalogueBasedPricing.PublicAccess
{
    /// <summary>
    /// What a price catalogue holds.
    /// </summary>
    public enum CatalogueType
    {
        Complete,
        Carcass,
        Doors,
        Appliances,
        Accessories
    }
}
