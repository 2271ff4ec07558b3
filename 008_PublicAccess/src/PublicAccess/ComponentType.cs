namespace CatalogueBasedPricing.PublicAccess
{
    /// <summary>
    /// The part of a design item that a price is wanted for.
    /// </summary>
    public enum ComponentType
    {
        Complete,
        Carcass,
        Door,
        DrawerFront,
        Panel,
        Worktop,
        Accessory,
        Appliance
    }
}
